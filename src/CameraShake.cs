/*
 * Shakes the game camera in a coroutine for ten steps 0.03 s apart, then returns it to where it
 * started.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 镜头抖动（PVP 对战登场时）
/// </summary>
public class CameraShake : MonoBehaviour
{
	private const int SHAKE_TIMES = 10;		//  抖动次数
	private const float SHAKE_RANGE = 8f;	//  抖动幅度
	private const float SHAKE_GAP = 0.03f;	//  两次抖动的间隔

	public void showCameraShake ()
	{
		StartCoroutine (Shake ());
	}

	IEnumerator Shake ()
	{
		Transform cam = MainScripts.GameCamera.transform;
		Vector3 pos = cam.localPosition;
		for (int i = 0; i < SHAKE_TIMES; i++) {
			// Each step moves x and y by up to ±SHAKE_RANGE around the saved position; for
			// example, Random.value 0.75 gives +4. z is kept.
			cam.localPosition = new Vector3 (pos.x + (Random.value - 0.5f) * 2 * SHAKE_RANGE, pos.y + (Random.value - 0.5f) * 2 * SHAKE_RANGE, pos.z);
			yield return new WaitForSeconds (SHAKE_GAP);
		}
		//  回到原位
		cam.localPosition = pos;
	}
}
