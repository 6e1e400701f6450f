/*
 * Drives the client side of making a game from the server's progress report. Each progress step
 * becomes top-bar updates, adjustment panels, incidents, sales or result screens, for
 * single-player (gameType below 2) and networked (gameType 2 or more) games.
 * MakeGameProgressDetailHandle is the entry point. For a game the client has not set up yet, it
 * rebuilds the theme, style and channel from the database, then hands off to
 * MakeGameProgressOffLineHandle or the PvP reconnect path. Timed follow-up steps are scheduled
 * with Invoke by method name, and stopMakeGameTime pauses and resumes them using the pending name,
 * its start time and the time already spent.
 */
using UnityEngine;
using static CreateGame_Data;

public class CreateGameEventHandle : MonoBehaviour
{
    /// <summary>
    /// Last progress report read from the shared create-game data. stopMakeGameTime uses its
    /// gameType to choose the single-player or PvP top bar, so it stays null until
    /// MakeGameProgressDetailHandle runs.
    /// </summary>
    private ProgressDetailHandle_Read ProgressDetail;
    private int oldProgress;
    private bool isMakeGame;
    private bool isOpen;
    /// <summary>
    /// Time.time when the pending Invoke was last scheduled or resumed; the pause path subtracts it
    /// to add the elapsed part to passTime.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Seconds of the current delay already spent, summed over every pause since the step was
    /// scheduled. Example: a 4 s wait paused after 1.5 s, resumed, then paused after another 1 s
    /// gives 2.5, so the next resume waits 1.5 s.
    /// </summary>
    private float passTime;
    public bool isStopNow = false;
    /// <summary>
    /// Set when a report for a game not yet set up arrives while paused; resuming replays
    /// MakeGameProgressDetailHandle so that report is not lost.
    /// </summary>
    private bool isFreshYet;
    /// <summary>
    /// Name of the method waiting on Invoke, used both to cancel it and to re-schedule it on
    /// resume; empty when nothing is pending.
    /// </summary>
    private string stopFuncitonName = string.Empty;

	void Start () {
	
	}
	
	void Update ()
    {
	}

