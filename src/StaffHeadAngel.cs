/*
 * Keeps a UI element over a scene role each frame by projecting the role through the scene camera
 * and back through the UI camera. It destroys itself once the role is gone or was never set.
 */
using UnityEngine;

public class StaffHeadAngel : MonoBehaviour
{
    private Camera UIcamera;
    private Camera camera;
    private Transform role;
    private Role myRole;

    void Awake()
    {
        UIcamera = MainScripts.GetScencRoot.GetComponent<ScencShow>().UIcamera;
        camera = MainScripts.GetScencRoot.GetComponent<ScencShow>().camera;
    }

    /// <summary>
    /// 设置跟随角色
    /// </summary>
    public void SetRole(Transform role)
    {
        this.role = role;
        myRole = this.role.GetComponent<Role>();
    }

    void Update()
    {
        //如果没绑定，就强制退出
        if (role == null)
        {
            this.enabled = false;
            Destroy(gameObject);
            return;
        }

        Vector3 pos = camera.WorldToScreenPoint(role.position);
        transform.position = UIcamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));

        // The fill runs from 1 down to 0 as AngelSurTime goes from 0 to 1800; for example, 900
        // gives 1 - 900/30/60 = 0.5.
        transform.FindChild("pan").GetComponent<UISprite>().fillAmount = 1f - (myRole.staff.AngelSurTime / 30f) / 60f;

        
        
    }
}
