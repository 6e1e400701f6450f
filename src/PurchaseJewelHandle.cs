using UnityEngine;

/// <summary>
/// 购买钻石面板
/// </summary>
public class PurchaseJewelHandle : MonoBehaviour
{
	private GameObject m_PurchaseJewelPanel;	//  购买钻石面板（锚点下名为 PurchaseJewelPanel）

	//  打开面板：当前钻石数与三档商品（钻石数、人民币价格）
	public void OpenPurchaseJewelHandle ()
	{
		if (m_PurchaseJewelPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_PurchaseJewelPanel, "Windows/PurchaseJewel/PurchaseJewelPanel", MainScripts.GetAnchor.transform, true);
		}
		m_PurchaseJewelPanel.transform.FindChild ("jewelNum").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (MainScripts.playDataManage.company.companyInfo.companyResource [CompanyResource.CompanyMasonry]);
		int[] diamonds = { AppStore.APP_DIAMOND_1, AppStore.APP_DIAMOND_2, AppStore.APP_DIAMOND_3 };
		int[] prices = { AppStore.APP_RECHARGE_1, AppStore.APP_RECHARGE_2, AppStore.APP_RECHARGE_3 };
		for (int i = 0; i < diamonds.Length; i++) {
			Transform item = m_PurchaseJewelPanel.transform.FindChild ("Items/Item" + i);
			item.FindChild ("diamond").GetComponent<UILabel> ().text = diamonds [i].ToString ();
			item.FindChild ("price").GetComponent<UILabel> ().text = "￥" + prices [i];
		}
	}

	private void ClosePurchaseJewel ()
	{
		LoadingResourceType.DestoryObject (m_PurchaseJewelPanel);
		m_PurchaseJewelPanel = null;
	}
}
