/*
 * Shows the popularization result popup, but only when the popularize style stored in the shared
 * game data is positive. OpenPopularizeResultHandle reads that style. It then loads the common
 * result panel and a style-specific event panel as its child, either from editor resources or by
 * downloading asset bundles in a coroutine. Both paths end in initViewData, which plays the event
 * and sets the title sprite. The OK handler resumes the sales display and destroys the panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 处理推广结果弹屏
/// </summary>
public class PopularizeResultHandle : MonoBehaviour
{
	public GameObject m_PopularizeResultPanel;

	/// <summary>
	/// Title sprite names indexed by style minus one, so styles 1 to 3 map to entries 0 to 2.
	/// </summary>
	string[] tuiguangStr = new string[]{"y_title_Media","y_title_activities","y_title_Endorsement"};
	private GameObject eventPanel;
	/// <summary>
	/// Holds -1 until OpenPopularizeResultHandle copies the style set by the selection popup; 0 or
	/// less means no result panel is shown.
	/// </summary>
	private int isShowType = -1;

	void Start ()
	{
	}

	void Update ()
	{
	}

	public void OpenPopularizeResultHandle ()
	{
		isShowType = ClientSocketData.createGameData.newGameDataManager.isNeedPopularizeStyle;
		if (isShowType > 0) {
			// Loading only when no panel exists stops a repeated call from stacking a second
			// panel.
			if (m_PopularizeResultPanel == null) {
				if (MainScripts.isEditor) {
					ResultPopularizePanel_editor ();
				} else {
					StartCoroutine (ResultPopularizePanel_Ie ());
				}
			}

		}
		Debug.LogWarning("!PopularizeList.Contains(1)直接跳过");
	}

	void ResultPopularizePanel_editor ()
	{
		LoadingResourceType.GetResourceLoad (out m_PopularizeResultPanel, "Windows/MakeGameView/ResultPopularizePanel", MainScripts.GetAnchor.transform, true);

		// The event prefab name is built from the style, so style 2 loads "popularizeEvent1002"
		// under the result panel.
		LoadingResourceType.GetResourceLoad (out eventPanel, "Windows/MakeGameView/popularize/popularizeEvent100" + isShowType, m_PopularizeResultPanel.transform, true);
		initViewData ();
	}

	IEnumerator ResultPopularizePanel_Ie ()
	{
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "ResultPopularizePanel", Resource_Type.Resource_Windows));
		m_PopularizeResultPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("ResultPopularizePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);

		// The event bundle is downloaded only after the result panel exists, because the event
		// panel is parented to its transform.
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().DownLoadBundle (string.Empty, "popularizeEvent100"+isShowType, Resource_Type.Resource_Windows));
		eventPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("popularizeEvent100"+isShowType, m_PopularizeResultPanel.transform, Resource_Type.Resource_Windows, true);

		initViewData ();
	}

	void initViewData (){
		// Play receives the zero-based style, matching the tuiguangStr index used for the title.
		MainScripts.GetAnchor.GetComponent<PopularizeEvent> ().Play (eventPanel.transform,isShowType-1);
		m_PopularizeResultPanel.transform.Find ("contents/title").GetComponent<UISprite>().spriteName = tuiguangStr [isShowType-1];
	}
	//点击OK按钮
	public void PopularizeResultOkBtnClick ()
	{
		//播放下一个游戏主题推广时长
		MainScripts.GetAnchor.GetComponent<SalesGameButtomHandle> ().continueShowSales ();
		
		if (m_PopularizeResultPanel != null) {
			LoadingResourceType.DestoryObject (m_PopularizeResultPanel);
			// Clearing the reference lets the next OpenPopularizeResultHandle call load a fresh
			// panel.
			m_PopularizeResultPanel = null;
		}
	}
}