    //制作游戏的进度
    public void MakeGameProgressDetailHandle()
    {
        // The whole method works from the server's latest progress report; when there is none,
        // nothing happens.
        ProgressDetail = ClientSocketData.createGameData.progressDetailHandle_Read;
        ///本地制作游戏数据
        if (ProgressDetail != null)
        {
            ///新制作游戏
            if (ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel == null)
            {
                // A report that needs the client-side game set up is deferred while paused;
                // isFreshYet makes stopMakeGameTime(false) run this method again.
                if (isStopNow)
                {
                    isFreshYet = true;
                    return;
                }

                // Theme, style and their pairing are rebuilt only when both ids are positive,
                // because the database tables are indexed directly by those ids.
                if (ProgressDetail.theme > 0 && ProgressDetail.gameStlye > 0)
                {
                    BaseTypeexpandTemplate curTemplateTheme = MainScripts.GetDataBase.typeexpand[ProgressDetail.theme];
                    BaseTypeexpandTemplate curTemplateStyle = MainScripts.GetDataBase.typeexpand[ProgressDetail.gameStlye];
                    // The pairing is the typeemphasisList entry matching both ids; once
                    // curThemeAndChanel is set, later reports take the else branch below.
                    BaseTypeemphasisTemplate baseTypeemphasisTemplate = MainScripts.GetDataBase.typeemphasisList.Find(p => p.m_theme == ProgressDetail.theme && p.m_type == ProgressDetail.gameStlye);
                    ClientSocketData.createGameData.newGameDataManager.curGameName = ProgressDetail.gameName;
                    ClientSocketData.createGameData.newGameDataManager.curThemeAndChanel = baseTypeemphasisTemplate;
                    ClientSocketData.createGameData.newGameDataManager.curStyle = curTemplateStyle;
                    ClientSocketData.createGameData.newGameDataManager.curTheme = curTemplateTheme;
                }
                ///单机游戏
                if (ProgressDetail.gameType < 2)
                {
                    // Single-player: show the top bar, then resume from the reported step.
                    MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().showMakeGameTopBarHandle();
                    MakeGameProgressOffLineHandle();
                }
                ///联网游戏
                else
                {
                    Debug.LogError("ProgressDetail.channel :" + ProgressDetail.channel + "ProgressDetail.progressNum:" + ProgressDetail.progressNum);
                    // A chosen channel means the game is past channel selection, so the PvP
                    // reconnect is given CONST_NODE_6 instead of the raw step.
                    if (ProgressDetail.channel > 0)
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().PvpMakeGameLostConnection(ConfigurationChange.CONST_NODE_6);
                    }
                    else
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().PvpMakeGameLostConnection(ProgressDetail.progressNum);
                    }
                }
                ///设置渠道
                if (ProgressDetail.channel > 0)
                {
                    // Restore the chosen channel from its id; 0 or less means none has been picked
                    // yet.
                    BaseChanelTemplate baseChanel = MainScripts.GetDataBase.channel[ProgressDetail.channel];
                    ClientSocketData.createGameData.newGameDataManager.curChanel = baseChanel;
                }
                // Returning here skips the oldProgress update at the end of the method.
                return;
            }
            else
            {
                // Tested before the CONST_NODE_5 range check, so this step starts the making flow
                // instead of only moving the bar.
                if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_1)
                {
                    if (ProgressDetail.gameType < 2)
                    {
                        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().showMakeGameTopBarHandle();
                        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum,false);
                        // Both game types start the incident timer; only single-player also needs
                        // showMakeGameTopBarHandle first.
                        beginMakeGameHandle();
                    }
                    else
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                        beginMakeGameHandle();
                    }
                }
                else if (ProgressDetail.progressNum < ConfigurationChange.CONST_NODE_5)
                {
                    if (ProgressDetail.gameType < 2)
                    {
                        MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                    }
                    else
                    {
                        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                    }
                }
                else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_5)
                {
                    // With a channel picked, the bar jumps to CONST_NODE_6 and promotion selection
                    // opens. Without one, the debug guide starts and the bar shows the reported
                    // step.
                    if (ProgressDetail.channel > 0)
                    {
                        if (ProgressDetail.gameType < 2)
                        {
                            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ConfigurationChange.CONST_NODE_6, false);
                        }
                        else
                        {
                            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ConfigurationChange.CONST_NODE_6, false);
                        }
                        // 渠道已选定, 接着推广
                        MainScripts.GetAnchor.GetComponent<PopularizeSelectHandle>().OpenPopularizeSelectHandle();
                    }
                    else
                    {
                        beginDebugGameHandle();
                        if (ProgressDetail.gameType < 2)
                        {
                            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                        }
                        else
                        {
                            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, false);
                        }
                    }
                }
            }
            // Remembered only for reports about a game already set up, since the early return
            // above skips it.
            oldProgress = ProgressDetail.progressNum;
        }
    }

    public void MakeGameProgressOffLineHandle()
    {
        // Re-reads the shared report, so callers need one loaded, as MakeGameProgressDetailHandle
        // ensures before calling.
        ProgressDetail = ClientSocketData.createGameData.progressDetailHandle_Read;
        // Maps the reported step to isAdjustStyle, the stage that OpenAdjustOtherSchemeHandle and
        // BeforeOpenAdjustPanel read. CONST_NODE_2 gives 1, CONST_NODE_3 gives 2, CONST_NODE_4 and
        // CONST_NODE_5 give 4, and CONST_NODE_1 leaves it unchanged.
        if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_1)
        {
            OpenAdjustOtherSchemeHandle();
        }
        else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_5)
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 4;
            if (ProgressDetail.channel > 0)
            {
                MainScripts.GetAnchor.GetComponent<PopularizeSelectHandle>().OpenPopularizeSelectHandle();
            }
            else
            {
                beginDebugGameHandle();
            }
            oldProgress = ProgressDetail.progressNum;
        }
        else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_2)
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 1;
            OpenAdjustOtherSchemeHandle();
        }
        else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_3)
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 2;
            OpenAdjustOtherSchemeHandle();
        }
        else if (ProgressDetail.progressNum == ConfigurationChange.CONST_NODE_4)
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 4;
            // At CONST_NODE_4 the finish message is sent at once, with the same arguments
            // gameFinishHandle uses when no outside work is pending.
            ClientSocketData.createGameData.finishGame_Write.Send(14, 8, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
        // Once a channel exists, the bar ends on CONST_NODE_6 whatever the step; this path passes
        // true, unlike the live updates.
        if (ProgressDetail.channel > 0)
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ConfigurationChange.CONST_NODE_6, true);
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().changeProgressValue(ProgressDetail.progressNum, true);
        }
    }

    /// <summary>
    /// Pauses (isStop true) or resumes the pending timed step and the top bar's making timer. It is
    /// ignored outside making or when already in the requested state, which keeps passTime from
    /// being counted twice.
    /// </summary>
    public void stopMakeGameTime(bool isStop)
    {
        if (!ClientSocketData.createGameData.newGameDataManager.isMakeGame) return;
        if (isStopNow == isStop) return;
        if (ProgressDetail != null)
        {
            if (ProgressDetail.gameType < 2)
            {
                MainScripts.GetAnchor.GetComponent<MakeGameTopBarHandle>().stopMakeGameTime(isStop);
            }
            else
            {
                MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().stopMakeGameTime(isStop);
            }
        }
        isStopNow = isStop;
        if (isStop)
        {
            // Adds the time spent since the last schedule or resume, then cancels the call. The
            // name is kept so resume can re-schedule it.
            passTime += Time.time-startTime;
            CancelInvoke(stopFuncitonName);
        }
        else
        {
            // Cancels first so a resume never leaves two copies queued, then waits what is left of
            // that step's fixed delay: 0.2 s for most, 4 s for the promotion result, 13.2 s for
            // PvP sales results. Example: 13.2 s with 5 s spent waits 8.2 s.
            CancelInvoke(stopFuncitonName);
            startTime = Time.time;
            if (stopFuncitonName == "OpenAdjustOtherSchemeHandle")
            {
                Invoke(stopFuncitonName, 0.2f - passTime);
            }
            else if (stopFuncitonName == "OpenFinishGameDevelopHandle")
            {
                Invoke(stopFuncitonName, 0.2f - passTime);
            }
            else if (stopFuncitonName == "OpenPopularizeResultHandle")
            {
                Invoke(stopFuncitonName, 4f - passTime);
            }
            else if (stopFuncitonName == "OpenSalesGameHandle")
            {
                Invoke(stopFuncitonName, 0.2f - passTime);
            }
            else if (stopFuncitonName == "gameFinishHandle")
            {
                Invoke(stopFuncitonName, 0.2f - passTime);
            }
            else if (stopFuncitonName == "OpenPvpResultSalesHandle")
            {
                Invoke(stopFuncitonName, 13.2f - passTime);
            }
            // Replays a report deferred while paused, once the timer is running again.
            if (isFreshYet)
            {
                isFreshYet = false;
                MakeGameProgressDetailHandle();
            }
        }
    }

    /// <summary>
    /// Clears the pause flag directly, without stopMakeGameTime, and queues the flag2 incident for
    /// 2 s later. That Invoke is not recorded in stopFuncitonName, so pausing does not cancel it.
    /// </summary>
    private void beginMakeGameHandle()
    {
        isStopNow = false;
        Invoke("ShowIncidentFlag2", 2f);
    }

    private void ShowIncidentFlag2()
    {
        UnityEngine.Debug.LogError("ShowIncidentFlag2进去突发事件。。。。。。");
        StartCoroutine(MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncident(0f, UIIncidentHandle.incidentStage.flag2));
    }

    /// <summary>
    /// Timed target when isAdjustStyle is 3. It shows pending outside work if the selection
    /// succeeded; otherwise it sets stage 4 and sends the finish message.
    /// </summary>
    private void gameFinishHandle()
    {
        stopFuncitonName = string.Empty;
        if (ClientSocketData.createGameData.selectOutSide_Read.result > 0 && ClientSocketData.createGameData.selectOutSide_Write.curSlectItem != null)
        {
            MainScripts.GetAnchor.GetComponent<OutSideShowPanelHandle>().showOutSideWorkHandle();
        }
        else
        {
            ClientSocketData.createGameData.newGameDataManager.isAdjustStyle = 4;
            ClientSocketData.createGameData.finishGame_Write.Send(14, 8, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
    }

    private void beginDebugGameHandle()
    {
        MainScripts.GetAnchor.GetComponent<UIGuideHandle>().PlayMakeGameGapGuide(1);
    }

    //开始发行计算
    private void beginCalculatePopularizeHandle()
    {
        // When running, the promotion result is queued for 4 s. When paused, only the name is
        // stored with passTime 0, so resume waits the full 4 s.
        if (!isStopNow)
        {
            passTime = 0;
            startTime = Time.time;
            stopFuncitonName = "OpenPopularizeResultHandle";
            Invoke(stopFuncitonName, 4f);
        }
        else
        {
            passTime = 0f;
            stopFuncitonName = "OpenPopularizeResultHandle";
        }
    }

    /// <summary>
    /// Same scheduling as beginCalculatePopularizeHandle.
    /// </summary>
    private void beginCalculatePopularizeResultHandle()
    {
        if (!isStopNow)
        {
            passTime = 0;
            startTime = Time.time;
            stopFuncitonName = "OpenPopularizeResultHandle";
            Invoke(stopFuncitonName, 4f);
        }
        else
        {
            passTime = 0f;
            stopFuncitonName = "OpenPopularizeResultHandle";
        }
    }

    /// <summary>
    /// Opens the flag8 incident, drops any pending step and picks the next one. Debug state goes to
    /// the finish-develop panel; otherwise isAdjustStyle 3 finishes, values below 4 open the next
    /// adjustment, and 4 or more go to sales.
    /// </summary>
    public void BeforeOpenAdjustPanel()
    {
        StartCoroutine(MainScripts.GetAnchor.GetComponent<UIIncidentHandle>().OpenIncident(0f, UIIncidentHandle.incidentStage.flag8));
        CancelInvoke(stopFuncitonName);
        ///实际制作游戏
        if (!ClientSocketData.createGameData.newGameDataManager.isDebugState)
        {
            if (ClientSocketData.createGameData.newGameDataManager.isAdjustStyle == 3)
            {
                stopFuncitonName = "gameFinishHandle";
            }
            else if (ClientSocketData.createGameData.newGameDataManager.isAdjustStyle < 4)
            {
                stopFuncitonName = "OpenAdjustOtherSchemeHandle";
            }
            else
            {
                stopFuncitonName = "OpenSalesGameHandle";
            }
        }
        else
        {
            stopFuncitonName = "OpenFinishGameDevelopHandle";
        }

        if (!string.IsNullOrEmpty(stopFuncitonName))
        {
            // Running: queue the step for 0.2 s. Paused: keep only the name with passTime reset,
            // so resume queues it for the full 0.2 s.
            if (!isStopNow)
            {
                passTime = 0f;
                startTime = Time.time;
                Invoke(stopFuncitonName, 0.2f);
            }
            else
            {
                passTime = 0f;
            }
        }
    }

    /// <summary>
    /// Clears the pending name first so a later pause and resume cannot fire this step again.
    /// Selected outside work takes priority; otherwise stage 0 sends the shalo effect request and
    /// any other stage opens the adjustment panel for that stage.
    /// </summary>
    public void OpenAdjustOtherSchemeHandle()
    {
        stopFuncitonName = string.Empty;
        if (ClientSocketData.createGameData.selectOutSide_Read.result > 0 && ClientSocketData.createGameData.selectOutSide_Write.curSlectItem != null)
        {
            MainScripts.GetAnchor.GetComponent<OutSideShowPanelHandle>().showOutSideWorkHandle();
        }
        else
        {
            if (ClientSocketData.createGameData.newGameDataManager.isAdjustStyle == 0)
            {
                QuestShaloEffect();
            }
            else
            {
                MainScripts.GetAnchor.GetComponent<AdjustSchemeHandleNew>().OpenAdjustSchemeHandle(ClientSocketData.createGameData.newGameDataManager.isAdjustStyle);
            }
        }
    }

    /// <summary>
    /// Target for the debug state; the panel it opens pauses making time through
    /// stopMakeGameTime(true).
    /// </summary>
    private void OpenFinishGameDevelopHandle()
    {
        stopFuncitonName = string.Empty;
        MainScripts.GetAnchor.GetComponent<FinishGameDevelopHandle>().OpenFinishGameDevelopHandle();
    }

    /// <summary>
    /// Target of the 4 s promotion wait; it only marks that nothing is pending.
    /// </summary>
    private void OpenPopularizeResultHandle()
    {
        stopFuncitonName = string.Empty;
    }

    /// <summary>
    /// Single-player shows the sales bar. PvP enters the sell state and queues the results panel
    /// for 13.2 s, which pause and resume adjust.
    /// </summary>
    public void OpenSalesGameHandle()
    {
        stopFuncitonName = string.Empty;
        if (ClientSocketData.createGameData.progressDetailHandle_Read.gameType < 2)
        {
            MainScripts.GetAnchor.GetComponent<SalesGameButtomHandle>().showSalesGameButtomHandle();
        }
        else
        {
            ///进入联机销售计算状态
            MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().EnterPvpSellGameState();
            stopFuncitonName = "OpenPvpResultSalesHandle";
            passTime = 0f;
            startTime = Time.time;
            Invoke(stopFuncitonName, 13.2f);
        }
    }

    private void OpenPvpResultSalesHandle()
    {
        stopFuncitonName = string.Empty;
        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().OpenPvpResultSalesPanel();
    }

    /// <summary>
    /// Sends the shalo effect request with arguments 14 and 17 through the game TCP write cache.
    /// </summary>
    public void QuestShaloEffect()
    {
        ClientSocketData.createGameData.shaloEffect_Write.Send(14, 17, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Reads effectNum from the reply. 0 plays the team skill, a positive value adds the same bonus
    /// to fun, art and stability, and a negative value changes nothing.
    /// </summary>
    public void ReturnShaloEffect()
    {
        int result = ClientSocketData.createGameData.shaloEffect_Read.effectNum;
        if (result == 0)
        {
            StartCoroutine(MainScripts.GetAnchor.GetComponent<StaffTeamSkillHandle>().StartPlayTeamSkill());
        }
        else if (result > 0)
        {
            string incidentParameter = MainScripts.GetDataBase.incident[58].m_parameter2;
            int[] incidentParameterArray = CommonFunction.StringToIntArray2(incidentParameter);
            // Bonus is effectNum times company level times the second integer parsed from incident
            // 58's m_parameter2. Example: 2 × level 3 × 5 gives 30 added to each of the three
            // stats.
            int valueNum = result * MainScripts.playDataManage.company.companyInfo.m_CompanyLevel * incidentParameterArray[1];
            ClientSocketData.createGameData.progressDetailHandle_Read.funNum += valueNum;
            ClientSocketData.createGameData.progressDetailHandle_Read.artNum += valueNum;
            ClientSocketData.createGameData.progressDetailHandle_Read.stabilityNum += valueNum;
        }
    }


}
