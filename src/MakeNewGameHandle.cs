/*
 * Sets up and confirms a new game made inside a match, where the theme and style come from the
 * caller and the player only types a name. Opening stores the ids, resolves their table entries
 * into the shared making data and fills the panel. Confirming copies everything into
 * createGame_Write, sends it as main 14, sub 1, destroys the panel and switches the match UI to
 * its top bar.
 */
using UnityEngine;

/// <summary>
/// 新建游戏面板
/// </summary>
public class MakeNewGameHandle : MonoBehaviour
{
	private GameObject m_MakeNewGamePanel;	//  新建游戏面板
	private byte gameType;	//  开发流程游戏、pve 或 pvp
	private int theme;
	private int style;

	//  对战中新建游戏：主题和类型由关卡给定，玩家只起游戏名
	public void OpenCreateNewGameInMatch (byte battleStyle, int theme, int style)
	{
		gameType = battleStyle;
		this.theme = theme;
		this.style = style;
		// The ids index typeexpand directly. The emphasis entry is whichever row matches both
		// theme and style, and List.Find returns null when no row matches.
		ClientSocketData.createGameData.newGameDataManager.curTheme = MainScripts.GetDataBase.typeexpand [theme];
		ClientSocketData.createGameData.newGameDataManager.curStyle = MainScripts.GetDataBase.typeexpand [style];
		ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel = MainScripts.GetDataBase.typeemphasisList.Find (p => p.m_theme == theme && p.m_type == style);
		if (m_MakeNewGamePanel == null) {
			LoadingResourceType.GetResourceLoad (out m_MakeNewGamePanel, "Windows/MakeGameView/MakeNewGamePanel", MainScripts.GetAnchor.transform, true);
		}
		m_MakeNewGamePanel.transform.FindChild ("contents/themeTxt").GetComponent<UILabel> ().text = MainScripts.GetDataBase.typeexpand [theme].m_name;
		m_MakeNewGamePanel.transform.FindChild ("contents/styleTxt").GetComponent<UILabel> ().text = MainScripts.GetDataBase.typeexpand [style].m_name;
	}

	//  确定：以输入的游戏名创建游戏（14, 1），回复为制作进度
	private void MakeNewGameOkBtnClick ()
	{
		// The name is used as typed, with no empty or length check here. It is stored both for the
		// top bar and for the request.
		string gameName = m_MakeNewGamePanel.transform.FindChild ("contents/gameNameInput").GetComponent<UIInput> ().value;
		ClientSocketData.createGameData.newGameDataManager.curGameName = gameName;
		ClientSocketData.createGameData.createGame_Write.gameName = gameName;
		ClientSocketData.createGameData.createGame_Write.theme = theme;
		ClientSocketData.createGameData.createGame_Write.gameStlye = style;
		ClientSocketData.createGameData.createGame_Write.gameType = gameType;
		ClientSocketData.createGameData.createGame_Write.Send ((int)MainCMD.CreateGameReceiveId, 1, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		LoadingResourceType.DestoryObject (m_MakeNewGamePanel);
		m_MakeNewGamePanel = null;
		//  对战开始：收起 VS 界面，显示对战顶部栏
		MainScripts.GetAnchor.GetComponent<PvpMakeGamePane> ().hidePvpVsPanel ();
		MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle> ().showMakeGameTopBarHandle ();
	}
}
