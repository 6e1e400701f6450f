/*
 * Shows the VIP purchase panel, a VIP tips popup and a VIP login reward panel, filling them from
 * the VIP database and the shared remaining-days value. Purchase and power-info requests go out
 * through shared write objects. The panels are loaded here only in the editor; otherwise
 * m_VipPanel, which is public, must already be set for updates to show anything. Closing the
 * purchase panel hands over to WelfareViewHandle when a VIP login reward is pending.
 */
using UnityEngine;
using System.Collections;

public class VipHandle : MonoBehaviour {
	//vip主界面
	public GameObject m_VipPanel;
	private GameObject m_vipTips;
	private GameObject m_vipLoginRew;

	public void OpenVip()
	{
		// Loads only in the editor and only when missing; the update runs either way and returns
		// early when there is no panel.
		if (m_VipPanel == null && MainScripts.isEditor) {
			LoadingResourceType.GetResourceLoad (out m_VipPanel, "Windows/Vip/VipBuyPanel", MainScripts.GetAnchor.transform, true);
		}
		UpdateVipPanel ();
	}

	/// <summary>
	/// 开启界面更新
	/// </summary>
	public void UpdateVipPanel()
	{
		if (m_VipPanel == null) {
			return;
		}

		string str = string.Empty;
		// Joins the descriptions of VIP entries 1 through 7, reading index i + 1 for i from 0 to
		// 6. Each line ends with a newline, including the last one.
		for (int i = 0; i < 7; i++) {
			str += MainScripts.GetDataBase.vip [i + 1].m_description + "\n";
		}
		m_VipPanel.transform.FindChild ("VipBuy/bg/text").GetComponent<UILabel> ().text = str;

		int surDay = ClientSocketData.companyData.vipDay_Read.vipSurDay;
		int buyDay = ClientSocketData.companyData.vipDay_Read.vipBuyDay;
		// Zero or negative days shows the lock. A positive value shows the count instead, so 5
		// remaining days displays "5".
		if (surDay <= 0) {
			m_VipPanel.transform.FindChild ("VipBuy/info/Lock").gameObject.SetActive (true);
			m_VipPanel.transform.FindChild ("VipBuy/info/surInfo").gameObject.SetActive (false);
		} else {
			m_VipPanel.transform.FindChild ("VipBuy/info/Lock").gameObject.SetActive (false);
			m_VipPanel.transform.FindChild ("VipBuy/info/surInfo").gameObject.SetActive (true);
			m_VipPanel.transform.FindChild ("VipBuy/info/surInfo/surDay").GetComponent<UILabel> ().text = surDay.ToString();
		}
	}
	/// <summary>
	/// 开通Vip成功后，解锁动画
	/// </summary>
	public IEnumerator UnlockVip()
	{	
		// Must be started as a coroutine. It waits for the effect bundle, plays the effect under
		// OpenEffect with auto-destroy, then waits 2.2 seconds before refreshing the panel.
		if (m_VipPanel == null) {
			yield break;	
		}
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle ("Effect/Object/",
		                                                                                            "effect1097",
		                                                                                            Resource_Type.Resource_Effect)); 
		Transform OpenEffect = m_VipPanel.transform.FindChild ("VipBuy/info/OpenEffect");
		GameObject effect1097 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1097",OpenEffect,Resource_Type.Resource_Effect,true);
		effect1097.GetComponent<EffectHandle>().Auto_Destroy = true;
		yield return new WaitForSeconds(2.2f);

		UpdateVipPanel ();
	}

	public void UpdateMainVipIcon()
	{
		int surDay = ClientSocketData.companyData.vipDay_Read.vipSurDay;
		Transform Icon_Bg = MainScripts.GetAnchor.GetComponent<MainViewHandle> ().m_mainPane.transform.FindChild ("Left-Btns/vip");
		// Uses the same rule as the panel: only a positive number of remaining days selects the
		// active icon.
		if (surDay > 0) {
			Icon_Bg.FindChild("bg").GetComponent<UISprite>().spriteName = "icon9027";
		} else {
			Icon_Bg.FindChild("bg").GetComponent<UISprite>().spriteName = "icon9027_0";
		}
	}
	public void SendUpdatePowerInfo()
	{
		ClientSocketData.companyData.companyPowerInfo_Write.send (ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	
	void BuyVipClick(int index)
	{
		// The clicked index is sent as the request type, cast to short.
		ClientSocketData.companyData.addMoreResource_Write.type = (short)index;
		ClientSocketData.companyData.addMoreResource_Write.send ();

	}

	void ExitVipPanle()
	{
		LoadingResourceType.DestoryObject (m_VipPanel);
		m_VipPanel = null;

		// The flag is reset to 0 before the reward handler runs, so the reward is shown only once
		// per set flag.
		if(MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().vipLoginFlag == 1 )
		{
			MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().vipLoginFlag = 0 ;
			MainScripts.GetAnchor.GetComponent<WelfareViewHandle>().VipLoginRewHandle();
		}
	}

	//插入其它弹出提示
	public void ShowVipTips(int index)
	{
		if (m_vipTips == null && MainScripts.isEditor) {
			LoadingResourceType.GetResourceLoad (out m_vipTips, "Windows/Vip/VipTips", MainScripts.GetAnchor.transform, true);
		}
		int surDay = ClientSocketData.companyData.vipDay_Read.vipSurDay;
		string Info = string.Empty;
		// Picks the child "info{index}_0" when VIP is active and "info{index}_1" otherwise; for
		// example, index 2 without VIP shows info2_1. The button index set here decides
		// VipTips_BtnClick's choice: 0 only closes, 1 closes and opens the VIP panel.
		string objName = "info" + index + "_";
		if (surDay > 0) {
			objName += "0";
			m_vipTips.transform.FindChild ("button/Button/Label").GetComponent<UILabel> ().text = "确定";
			m_vipTips.transform.FindChild ("button/Button").GetComponent<UIGameButtonMessage>().index = 0;
		}else {
			objName += "1";
			m_vipTips.transform.FindChild ("button/Button/Label").GetComponent<UILabel> ().text = "前往开通";
			Info += "\n你尚未开通";
			m_vipTips.transform.FindChild ("button/Button").GetComponent<UIGameButtonMessage>().index = 1;
		}
		m_vipTips.transform.FindChild ("InfoText/" + objName).gameObject.SetActive (true);
	}

	private void VipTips_BtnClick(int index)
	{
		switch (index) {
		case 0:
			CloseVipTips ();
			break;
		case 1:
			CloseVipTips ();
			LoadingResourceType.CleanRecordObj();
			OpenVip ();
			break;
		}
	}

	private void CloseVipTips()
	{
		LoadingResourceType.DestoryObject (m_vipTips);
	}

	//vip登陆推送
	public void LoginRewPanel()
	{
		// Loads on every call, without the editor or existing-panel checks that OpenVip and
		// ShowVipTips make.
		LoadingResourceType.GetResourceLoad (out m_vipLoginRew, "Windows/Vip/VipLoginRewPanel", MainScripts.GetAnchor.transform, true);
		UpdateVipLoginRew ();
	}

	private void UpdateVipLoginRew()
	{
	}
	public void CloseVipLoginRew()
	{
		LoadingResourceType.DestoryObject (m_vipLoginRew);
	}
}
