/*
 * Opens and closes two UI panels, a user centre and a contact form. In the editor each prefab is
 * loaded at once; elsewhere it is loaded through an asset bundle download. Each panel's GameObject
 * is kept in a field that also marks it as open, so a panel is only built while its field is null.
 * Closing a panel destroys it, clears the field and forces a garbage collection. The contact form
 * writes the label text into shared outgoing message data and sends it, and the send button stays
 * disabled until SentToUseReturn handles the server's result.
 */
using UnityEngine;
using System;
using System.Collections;

public class UserCenterPanelHandle : MonoBehaviour
{
	private GameObject m_UserCenterPanel;
	private GameObject m_ContactUsPanel;
	private UILabel contactText;
	
	/// <summary>
	/// Does nothing while the make-game flag is set, and loads only when no user centre panel
	/// exists, so repeated clicks do not stack panels.
	/// </summary>
	private void OpenUserCenterPanel ()
	{
		if(ClientSocketData.createGameData.newGameDataManager.isMakeGame)
		{
			return;
		}

		if (m_UserCenterPanel == null) {
			if(MainScripts.isEditor){
				UserCenterPanel_editor();
			}else{
				StartCoroutine(UserCenterPanel_Ie());	
			}
		}
	}	
	private void UserCenterPanel_editor()
	{
		// In the editor the prefab is loaded synchronously, so the panel exists by the time
		// initViewData runs.
		LoadingResourceType.GetResourceLoad (out m_UserCenterPanel, "Windows/UserCenter/UserCenterPanel", MainScripts.GetAnchor.transform, true);
		
		initViewData();
	}
	
