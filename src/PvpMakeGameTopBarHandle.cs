/*
 * Drives the top bar shown while a PVP game is being made. showMakeGameTopBarHandle loads the bar
 * once and fills in the game name and both players. Every other update method returns early while
 * the bar isn't loaded, so calling one before the bar opens or after hideMakeGameTopBarHandle does
 * nothing. Player 0 is this company and player 1 is the opponent from the latest copy-city PVP
 * push.
 */
using UnityEngine;

/// <summary>
/// 联网（PVP）制作游戏时的顶部栏：双方玩家、对战图标、制作进度、暂停按钮
/// </summary>
public class PvpMakeGameTopBarHandle : MonoBehaviour
{
	private GameObject m_PvpMakeGameTopBar;	//  顶部栏

	public void showMakeGameTopBarHandle ()
	{
		if (m_PvpMakeGameTopBar == null) {
			LoadingResourceType.GetResourceLoad (out m_PvpMakeGameTopBar, "Windows/PvpMakeGame/PvpMakeGameTopBar", MainScripts.GetAnchor.transform, true);
		}
		m_PvpMakeGameTopBar.transform.FindChild ("gameNameTxt").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.curGameName;
		initRoleList ();
	}

	//  双方玩家的头像和名字
	public void initRoleList ()
	{
		if (m_PvpMakeGameTopBar == null) {
			return;
		}
		m_PvpMakeGameTopBar.transform.FindChild ("player0/icon").GetComponent<UISprite> ().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString ();
		m_PvpMakeGameTopBar.transform.FindChild ("player0/name").GetComponent<UILabel> ().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
		m_PvpMakeGameTopBar.transform.FindChild ("player1/icon").GetComponent<UISprite> ().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString ();
		m_PvpMakeGameTopBar.transform.FindChild ("player1/name").GetComponent<UILabel> ().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
	}

	public void changeTopVsIcon (string iconName)
	{
		if (m_PvpMakeGameTopBar == null) {
			return;
		}
		m_PvpMakeGameTopBar.transform.FindChild ("vsIcon").GetComponent<UISprite> ().spriteName = iconName;
	}

	//  显示制作进度（第 progressNum 个节点，共 CONST_NODE_6 个）；isOffLine 为断线恢复时
	public void changeProgressValue (int progressNum, bool isOffLine)
	{
		if (m_PvpMakeGameTopBar == null) {
			return;
		}
		// The float cast keeps the fraction: with N nodes, progress k fills k/N of the sprite.
		// Integer division would give 0 until k reaches N.
		m_PvpMakeGameTopBar.transform.FindChild ("progress/pan").GetComponent<UISprite> ().fillAmount = (float)progressNum / ConfigurationChange.CONST_NODE_6;
		m_PvpMakeGameTopBar.transform.FindChild ("progress/numLabel").GetComponent<UILabel> ().text = progressNum + "/" + ConfigurationChange.CONST_NODE_6;
	}

	//  暂停时暂停按钮显示为继续
	public void stopMakeGameTime (bool isStop)
	{
		if (m_PvpMakeGameTopBar == null) {
			return;
		}
		// The two icons are always set opposite to each other, so exactly one of stop and play
		// shows.
		m_PvpMakeGameTopBar.transform.FindChild ("stopBtn/stopIcon").gameObject.SetActive (!isStop);
		m_PvpMakeGameTopBar.transform.FindChild ("stopBtn/playIcon").gameObject.SetActive (isStop);
	}

	public void SetStopBtnVisible (bool isVisible)
	{
		if (m_PvpMakeGameTopBar == null) {
			return;
		}
		m_PvpMakeGameTopBar.transform.FindChild ("stopBtn").gameObject.SetActive (isVisible);
	}

	//  进入联机销售计算：进度走到最后一个节点，不能再暂停
	public void EnterPvpSellGameState ()
	{
		// Passing the node count fills the bar completely and makes the label read N/N.
		changeProgressValue (ConfigurationChange.CONST_NODE_6, false);
		SetStopBtnVisible (false);
	}

	//  打开 PVP 总销量结算面板
	public void OpenPvpResultSalesPanel ()
	{
		// The results panel is handled by PvpResultSellGamePanel on the anchor; this bar stays
		// loaded.
		MainScripts.GetAnchor.GetComponent<PvpResultSellGamePanel> ().OpenPvpResultSellGameHandle ();
	}

	public void hideMakeGameTopBarHandle ()
	{
		LoadingResourceType.DestoryObject (m_PvpMakeGameTopBar);
		m_PvpMakeGameTopBar = null;
	}
}
