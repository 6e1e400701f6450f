using UnityEngine;
using System.Collections;

/// <summary>
/// 员工订单头顶更新 
/// </summary>
public class StaffHeadShow : MonoBehaviour
{
    private Camera UIcamera;
    private Camera camera;
    private Transform role;//绑定角色

    void Awake()
    {
        UIcamera = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
        camera = MainScripts.GetScencRoot.GetComponent<ScencShow>().camera;
    }

    // Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// 设置跟随角色
    /// </summary>
    public void SetRole(Transform role)
    {
        this.role = role;
    }

    /// <summary>
    /// Once started, this coroutine restarts itself every 0.05 s; nothing in the code starts
    /// it.
    /// </summary>
    IEnumerator UpdatePos()
    {
        yield return new WaitForSeconds(0.05f);
        StartCoroutine("UpdatePos");
    }

	// Update is called once per frame
	void Update () {
        //如果没绑定，就强制退出
        if (role == null)
        {
            this.enabled = false;
            Destroy(gameObject);
            return;
        }

        Vector3 pos = camera.WorldToScreenPoint(role.position);
        // A screen point from the scene camera is turned into a world point on the UI camera,
        // which pins the marker over the staff member's head.
        transform.position = UIcamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
	}
}