	private IEnumerator UserCenterPanel_Ie()
	{
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "UserCenterPanel", Resource_Type.Resource_Windows));		
		// A second click during the download started a second coroutine; the first one built the panel.
		if (m_UserCenterPanel != null) yield break;
		m_UserCenterPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject("UserCenterPanel", MainScripts.GetAnchor.transform , Resource_Type.Resource_Windows,true);

		initViewData();
	}
	
	private void initViewData()
	{
		// Only an isBand value of exactly 1 changes the panel: the account name is shown with a
		// bound marker and the binding button is hidden. Any other value leaves the prefab's own
		// text and button.
		if (MainScripts.playDataManage.company.companyInfo.isBand == 1) {
			m_UserCenterPanel.transform.Find("contents/titleTxt1").GetComponent<UILabel>().text = "帐号名称:";
			m_UserCenterPanel.transform.Find("contents/contentTxt").GetComponent<UILabel>().text 
				= MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerInfo.playAccount + "(已绑定)";			
			m_UserCenterPanel.transform.Find ("contents/BindingBtn").gameObject.SetActive (false);
		}
	}

	
	public void UserCenterClosePanel()
	{
		LoadingResourceType.DestoryObject(m_UserCenterPanel);
		m_UserCenterPanel = null;
		
		GC.Collect();
	}	
	
		
	#region User_ContactUs
	private void ContactUsButtonClickHandle()
	{	
		if(m_ContactUsPanel == null)
		{
			if(MainScripts.isEditor){
				ContactUsPanel_editor();
			}else{
				StartCoroutine(ContactUsPanel_Ie());
			}
		}
	}
	
	private void ContactUsPanel_editor()
	{
		LoadingResourceType.GetResourceLoad (out m_ContactUsPanel, "Windows/UserCenter/ContactUsPanel", MainScripts.GetAnchor.transform, true);
		
		initContactUsViewData();
	}
	
	private IEnumerator ContactUsPanel_Ie()
	{
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "ContactUsPanel", Resource_Type.Resource_Windows));		
		if (m_ContactUsPanel != null) yield break;
		m_ContactUsPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject("ContactUsPanel", MainScripts.GetAnchor.transform , Resource_Type.Resource_Windows,true);
		
		initContactUsViewData();
	}
	
	private void initContactUsViewData()
	{
		if(m_ContactUsPanel != null)
		{
			// contactText is kept so the text-change, send and result handlers can read the same
			// label; it is cleared again when the panel closes.
			contactText = m_ContactUsPanel.transform.Find("contents/Panel/InputTxt/contentTxt").GetComponent<UILabel>();
			
			// A prior result of 1 with saved text restores the draft and hides the placeholder;
			// the send button keeps the state the prefab gives it until the text changes.
			if(ClientSocketData.mail_Data.contactUs_Read.result == 1 && !string.IsNullOrEmpty(ClientSocketData.mail_Data.contactUs_Write.content))//第一次联系
			{
				ClickContactUsTxtHandle();
				
				contactText.text = ClientSocketData.mail_Data.contactUs_Write.content;
			}
			// The label is fetched fresh for each opened panel, so the handler is added once per
			// panel instance.
			contactText.OnLabelTextChangeEvent += ContactUsTextChangeHandle;
		}
	}
	
	private void ContactUsTextChangeHandle()
	{
		// The button is enabled only for non-empty text, and scroll dragging only above 40
		// characters: 41 characters enables dragging, 40 disables it.
		if(m_ContactUsPanel != null)
		{
			if(contactText.text.Length > 0)
			{
				SendButtonIsOk(true);	
			}else{
				SendButtonIsOk(false);
			}
			
			if(contactText.text.Length > 40)
			{
				m_ContactUsPanel.transform.Find("contents/Panel/InputTxt").GetComponent<UIDragScrollView>().enabled = true;
			}else{
				m_ContactUsPanel.transform.Find("contents/Panel/InputTxt").GetComponent<UIDragScrollView>().enabled = false;
			}
		}	
	}
	
	/// <summary>
	/// Swaps the background sprite and the BoxCollider together, so a greyed-out button can also
	/// not be clicked.
	/// </summary>
	private void SendButtonIsOk(bool isTrue)
	{
		if(m_ContactUsPanel != null)
		{
			if(isTrue)
			{
				m_ContactUsPanel.transform.Find("contents/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
			}else{
				m_ContactUsPanel.transform.Find("contents/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
			}
			
			m_ContactUsPanel.transform.Find("contents/okBtn").GetComponent<BoxCollider>().enabled = isTrue;
		}	
	}
	
	private void ClickContactUsTxtHandle()
	{	
		if(m_ContactUsPanel != null)
		{
			// Hides the TextBg object and disables the UIGameButtonMessage on the input.
			m_ContactUsPanel.transform.Find("contents/TextBg").gameObject.SetActive(false);		
			m_ContactUsPanel.transform.Find("contents/Panel/InputTxt").GetComponent<UIGameButtonMessage>().enabled = false;
		}
	}
	
	private void SendToContactUsClickHandle()//发送
	{
		if(contactText != null)
		{
			ClientSocketData.mail_Data.contactUs_Write.content = contactText.text;
			// The button is disabled right after sending, and only SentToUseReturn re-enables it.
			ClientSocketData.mail_Data.contactUs_Write.Send(25, 5, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
			
			SendButtonIsOk(false);//初始化为false
		}
	}
	
	//第三四五协议返回
	public void SentToUseReturn()
	{
		// Ignored if the panel was closed in the meantime. A result of 0 closes the panel. Any
		// other result re-enables sending only when text remains, so a failure with empty text
		// leaves the button disabled.
		if(m_ContactUsPanel != null)
		{
			if(ClientSocketData.mail_Data.contactUs_Read.result == 0)//发送成功
			{
				ContactUsCloseClickHandle();
			}else{
				if(contactText.text.Length > 0)
				{
					SendButtonIsOk(true);	
				}
			}
		}
	}
	
	private void ContactUsCloseClickHandle()//close
	{
		LoadingResourceType.DestoryObject(m_ContactUsPanel);
		m_ContactUsPanel = null;	
		
		// Clearing contactText makes the null check in SendToContactUsClickHandle skip sending
		// once the panel is gone.
		contactText = null;

		GC.Collect();
	}
	#endregion
	
	//切换帐号
	private void ChangeAccountBtn()
	{
		// On Ios_PP the platform's own centre view is shown and the panel stays open. On other
		// platforms the panel is closed before returning to login.
		if (ClientSocketData.platform == PlatformType.Ios_PP) {
			Bonjour.showCenterView ();
			return;
		}

		UserCenterClosePanel ();
		MainScripts.GetAnchor.GetComponent<BackToLogin> ().BackToLoginHandle ();
	}	
}
