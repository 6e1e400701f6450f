/*
 * Loads prefabs from Resources and caches them by name. DownLoadBundle must finish for a name
 * before BundleObj or InstanceObject uses it. LoadEffect chains the load, the instantiation and
 * the EffectHandle setup. Start sets loadShader at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源包加载: 本工程没有资源包, 同名预制从 Resources 读出
/// </summary>
public class LoadingAssetBundle : MonoBehaviour
{
    public static bool loadShader = false; //着色器已加载, 登录要等它

    /// <summary>
    /// Keyed by name only, so a later request with another path or type but the same name gets the
    /// first prefab.
    /// </summary>
    private Dictionary<string, GameObject> bundleObjList = new Dictionary<string, GameObject>(); //已下载的资源

    void Start()
    {
        //资源都在 Resources 里, 没有要先下载的着色器包
        loadShader = true;
    }

    /// <summary>
    /// 下载资源, 下载完的资源按名字保存
    /// </summary>
    public IEnumerator DownLoadBundle(string path, string name, Resource_Type type)
    {
        if (!bundleObjList.ContainsKey(name))
        {
            // Window resources get a Windows/ prefix: an empty path and the name LoadingPanel give
            // Windows/LoadingPanel.
            string root = type == Resource_Type.Resource_Windows ? "Windows/" : string.Empty;
            // A missing resource is cached as null and is not tried again.
            bundleObjList.Add(name, Resources.Load(root + path + name) as GameObject);
        }
        // Yields one frame, so callers always resume on a later frame.
        yield return null;
    }

    public GameObject BundleObj(string name, Resource_Type type)
    {
        // Throws KeyNotFoundException if DownLoadBundle has not run for this name.
        return bundleObjList[name];
    }

    /// <summary>
    /// 实例化已下载的资源, 名字与资源相同, isZero 时放在原点
    /// </summary>
    public GameObject InstanceObject(string name, Transform parent, Resource_Type type, bool isZero = false)
    {
        GameObject obj = Instantiate(BundleObj(name, type)) as GameObject;
        obj.name = name;
        // Setting parent keeps the world transform, hence the scale reset and the optional
        // zeroing.
        obj.transform.parent = parent;
        obj.transform.localScale = Vector3.one;
        if (isZero)
        {
            obj.transform.localPosition = Vector3.zero;
        }
        return obj;
    }

    /// <summary>
    /// 下载并播放特效
    /// </summary>
    public IEnumerator LoadEffect(string path, string name, Transform parent, bool isZero, bool autoDestroy, bool isOnly)
    {
        yield return StartCoroutine(DownLoadBundle(path, name, Resource_Type.Resource_Effect));
        // Checked after the wait because the parent may have been destroyed in the meantime;
        // Unity's null check also covers destroyed objects.
        if (parent == null)
        {
            yield break;
        }
        GameObject effect = InstanceObject(name, parent, Resource_Type.Resource_Effect, isZero);
        // The effect prefab must carry EffectHandle, or this line throws.
        effect.GetComponent<EffectHandle>().Auto_Destroy = autoDestroy;
    }
}
