/*
 * Lists three diamond packs and starts a store payment for the one chosen. The three arrays are
 * parallel: index i of diamonds, prices and productIds all describe the same pack. The panel's
 * children Items/Item0 to Item2 show the packs in that order. Payment goes through AppStore on
 * that platform and through AndroidAgent on the two Android platforms; no other platform starts a
 * payment.
 */
using UnityEngine;

/// <summary>
/// 购买钻石面板
/// </summary>
public class PurchaseJewelHandle : MonoBehaviour
{
	private GameObject m_PurchaseJewelPanel;	//  购买钻石面板（锚点下名为 PurchaseJewelPanel）
	//  三档商品：钻石数、人民币价格、App Store 产品ID
	private int[] diamonds = { AppStore.APP_DIAMOND_1, AppStore.APP_DIAMOND_2, AppStore.APP_DIAMOND_3 };
	private int[] prices = { AppStore.APP_RECHARGE_1, AppStore.APP_RECHARGE_2, AppStore.APP_RECHARGE_3 };
	private string[] productIds = { AppStore.LAP_ID_0, AppStore.LAP_ID_1, AppStore.LAP_ID_2 };

	//  打开面板：当前钻石数与三档商品（钻石数、人民币价格）
	public void OpenPurchaseJewelHandle ()
	{
		if (m_PurchaseJewelPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_PurchaseJewelPanel, "Windows/PurchaseJewel/PurchaseJewelPanel", MainScripts.GetAnchor.transform, true);
		}
		// Shows the CompanyMasonry resource with thousands separators, formatted by
		// ToolSet.RegularizationValue.
		m_PurchaseJewelPanel.transform.FindChild ("jewelNum").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (MainScripts.playDataManage.company.companyInfo.companyResource [CompanyResource.CompanyMasonry]);
		for (int i = 0; i < diamonds.Length; i++) {
			Transform item = m_PurchaseJewelPanel.transform.FindChild ("Items/Item" + i);
			item.FindChild ("diamond").GetComponent<UILabel> ().text = diamonds [i].ToString ();
			item.FindChild ("price").GetComponent<UILabel> ().text = "￥" + prices [i];
		}
	}

	//  购买第 index 档：发起本平台的支付（结果由 AppStore / AndroidCallbackMessage 的回调收到）
	private void BuyJewelClick (int index)
	{
		if (ClientSocketData.platform == PlatformType.APPSTORE) {
			AppStore.SetBuyAppstore (prices [index]);
			AppStore.BuySomething (productIds [index], AppStore.ObjName, AppStore.FunName, AppStore.ValName);
		} else if (ClientSocketData.platform == PlatformType.Android_360 || ClientSocketData.platform == PlatformType.Android_91) {
			// The second argument is diamonds per yuan by integer division, so any remainder is
			// dropped. The order id is a new GUID on every click, and the role id comes from the
			// login handler.
			AndroidAgent.startPay (prices [index], diamonds [index] / prices [index], diamonds [index] + "钻石", System.Guid.NewGuid ().ToString (),
				MainScripts.GetAnchor.GetComponent<UIGameLoginHandle> ().playerInfo.nRoleId.ToString ());
		}
	}

	private void ClosePurchaseJewel ()
	{
		LoadingResourceType.DestoryObject (m_PurchaseJewelPanel);
		m_PurchaseJewelPanel = null;
	}
}
