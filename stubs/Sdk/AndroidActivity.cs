// Stand-in for the Java side of the Android SDKs: the activity that
// com.unity3d.player.UnityPlayer.currentActivity holds (the Joy7/360 calls of AndroidAgent and the
// 91 SDK calls of Test91SDK). It records each call; sign-in succeeds only for SdkUser, and every
// payment answers unpaid. Callbacks go to the object LsSetUnityReceiver named, else to the listener.
using System.Collections.Generic;
using UnityEngine;

public class AndroidActivity
{
	public static AndroidActivity currentActivity = new AndroidActivity();
	// the user the SDK signs in (the Player's --sdk-user); none signs in when empty
	public static string SdkUser;

	public List<string> calls = new List<string>();
	string receiver;
	string user;

	public static void RegisterBridge()
	{
		AndroidJavaClass.Register("com.unity3d.player.UnityPlayer", typeof(AndroidActivity));
	}

	void Record(string call)
	{
		calls.Add(call);
		Debug.Log("Android SDK " + call);
	}

	// sends the callback to the object LsSetUnityReceiver named, else to Joy7SDKListener
	void Answer(string method, string arg)
	{
		GameObject go = GameObject.Find(receiver ?? "Joy7SDKListener");
		if (go == null)
		{
			Debug.Log("Android SDK no receiver for " + method);
			return;
		}
		if (arg == null)
			go.SendMessage(method);
		else
			go.SendMessage(method, arg);
	}

	void Login()
	{
		if (string.IsNullOrEmpty(SdkUser))
		{
			Answer("LoginResultFail", null);
			return;
		}
		user = SdkUser;
		Answer("LoginResultSuccess", user);
	}

	public void startLogin()
	{
		Record("startLogin");
		Login();
	}

	public void Pay(string count, int exchangeRatio, string goodName, string orderId, string info)
	{
		Record("Pay " + count + " " + exchangeRatio + " " + goodName + " " + orderId + " " + info);
		Answer("PayResultUserCancel", orderId);
	}

	public void SetQid(string id, string callBack)
	{
		Record("SetQid " + id + " " + callBack);
	}

	public void startSwitch()
	{
		Record("startSwitch");
	}

	public void startExitGame()
	{
		Record("startExitGame");
	}

	public void Clean()
	{
		Record("Clean");
	}

	public void LsSetUnityReceiver(string name)
	{
		Record("LsSetUnityReceiver " + name);
		receiver = name;
	}

	public void LsNdInit()
	{
		Record("LsNdInit");
		Answer("InitResult", null);
	}

	public void LsNdLogin()
	{
		Record("LsNdLogin");
		Login();
	}

	public string LsNdLoginUin()
	{
		Record("LsNdLoginUin");
		return user ?? "";
	}

	public string LsNdLoginNickName()
	{
		Record("LsNdLoginNickName");
		return user ?? "";
	}

	public bool LsIsLogined()
	{
		Record("LsIsLogined");
		return user != null;
	}

	public string LsGetSessionId()
	{
		Record("LsGetSessionId");
		return user == null ? "" : "session-" + user;
	}

	public void LsNdUniPayAsyn(string orderId, string productId, string productName, string price, string count, string description)
	{
		Record("LsNdUniPayAsyn " + orderId + " " + productId + " " + productName + " " + price + " " + count + " " + description);
		Answer("PayResultUserCancel", orderId);
	}

	public void ndUniPayForCoin(string orderId, int coins, string description)
	{
		Record("ndUniPayForCoin " + orderId + " " + coins + " " + description);
		Answer("PayResultUserCancel", orderId);
	}

	public void LsNdShowToolBar()
	{
		Record("LsNdShowToolBar");
	}

	public void LsNdHideToolBar()
	{
		Record("LsNdHideToolBar");
	}
}
