using UnityEngine;

/// <summary>
/// 推广结果弹屏里的推广事件表现
/// </summary>
public class PopularizeEvent : MonoBehaviour
{
	private const float PLAY_TIME = 0.3f;	//  弹出时间

	//  播放推广事件：事件界面从 0 放大弹出，type 为推广方式（0 媒体，1 活动，2 代言）
	public void Play (Transform eventPanel, int type)
	{
		eventPanel.localScale = Vector3.zero;
		TweenScale.Begin (eventPanel.gameObject, PLAY_TIME, Vector3.one);
	}
}
