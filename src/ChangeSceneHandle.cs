/*
 * Destroys every child of the scene root that holds no Camera, and switches the scene camera on or
 * off.
 */
using UnityEngine;

/// <summary>
/// 场景切换：场景相机的开关与场景的清理
/// </summary>
public class ChangeSceneHandle : MonoBehaviour
{
	//  清除场景根节点下的场景物体（相机保留）
	public void CleanScene ()
	{
		foreach (Transform child in MainScripts.GetScencRoot.transform) {
			if (child.GetComponent<Camera> () == null) {
				Destroy (child.gameObject);
			}
		}
	}

	//  打开或关闭场景相机（全屏界面打开时关闭）
	public void SetSceneCameraEnable (bool enable)
	{
		MainScripts.GetScencRoot.GetComponent<ScencShow> ().camera.enabled = enable;
	}
}
