using UnityEngine;

/// <summary>
/// 场景手势处理，用于识别触摸屏，和pc滚动
/// </summary>
public class SceneGestureHandle : MonoBehaviour
{
    #region 变量

    /// <summary>
    /// FIXED_SIZE is both the starting zoom distance and the clamp ceiling used in Update; MAX_SIZE
    /// is not read anywhere.
    /// </summary>
    private const float FIXED_SIZE = 27f; // 首次
    private const float MIN_SIZE = 13.0f;//最小值
    private const float MAX_SIZE = 27f;//最大值
    private const float SCALE_SPEED = 1.0f;

    private const float MIN_X = 17.6f;
    private const float MIN_Y = 306f;
    private const float MIN_Z = -0.003f;
    private const float MAX_X = 33f;
    private const float MAX_Y = 330f;
    private const float MAX_Z = 360f;
    private const float SPEED_X = 0.5f;
    private const float SPEED_Y = 0.5f;
    private const float SPEED_Z = 0.5f;
    private const float NORMAL_X = 9.6f;
    private const float NORMAL_Y = 5.5f;
    private const float NORMAL_Z = -10.6f;
    private const float ROTATION_X = 27.75f;
    private const float ROTATION_Y = -40f;
    private const float ROTATION_Z = 1.5f;
    private GameObject referenceObj;//场景中心点，镜头围绕点
    private GameObject SceneCamera;//场景主镜头
    private GameObject FeatureCamera;//物品特写镜头
    /// <summary>
    /// Zoom is kept in this value rather than in the camera's Z position, so that moving the camera
    /// never pushes the focused item out of view.
    /// </summary>
    private float distance = FIXED_SIZE;//大小缩放，记得不要在 SceneCamera.transform.positon 的Z做改变，要不然该视口将会缩放，相当于我们看不到该物品
    private float cur_x = 9.62f;
    private float cur_y = NORMAL_Y;
    private float cur_z = -10.59f;
    //手势识别相关
    private float mouse_x;
    private float mouse_y;
    private float mouse_z;
    private Vector2 oldPosition1; //双指识别
    private Vector2 oldPosition2;

    #region 特写镜头，专门用来实现物品特写
    private bool isFeatureWork = false;//默认特写镜头关掉
    #endregion
    #endregion 变量

    #region 特写镜头，专门用来实现物品特写
    /// <summary>
    /// 设置特写镜头功能开关
    /// </summary>
    /// <param name="isActive">true or false</param>
    private void setFeatureCameraHandle(bool isActive)
    {
        // If either camera was not found by name in Start, the toggle does nothing and
        // isFeatureWork keeps its old value.
        if (this.SceneCamera != null && this.FeatureCamera != null)
        {
            this.isFeatureWork = isActive;//true 右边显示有效、false右边不显示无效
            if (isActive)
            {//作用，是用来指定镜头什么时候渲染，物品或物品，这样我们就可以让物品只显示到 FeatureCamera 上面，以达到飞舞而场景不变的状态
                // Only one camera renders at a time: a far clip plane of 0 makes a camera draw
                // nothing, while 2000 makes it draw normally.
                FeatureCamera.transform.GetComponent<Camera>().farClipPlane = 2000;//设置远视角，达到渲染启用
                this.SceneCamera.transform.GetComponent<Camera>().farClipPlane = 0;//禁用渲染视角
            }
            else
            {
                FeatureCamera.transform.GetComponent<Camera>().farClipPlane = 0;//禁用渲染视角
                this.SceneCamera.transform.GetComponent<Camera>().farClipPlane = 2000;//设置远视角，开启用渲染
            }
        }
    }
    /// <summary>
    /// 开启或关闭特写镜头，固定物品
    /// </summary>
    public void changeFeatureCameraHandle()
    {
        // Flips the current state, so two calls in a row bring back the original view.
        this.setFeatureCameraHandle(!this.isFeatureWork);//反向设置此值
        
    }
    #endregion 特写镜头，专门用来实现物品特写

	void Start () {
        this.referenceObj = GameObject.Find("referenceObj");
        this.SceneCamera = GameObject.Find("SceneCamera");
        this.FeatureCamera = GameObject.Find("FeatureCamera");

        // Starts with the scene camera rendering and the close-up camera off.
        this.setFeatureCameraHandle(false);
	}
	
