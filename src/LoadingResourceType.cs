/*
 * Instantiates UI prefabs from Resources, parents them, and records each instance in a static list
 * that DestoryObject removes it from. The list only tracks objects: clearing it leaves them alive.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 从 Resources 加载界面预制并记录加载的对象
/// </summary>
public class LoadingResourceType
{
    /// <summary>
    /// Static, so it holds instances from every caller until they are destroyed or CleanRecordObj
    /// runs.
    /// </summary>
    private static List<GameObject> recordObj = new List<GameObject>(); //已加载的对象

    /// <summary>
    /// 加载预制放到 parent 下, 名字与预制相同(不带 "(Clone)"), isZero 时放在原点
    /// </summary>
    public static void GetResourceLoad(out GameObject obj, string path, Transform parent, bool isZero = false)
    {
        obj = Object.Instantiate(Resources.Load(path)) as GameObject;
        // The name is the last path segment: Windows/FriendView/FriendInfoPanel gives
        // FriendInfoPanel, and a path without / keeps the whole string.
        obj.name = path.Substring(path.LastIndexOf('/') + 1);
        obj.transform.parent = parent;
        // Reset because the parent setter keeps the world scale.
        obj.transform.localScale = Vector3.one;
        if (isZero)
        {
            obj.transform.localPosition = Vector3.zero;
        }
        recordObj.Add(obj);
    }

    public static void GetResourceLoad(out GameObject obj, string path, Vector3 pos, Vector3 scale, string name, Transform parent)
    {
        // isZero stays false here since the position is set explicitly next.
        GetResourceLoad(out obj, path, parent);
        obj.name = name;
        obj.transform.localPosition = pos;
        obj.transform.localScale = scale;
    }

    public static void DestoryObject(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        recordObj.Remove(obj);
        // Destroy is deferred to the end of the frame, so a lookup by name can still find the
        // object until then.
        Object.Destroy(obj);
    }

    /// <summary>
    /// 清空记录(对象本身不销毁)
    /// </summary>
    public static void CleanRecordObj()
    {
        recordObj.Clear();
    }
}
