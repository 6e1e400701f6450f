/*
 * Shows the outsourcing job chosen during game making and pauses making while the panel is open.
 * The panel reads selectOutSide_Write.curSlectItem, which must be set before showing. Confirming
 * destroys the panel, clears that selection, resumes making and then calls BeforeOpenAdjustPanel.
 */
using UnityEngine;

/// <summary>
/// 制作游戏中选好的外包工作的展示面板
/// </summary>
public class OutSideShowPanelHandle : MonoBehaviour
{
	private GameObject m_OutSideShowPanel;	//  外包展示面板

	//  展示选中的外包工作，打开期间制作暂停
	public void showOutSideWorkHandle ()
	{
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().stopMakeGameTime (true);
		if (m_OutSideShowPanel == null) {
			LoadingResourceType.GetResourceLoad (out m_OutSideShowPanel, "Windows/MakeGameView/OutSideShowPanel", MainScripts.GetAnchor.transform, true);
		}
		BaseOutSourcingTemplate outSide = ClientSocketData.createGameData.selectOutSide_Write.curSlectItem;
		Transform contents = m_OutSideShowPanel.transform.FindChild ("contents");
		contents.FindChild ("companyTxt").GetComponent<UILabel> ().text = outSide.m_company;
		contents.FindChild ("descriptionTxt").GetComponent<UILabel> ().text = outSide.m_description;
		contents.FindChild ("cashValue").GetComponent<UILabel> ().text = ToolSet.RegularizationValue (outSide.m_cash);
	}

	//  确定：外包做完，清掉所选外包，继续制作并重新安排下一步
	private void OutSideShowOkBtnClick ()
	{
		LoadingResourceType.DestoryObject (m_OutSideShowPanel);
		m_OutSideShowPanel = null;
		// Once the selection is cleared, showing the panel again needs a new choice to be stored
		// first.
		ClientSocketData.createGameData.selectOutSide_Write.curSlectItem = null;
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().stopMakeGameTime (false);
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().BeforeOpenAdjustPanel ();
	}
}
