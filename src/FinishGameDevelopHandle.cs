/*
 * Shows the end-of-development panel once per game. Opening it sets isOpenFinish, pauses the
 * making timer in CreateGameEventHandle, and loads the panel from Resources in the editor or from
 * an asset bundle otherwise. initViewData then fills in the name, theme, style and three stats,
 * plays an opening effect, and starts showEffectHandle, which reveals each stat one second apart
 * and marks values above the previous best. The OK button stays disabled until that reveal ends;
 * clicking it cancels pending record icons, destroys the panel and opens the comment screen.
 */
using UnityEngine;
using System.Collections;
using static CreateGame_Data;

public class FinishGameDevelopHandle : MonoBehaviour {

    /// <summary>
    /// Seconds the background music stays lowered while the opening effect plays.
    /// </summary>
    private const float EFFECT_PLAY_TIME = 3f;

    /// <summary>
    /// Live panel instance: null until loaded and again after OK.
    /// </summary>
    private GameObject m_FinishGameDevelopPanel = null;

    void Start () {
        
	}
	
	void Update () {

    }

    public void OpenFinishGameDevelopHandle()
    {
        // isOpenFinish makes repeat calls do nothing until other code clears it. It is set before
        // loading starts, so a call arriving during the bundle download is ignored too.
        if (ClientSocketData.createGameData.newGameDataManager.isOpenFinish) return;
        ClientSocketData.createGameData.newGameDataManager.isOpenFinish = true;
        MainScripts.GetAnchor.GetComponent<CreateGameEventHandle>().stopMakeGameTime(true);
        // An existing panel instance is not rebuilt, though the flag and pause above still apply.
        if (m_FinishGameDevelopPanel == null)
        {
            if (MainScripts.isEditor)
            {
                FinishGameDevelopPanel_editor();
            }
            else
            {
                StartCoroutine(FinishGameDevelopPanel_Ie());
            }
        }
    }

    #region 加载view

