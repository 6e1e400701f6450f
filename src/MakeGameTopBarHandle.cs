/*
 * Manages the top bar shown while a game is being made. The bar is loaded once and reused; it
 * shows the current game name and a progress bar and swaps the pause button's icons. Opening it
 * hides the main screen's bottom bar. StopMakeGameReturn cancels pending steps, destroys the bar,
 * resets the making data and brings the bottom bar back.
 */
using UnityEngine;

/// <summary>
/// 单机制作游戏时的顶部栏：游戏名、制作进度、暂停按钮
/// </summary>
public class MakeGameTopBarHandle : MonoBehaviour
{
	private GameObject m_MakeGameTopBar;	//  顶部栏

	//  打开顶部栏（制作游戏期间隐藏主界面底部栏，销售结束时恢复）
	public void showMakeGameTopBarHandle ()
	{
		if (m_MakeGameTopBar == null) {
			LoadingResourceType.GetResourceLoad (out m_MakeGameTopBar, "Windows/MakeGameView/MakeGameTopBar", MainScripts.GetAnchor.transform, true);
		}
		m_MakeGameTopBar.transform.FindChild ("gameNameTxt").GetComponent<UILabel> ().text = ClientSocketData.createGameData.newGameDataManager.curGameName;
		MainScripts.GetAnchor.GetComponent<MainViewHandle> ().setMainButtomBarVisible (false);
	}

	//  显示制作进度（第 progressNum 个节点，共 CONST_NODE_6 个）；isOffLine 为断线恢复时
	public void changeProgressValue (int progressNum, bool isOffLine)
	{
		if (m_MakeGameTopBar == null) {
			return;
		}
		// The cast to float avoids integer division. A progressNum equal to CONST_NODE_6 fills the
		// bar, and half of it gives 0.5.
		m_MakeGameTopBar.transform.FindChild ("progress/pan").GetComponent<UISprite> ().fillAmount = (float)progressNum / ConfigurationChange.CONST_NODE_6;
		m_MakeGameTopBar.transform.FindChild ("progress/numLabel").GetComponent<UILabel> ().text = progressNum + "/" + ConfigurationChange.CONST_NODE_6;
	}

	//  暂停时暂停按钮显示为继续
	public void stopMakeGameTime (bool isStop)
	{
		if (m_MakeGameTopBar == null) {
			return;
		}
		m_MakeGameTopBar.transform.FindChild ("stopBtn/stopIcon").gameObject.SetActive (!isStop);
		m_MakeGameTopBar.transform.FindChild ("stopBtn/playIcon").gameObject.SetActive (isStop);
	}

	public void SetStopBtnVisible (bool isVisible)
	{
		if (m_MakeGameTopBar == null) {
			return;
		}
		m_MakeGameTopBar.transform.FindChild ("stopBtn").gameObject.SetActive (isVisible);
	}

	/// <summary>
	/// Nulling the field after destroying makes the next show load a fresh bar, and the other
	/// methods return early in the meantime.
	/// </summary>
	public void hideMakeGameTopBarHandle ()
	{
		LoadingResourceType.DestoryObject (m_MakeGameTopBar);
		m_MakeGameTopBar = null;
	}

	//  停止制作游戏：取消制作中等待的步骤，关闭顶部栏，清除本局数据
	public void StopMakeGameReturn ()
	{
		// CancelInvoke with no arguments cancels every pending Invoke on CreateGameEventHandle.
		// Doing it before the reset keeps a queued step from running on cleared data.
		MainScripts.GetAnchor.GetComponent<CreateGameEventHandle> ().CancelInvoke ();
		hideMakeGameTopBarHandle ();
		ClientSocketData.createGameData.newGameDataManager.resetDataHandle ();
		MainScripts.GetAnchor.GetComponent<MainViewHandle> ().setMainButtomBarVisible (true);
	}
}
