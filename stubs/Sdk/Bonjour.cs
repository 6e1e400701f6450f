// Stand-in for the PP SDK's Unity bridge (Bonjour): initialises; with SdkUser set, its login view
// signs that user in a second after the init (login state 1, then U3D_loginCallBack with a token on
// the object the init named). Without a user no one signs in.
using UnityEngine;

public class Bonjour
{
	// the user the PP SDK signs in (the Player's --sdk-user on Ios_PP); none signs in when empty
	public static string SdkUser;
	static int loginState;

	public static void initSDK(int appId, string appKey, bool isLogData, int rechargeAmount,
		bool isCloseRecharge, bool isLongComet, bool isIbeiPay, string closeRechargeAlertMessage,
		bool isPortrait, bool isPortraitUpsideDown, bool isLandscapeLeft, bool isLandscapeRight,
		string receiverName)
	{
		Debug.Log("PP SDK init " + appId + " " + appKey + " " + receiverName);
		loginState = 0;
		GameObject receiver = GameObject.Find(receiverName);
		if (!string.IsNullOrEmpty(SdkUser) && receiver != null)
			receiver.AddComponent<LoginView>();
	}

	// 1 when signed in
	public static int PPLoginState()
	{
		return loginState;
	}

	public static void showCenterView()
	{
		Debug.Log("PP SDK center view");
	}

	// the SDK's login view, where SdkUser signs in
	class LoginView : MonoBehaviour
	{
		void Start()
		{
			Invoke("SignIn", 1f);
		}

		void SignIn()
		{
			loginState = 1;
			Debug.Log("PP SDK login " + SdkUser);
			gameObject.SendMessage("U3D_loginCallBack", "token-" + SdkUser);
		}
	}
}
