/*
 * Opens the intelligence window once and keeps it, then syncs the unread-mail badge from
 * mail_Data's mail list. The refresh finds the panel by the name LoadingResourceType gives it, so
 * other code can call it, and it does nothing while the window is closed.
 */
using UnityEngine;

/// <summary>
/// 情报界面（邮件面板挂在它的 IntelligencePanel 下）
/// </summary>
public class IntelligenceViewHandle : MonoBehaviour
{
	private GameObject m_intelligencePanel;

	//  主界面消息按钮: 打开情报界面, 其邮件按钮再发 OpenMailHandle
	public void OpenIntelligenceView ()
	{
		if (m_intelligencePanel == null) {
			LoadingResourceType.GetResourceLoad (out m_intelligencePanel, "Windows/IntelligenceView/IntelligencePanel", MainScripts.GetAnchor.transform, true);
		}
		refreshNewsBtnNoSeeMailNum ();
	}

	//  刷新情报界面邮件按钮上的未读邮件数（界面没打开则不做事）
	public void refreshNewsBtnNoSeeMailNum ()
	{
		Transform intelligencePanel = MainScripts.GetAnchor.transform.FindChild ("IntelligencePanel");
		if (intelligencePanel == null) {
			return;
		}
		int noSeeNum = ClientSocketData.mail_Data.mailList_Read.noSeeNum;
		// This child path must exist in the prefab, or the next line throws.
		Transform noSee = intelligencePanel.FindChild ("ChooseButton/Mail/NoSee");
		// The badge hides at zero, but its text is still set below.
		noSee.gameObject.SetActive (noSeeNum > 0);
		noSee.FindChild ("txt").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (noSeeNum);
	}
}
