/*
 * Connects the game to a native in-app purchase plugin that is linked into the iOS build through
 * __Internal imports. A caller first records the purchase amount with SetBuyAppstore. The native
 * side then reports back by calling the GoOn methods by name on this object, whose GameObject
 * Awake stores in appStoreGame. On success, the stored amount picks a reward count, and the
 * receipt and count are sent to the game server before a notice window shows buysucc.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class AppStore : MonoBehaviour
{
	public static GameObject appStoreGame;
	private static bool isIngBuy;
	public static string LAP_ID_0 = "com.prisarel.gameEmpire.006";//AppStore产品ID
	public static string LAP_ID_1 = "com.prisarel.gameEmpire.098";
	public static string LAP_ID_2 = "com.prisarel.gameEmpire.258";

	public static string LAP_VIP_1 = "com.prisarel.gameEmpire.vip30";
	public static string LAP_VIP_2 = "com.prisarel.gameEmpire.vip90";
	public static string LAP_VIP_3 = "com.prisarel.gameEmpire.vip180";

	public static int APP_RECHARGE_1 = 6;//AppStore产品ID对应的人民币值
	public static int APP_RECHARGE_2 = 98;
	public static int APP_RECHARGE_3 = 258;

	public static int APP_DIAMOND_1 = 60;//AppStore产品ID对应的钻石值
	public static int APP_DIAMOND_2 = 1100;
	public static int APP_DIAMOND_3 = 3000;

	public static int VIP_RECHARGE_1 = 148;
	public static int VIP_RECHARGE_2 = 328;
	public static int VIP_RECHARGE_3 = 648;

	public static string ObjName = "AppStore";
	public static string FunName = "BuySucces";
	public static string ValName = string.Empty;
	public string buysucc = string.Empty;
	/// <summary>
	/// Holds the amount last passed to SetBuyAppstore. It starts at -1 and is never reset after a
	/// purchase, so a later success with no new call reuses the old amount.
	/// </summary>
	private static int buyType = -1;

	void Awake ()
	{
		appStoreGame = this.gameObject;
	}

	void Start ()
	{
	}

	[DllImport("__Internal")]
	public static extern bool CanPurchase ();//是否允许应用购买
	[DllImport("__Internal")]
	public static extern void BuySomething (string PID, string ObjName, string FunName, string ValName);
	[DllImport("__Internal")]
	public static extern void RestoreBuy ();//恢复应用购买
	
	[DllImport("__Internal")]
	public static extern void GetKeyChain (string obj, string fun);
	public static void GetKeyChainHandle ()
	{
		// The native side is given ObjName and the name GetResult for its reply, so the result
		// reaches GetResult only while the scene object keeps the name AppStore.
		GetKeyChain (ObjName, "GetResult");
	}
	
	public static void SetBuyAppstore (int index)
	{
		buyType = index;//BuySucces_OK 按人民币值发放
	}
	
	/***
	 * 系统自带方法
	 * */
	void GoOn ()
	{
		Debug.Log ("GoOn......");
	}
	void GoOnSuccess (string receipent)
	{
		Debug.Log ("GoOnSuccess......");
		isIngBuy = false;
		// The receipt string passed in by the native side is handed on unchanged and becomes the
		// order number sent to the server.
		BuySucces_OK (receipent);
	}
	void GoOnFail ()
	{
		isIngBuy = false;
		Debug.Log ("GoOnFail......");
	}
	void GoOnRestore ()
	{
		Debug.Log ("GoOnRestore......");
	}
	void CheckNet ()
	{
		Debug.Log ("CheckNet......");
	}
	
	//buy success...
	void BuySucces_OK (string receipent)
	{
		Debug.Log ("buy succes.......");
		int wings = 0;
		// Maps the recorded amount to the reward. For example, SetBuyAppstore(98) yields wings
		// 1100. The VIP amounts 148, 328 and 648 pass through unchanged as the count, and any
		// other value, including the starting -1, sends 0.
		switch (buyType) {
		case 6:
			wings = APP_DIAMOND_1;
			break;
		case 98:
			wings = APP_DIAMOND_2;
			break;
		case 258:
			wings = APP_DIAMOND_3;
			break;
		case 148:
			wings = VIP_RECHARGE_1;
			break;
		case 328:
			wings = VIP_RECHARGE_2;
			break;
		case 648:
			wings = VIP_RECHARGE_3;
			break;
		}
		Debug.Log ("receipent...." + receipent);
		// The receipt and the reward count are packed into one packet and written to the game
		// connection's write cache.
		ClientSocketData.companyData.appstreBuy_Write.orderNumber = receipent;
		ClientSocketData.companyData.appstreBuy_Write.wingNum = wings;
		ClientSocketData.companyData.appstreBuy_Write.send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		StartCoroutine (MainScripts.GetAnchor.GetComponent<NewsHandle> ().CreateWindWorlds (buysucc, true));
	}
	
	/// <summary>
	/// /////////////////////本地更新,更改名字时调用////////////////////////////////////
	/// </summary>
	/// <param name="key">Key.</param>
	private void GetResult (string key)
	{
		// Hands the keychain value from the native reply to the login handler, then logs it.
		MainScripts.GetAnchor.GetComponent<UIGameLoginHandle> ().GetResultHandle (key);
		Debug.Log ("isHave:==key==" + key);
	}
}