	// Update is called once per frame
	void Update () {

        //距离远近
        this.distance += -Input.GetAxis("Mouse ScrollWheel") * SCALE_SPEED;
        //距离限制
        this.distance = Mathf.Clamp(this.distance, MIN_SIZE, FIXED_SIZE);//MIN_SIZE <= this.distance <= FIXED_SIZE

        // Rotation is allowed only while zoomed in; a one-finger drag at full zoom-out resets the
        // view instead.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)//单指滑动   
            {   
                if (FIXED_SIZE > this.distance)
                {//调整视角
                    // The pivot is first aligned with the camera and then both get the same delta,
                    // so they stay in step.
                    this.referenceObj.transform.localRotation = this.SceneCamera.transform.localRotation;//同步视角
                    mouse_x = -Input.GetAxis("Mouse X") * SPEED_X;
                    mouse_y = Input.GetAxis("Mouse Y") * SPEED_Y;
                    this.referenceObj.transform.Rotate(new Vector3(mouse_y, mouse_x, 0));
                    this.SceneCamera.transform.Rotate(new Vector3(mouse_y, mouse_x, 0));
                }
                else
                {//视角归0
                    distance = FIXED_SIZE;
                    // Snaps the camera back to its fixed default angle. Only the rotation is reset
                    // here; the position is not moved.
                    this.SceneCamera.transform.localRotation = Quaternion.Euler(ROTATION_X, ROTATION_Y, ROTATION_Z);
                }
            }
        }
        
        // Only the first two touches are read, however many fingers are down.
        if (Input.touchCount > 1)//多指检测
        {
            // A finger that just touched down starts a new pinch from the current spread.
            if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                oldPosition1 = Input.GetTouch(0).position;
                oldPosition2 = Input.GetTouch(1).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)//双指滑动
            { 
                Vector2 tempPosition1 = Input.GetTouch(0).position;
                Vector2 tempPosition2 = Input.GetTouch(1).position;
                // The stored positions are those of the pinch's first frame or its last moving
                // frame, so each comparison is measured against this pinch's own spread.
                if (isEnlarge(oldPosition1, oldPosition2, tempPosition1, tempPosition2))
                {
                    if (distance > MIN_SIZE)
                    {
                        // Each moving frame changes the distance by exactly 1, so a pinch has no
                        // speed scaling. With a range of 13 to 27, at most 14 frames go from one
                        // end to the other.
                        distance--;
                    }
                    else
                    {
                        distance = MIN_SIZE;
                    }
                }
                else
                {
                    if (distance < FIXED_SIZE)
                    {
                        distance++;
                    }
                    else
                    {
                        distance = FIXED_SIZE;
                        // These cur values are only written here and are not read anywhere.
                        cur_x = NORMAL_X;//移动视角位置
                        cur_y = NORMAL_Y;
                        cur_z = NORMAL_Z;
                    }
                }
                //遇到这个与上面一样，是用来同步上一次操作的值，让上一次的值变成旧值，这样我们下一刻进来时就可以知道我们是否是大，还是小的状态
                oldPosition1 = tempPosition1;
                // These are updated only on frames with movement, so the next comparison uses the
                // last moving frame.
                oldPosition2 = tempPosition2;
            }
        }
	}

    #region 私有函数

    /// <summary>
    /// 比较，两个手势的大小   
    /// </summary>
    /// <param name="oP1">前一次旧手势1位置</param>
    /// <param name="oP2">前一次旧手势2位置</param>
    /// <param name="nP1">最新手势1位置</param>
    /// <param name="nP2">最新手势2位置</param>
    /// <returns>是否是放大手势</returns>
    private bool isEnlarge(Vector2 oP1, Vector2 oP2, Vector2 nP1, Vector2 nP2)
    {
        //函数传入上一次触摸两点的位置与本次触摸两点的位置计算出用户的手势_magnitude为两点之间的距离  
        float leng1 = Mathf.Sqrt((oP1.x - oP2.x) * (oP1.x - oP2.x) + (oP1.y - oP2.y) * (oP1.y - oP2.y));
        // The result is strict: an unchanged spread counts as a pinch-in, which zooms out.
        float leng2 = Mathf.Sqrt((nP1.x - nP2.x) * (nP1.x - nP2.x) + (nP1.y - nP2.y) * (nP1.y - nP2.y));
        if (leng1 < leng2)
        {//放大手势  
            return true;
        }
        else
        {//缩小手势  
            return false;
        } 
        
    }

    #endregion 私有函数

    void LateUpdate()
    {

    }
}
