/*
 * Sets up the scene and UI cameras and animates reward icons flying to the top resource bar. Awake
 * reuses an existing SceneCamera object or loads one under this root. SetCurvePos starts
 * CurveMove, which moves a copy of the icon along a curve and destroys it at the end.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 场景显示(挂在 SceneRoot 上): 场景相机、界面相机, 奖励飞向资源栏
/// </summary>
public class ScencShow : MonoBehaviour
{
    public Camera camera;   //场景相机
    public Camera UIcamera; //界面相机

    void Awake()
    {
        UIcamera = MainScripts.GameCamera;
        GameObject sceneCamera = GameObject.Find("SceneCamera");
        if (sceneCamera == null)
        {
            LoadingResourceType.GetResourceLoad(out sceneCamera, "Scene/SceneCamera", transform);
        }
        camera = sceneCamera.GetComponent<Camera>();
    }

    /// <summary>
    /// 在 panel 上复制 obj, 沿弧线飞到主界面资源栏中 type 资源的位置后销毁
    /// </summary>
    public void SetCurvePos(GameObject obj, GameObject panel, int type)
    {
        StartCoroutine(CurveMove(obj, panel, (CompanyResource)type));
    }

    IEnumerator CurveMove(GameObject obj, GameObject panel, CompanyResource type)
    {
        // The target is the Top-Bar child named after the CompanyResource value, so each resource
        // type needs a child with that name.
        Transform target = MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Top-Bar/" + type);
        GameObject fly = Instantiate(obj) as GameObject;
        fly.transform.parent = panel.transform;
        fly.transform.position = obj.transform.position;
        fly.transform.localScale = obj.transform.localScale;
        Vector3 from = fly.transform.localPosition;
        Vector3 to = panel.transform.InverseTransformPoint(target.position);
        Vector3 top = (from + to) * 0.5f + new Vector3(0, 200, 0); //弧线的控制点
        // Dividing deltaTime by 0.8 makes the flight last about 0.8 seconds at any frame rate.
        for (float t = 0; t < 1f; t += Time.deltaTime / 0.8f)
        {
            // Quadratic Bezier: at t = 0.5 the position is 0.25 from + 0.5 top + 0.25 to, which
            // lies 100 units above the midpoint because top is raised 200.
            fly.transform.localPosition = (1 - t) * (1 - t) * from + 2 * t * (1 - t) * top + t * t * to;
            yield return null;
        }
        Destroy(fly);
    }
}