    private void FinishGameDevelopPanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_FinishGameDevelopPanel, "Windows/MakeGameView/FinishGameDevelopPanel", MainScripts.GetAnchor.transform, true);
        initViewData();
    }

    private IEnumerator FinishGameDevelopPanel_Ie()
    {
        // Waits for the bundle download to finish before instancing, so initViewData runs after
        // the panel is created.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "FinishGameDevelopPanel", Resource_Type.Resource_Windows));
        m_FinishGameDevelopPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FinishGameDevelopPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initViewData();
    }

    #endregion

    #region 播放开启界面的特效

    /// <summary>
    /// 播放开启界面的特效
    /// </summary>
    /// <returns></returns>
    private IEnumerator OpenViewEffect()
    {
        // Two copies of effect1056 are placed at x = 300 and x = -300, and the right one is
        // rotated 183.69 degrees about Y.
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1056", Resource_Type.Resource_Effect));
        GameObject m_Effect1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1056", m_FinishGameDevelopPanel.transform, Resource_Type.Resource_Effect, true);
        GameObject m_Effect2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1056", m_FinishGameDevelopPanel.transform, Resource_Type.Resource_Effect, true);
        m_Effect1.transform.localRotation = Quaternion.Euler(0, 183.6934f, 0);
        m_Effect2.transform.localPosition = new Vector3(-300, 0, 0);
        m_Effect1.transform.localPosition = new Vector3(300, 0, 0);

        ///播放音效
        MainScripts.musicManage.playBackMusic.volume = 0.3f;
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1033);

        // Background music stays at 0.3 volume for EFFECT_PLAY_TIME while the sound plays, then
        // returns to full.
        yield return new WaitForSeconds(EFFECT_PLAY_TIME);

        MainScripts.musicManage.playBackMusic.volume = 1f;
    }

    #endregion

    #region 刷新界面

    private void initViewData()
    {
        // Plays guide step 2 before the null check, so it runs even without a panel.
        MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGuide(2);
        if (m_FinishGameDevelopPanel != null)
        {
            // Starts with the OK button greyed out and unclickable and all three stat rows hidden;
            // showEffectHandle turns them back on in order.
            m_FinishGameDevelopPanel.transform.Find("contents/okBtn/Sprite").transform.GetComponent<UISprite>().spriteName = "g_Button2";
            m_FinishGameDevelopPanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = false;
            m_FinishGameDevelopPanel.transform.Find("contents/Items/Item1").gameObject.SetActive(false);
            m_FinishGameDevelopPanel.transform.Find("contents/Items/Item2").gameObject.SetActive(false);
            m_FinishGameDevelopPanel.transform.Find("contents/Items/Item3").gameObject.SetActive(false);

            ///开启界面的特效
            StartCoroutine(OpenViewEffect());

            ///游戏名称
            m_FinishGameDevelopPanel.transform.Find("contents/gameNameTxt").GetComponent<UILabel>().text = "— " + ClientSocketData.createGameData.newGameDataManager.curGameName + " —";
            ///游戏主题
            m_FinishGameDevelopPanel.transform.Find("contents/themeTxt").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curTheme.m_name;
            ///游戏类型
            m_FinishGameDevelopPanel.transform.Find("contents/styleTxt").GetComponent<UILabel>().text = ClientSocketData.createGameData.newGameDataManager.curStyle.m_name;
            ///游戏详细数据
            ToolSet.setTextNumToPicture(m_FinishGameDevelopPanel.transform.Find("contents/Items/Item1/quwenValue").gameObject, ToolSet.RegularizationValue(ClientSocketData.createGameData.progressDetailHandle_Read.funNum), 25);
            // Like the fun value above, art and stability are passed through RegularizationValue
            // and drawn with setTextNumToPicture at argument 25.
            ToolSet.setTextNumToPicture(m_FinishGameDevelopPanel.transform.Find("contents/Items/Item2/huamianValue").gameObject, ToolSet.RegularizationValue(ClientSocketData.createGameData.progressDetailHandle_Read.artNum), 25);
            ToolSet.setTextNumToPicture(m_FinishGameDevelopPanel.transform.Find("contents/Items/Item3/wendingxingValue").gameObject, ToolSet.RegularizationValue(ClientSocketData.createGameData.progressDetailHandle_Read.stabilityNum), 25);

            // 游戏热度
            int realAttention = 0;
            // Subtracts breakout attention only when a theme was chosen, the breakout type is 2
            // and breakout attention is positive; for example 500 and 120 give 380. Otherwise the
            // full attentionNum is used.
            if (ClientSocketData.createGameData.createGame_Write.theme > 0 && ClientSocketData.createGameData.breakOutList_Read.breakOutType == 2  && ClientSocketData.createGameData.breakOutList_Read.breakOutAttention > 0)
            {
                realAttention = ClientSocketData.createGameData.progressDetailHandle_Read.attentionNum - ClientSocketData.createGameData.breakOutList_Read.breakOutAttention;
            }
            else
            {
                realAttention = ClientSocketData.createGameData.progressDetailHandle_Read.attentionNum;
            }

            ///开始展示 + 高亮化
            StartCoroutine(showEffectHandle());
        }
    }


    /// <summary>
    /// Reveals the rows one second apart. A row gets the effect1015 highlight, and its new-record
    /// icon 2 s later, only when its stat beats the stored maximum and hasGameDetail_Read.gameNum
    /// is above 1.
    /// </summary>
    IEnumerator showEffectHandle()
    {
        // Nothing to reveal when no panel has been created.
        if (m_FinishGameDevelopPanel == null) yield break;
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1015", Resource_Type.Resource_Effect));
        GameObject m_Effect = null;
        m_FinishGameDevelopPanel.transform.Find("contents/Items/Item1").gameObject.SetActive(true);
        if (ClientSocketData.createGameData.progressDetailHandle_Read.funNum > ClientSocketData.createGameData.hasGameDetail_Read.funMax && ClientSocketData.createGameData.hasGameDetail_Read.gameNum > 1 && m_FinishGameDevelopPanel != null)
        {
            m_Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1015", m_FinishGameDevelopPanel.transform.Find("contents/values"), Resource_Type.Resource_Effect, true);
            // Highlight positions differ per row: y -25, -95 and -160 under contents/values, all
            // at half scale.
            m_Effect.transform.localPosition = new Vector3(258.1907f, -25f, 0f);
			m_Effect.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
			m_Effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Invoke("showNewRecord0", 2f);
        }
        yield return new WaitForSeconds(1f);
        m_FinishGameDevelopPanel.transform.Find("contents/Items/Item2").gameObject.SetActive(true);
        if (ClientSocketData.createGameData.progressDetailHandle_Read.artNum > ClientSocketData.createGameData.hasGameDetail_Read.artMax && ClientSocketData.createGameData.hasGameDetail_Read.gameNum > 1 && m_FinishGameDevelopPanel != null)
        {
            m_Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1015", m_FinishGameDevelopPanel.transform.Find("contents/values"), Resource_Type.Resource_Effect, true);
            m_Effect.transform.localPosition = new Vector3(256.1711f, -95f, 0f);
            m_Effect.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			m_Effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Invoke("showNewRecord1", 2f);
        }
        yield return new WaitForSeconds(1f);
        m_FinishGameDevelopPanel.transform.Find("contents/Items/Item3").gameObject.SetActive(true);
        if (ClientSocketData.createGameData.progressDetailHandle_Read.stabilityNum > ClientSocketData.createGameData.hasGameDetail_Read.stabilizeMax && ClientSocketData.createGameData.hasGameDetail_Read.gameNum > 1 && m_FinishGameDevelopPanel != null)
        {
            m_Effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1015", m_FinishGameDevelopPanel.transform.Find("contents/values"), Resource_Type.Resource_Effect, true);
            m_Effect.transform.localPosition = new Vector3(256.1204f, -160f, 0f);
            m_Effect.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			m_Effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Invoke("showNewRecord2", 2f);
        }
        if (m_FinishGameDevelopPanel != null)
        {
            // The OK button gets its active sprite and collider back only after the third row is
            // shown.
            m_FinishGameDevelopPanel.transform.Find("contents/okBtn/Sprite").transform.GetComponent<UISprite>().spriteName = "g_Button1";
            m_FinishGameDevelopPanel.transform.Find("contents/okBtn").transform.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Delayed icons from showEffectHandle; the OK handler cancels all three so none runs after the
    /// panel is destroyed.
    /// </summary>
    private void showNewRecord0()
    {
        m_FinishGameDevelopPanel.transform.Find("contents/values/0_newRecordIcon").gameObject.SetActive(true);
    }

    private void showNewRecord1()
    {
        m_FinishGameDevelopPanel.transform.Find("contents/values/1_newRecordIcon").gameObject.SetActive(true);
    }

    private void showNewRecord2()
    {
        m_FinishGameDevelopPanel.transform.Find("contents/values/2_newRecordIcon").gameObject.SetActive(true);
    }

    #endregion

    #region 事件处理

    /// <summary>
    /// 确定按钮
    /// </summary>
    private void FinishGameDevelopOkBtnClick()
    {
        // Pending record icons are cancelled before destroying the panel, because they look up
        // children of m_FinishGameDevelopPanel.
        CancelInvoke("showNewRecord0");
        CancelInvoke("showNewRecord1");
        CancelInvoke("showNewRecord2");
        // Clearing the field lets the next OpenFinishGameDevelopHandle load a fresh panel.
        LoadingResourceType.DestoryObject(m_FinishGameDevelopPanel);
        m_FinishGameDevelopPanel = null;
        MainScripts.GetAnchor.GetComponent<CommentGameHandle>().OpenCommentGameHandle();
    }
    #endregion
}
