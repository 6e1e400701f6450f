/*
 * Receives the Android SDK's callbacks and turns them into a platform login, a log line or a
 * cancelled-payment prompt.
 */
using UnityEngine;

/// <summary>
/// 安卓 SDK 回调消息的接收组件（Joy7SDKListener 把它挂在自己身上）
/// </summary>
public class AndroidCallbackMessage : MonoBehaviour
{
	//  登录账号成功回调
	void LoginResultSuccess (string uin)
	{
		// The uin is passed as both of the first two arguments, with an empty third.
		MainScripts.GetAnchor.GetComponent<UIGameLoginHandle> ().LoginByPlatform (uin, uin, string.Empty);
	}

	//  登录账号失败：留在平台登录界面
	void LoginResultFail ()
	{
		Debug.Log ("回调：账号登陆失败");
	}

	//  玩家取消支付回调
	void PayResultUserCancel (string result)
	{
		MainScripts.GetAnchor.GetComponent<NewsHandle> ().ShowPrompt (string.Empty, "用户取消支付");
	}
}
