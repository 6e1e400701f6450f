// Stand-in for the PP SDK's Unity bridge (Bonjour): initialises and reports not logged in.
using UnityEngine;

public class Bonjour
{
	public static void initSDK(int appId, string appKey, bool isLogData, int rechargeAmount,
		bool isCloseRecharge, bool isLongComet, bool isIbeiPay, string closeRechargeAlertMessage,
		bool isPortrait, bool isPortraitUpsideDown, bool isLandscapeLeft, bool isLandscapeRight,
		string receiverName)
	{
		Debug.Log("PP SDK init " + appId + " " + appKey + " " + receiverName);
	}

	// 1 when signed in; no one signs in here
	public static int PPLoginState()
	{
		return 0;
	}

	public static void showCenterView()
	{
		Debug.Log("PP SDK center view");
	}
}
