/*
 * Moves reply handling from the socket thread onto Unity's main thread. The socket side enqueues
 * each reply's main and sub command into the concurrent queue. Update drains the queue every
 * frame, and Dispatch finds the Anchor component that shows that reply and calls it. Handlers take
 * no arguments, so each one must find its data where the reply was stored. Pairs that are missing
 * from the switch do nothing.
 */
using System.Collections.Concurrent;
using UnityEngine;

/// <summary>
/// 回复分发: socket 线程读完一条回复后, ClientSocketData 把它的协议号放进 m_stateQueue;
/// Update 在主线程逐个取出, 交给显示它的模块(都在 Anchor 上)。表里没有的协议号被忽略。
///   MAIN/CMD  → 方法
///   10/1      → UIGameLoginHandle.Login_Handle
///   10/2      → UIGameLoginHandle.SetGameServerList, UpdateServerList
///   10/3      → UIRegisterCompanyHandle.CreateRoleHandle (→ UIGameLoginHandle.CreatAfterEnterGame)
///   10/4      → UIGameLoginHandle.EnterGameHandle (→ EnterGameSuccessHandle)
///   10/7      → UIGameLoginHandle.AppChangeAccount
///   10/20     → UIGameLoginHandle.Register_Handle
///   12/1      → UIStaffHandle.UpdateStaffList
///   12/2      → UIBossFosterHandle.FosterSuccessHandle
///   12/6      → UIBossFosterHandle.BossUpHandle
///   12/8      → UIStaffHandle.UpdateAngelSurTime
///   13/1      → CompanyViewHanle.updateCompanyGames
///   13/2      → VipHandle.UnlockVip, UpdateMainVipIcon, SendUpdatePowerInfo
///   13/3      → PurchasePowerHandle.PowerInfoChangeReturn
///   13/4      → PurchasePowerHandle.BuyPowerReturn
///   13/5      → CompanyViewHanle.updateCompanyPanel
///   13/6      → ChangeAccountHandle.ChangeAccountEvent
///   13/8      → MainViewHandle.UpdateResourceInfo
///   14/1,2,8  → CreateGameEventHandle.MakeGameProgressDetailHandle
///   14/3,9    → SelectChannelHandle.initSelectPublishView
///   14/6      → CreateGameEventHandle.OpenSalesGameHandle
///   14/17     → CreateGameEventHandle.ReturnShaloEffect
///   19/5      → DayRankHandle.UpdateDayRankPanel
///   24/8      → InviteFriendHandle.GetRewardCallback
///   24/9      → InviteFriendHandle.InputInviteCodeCallback
///   25/1      → MailPanelHandle.refreshMailList, MainViewHandle / IntelligenceViewHandle.refreshNewsBtnNoSeeMailNum
///   25/3      → MailPanelHandle.deleteMailReturn
///   25/4      → MailPanelHandle.MailExtractReturn
///   25/5      → UserCenterPanelHandle.SentToUseReturn
///   28/1      → WelfareViewHandle.GetWelfareMessage
///   28/2      → WelfareViewHandle.GetWelfareReward
///   28/3      → WelfareViewHandle.initFirstPayView
///   28/4      → WelfareViewHandle.GetFirstPayRewardReturn
///   28/5      → WelfareViewHandle.UpdateDialInfo
///   28/6      → WelfareViewHandle.SiginHandle
///   28/7      → WelfareViewHandle.LotteryHandle
///   28/8      → WelfareViewHandle.GetVipLoginRewHandle
///   28/9      → WelfareViewHandle.VipLoginRewHandle
///   30/1      → PvpMakeGamePane.WantEnterPvpGameScene
/// </summary>
public class ClientSocketUpdateHandle : MonoBehaviour {
    /// <summary>
    /// socket 线程放入, 主线程取出
    /// </summary>
    public ConcurrentQueue<Treaty> m_stateQueue = new ConcurrentQueue<Treaty>();

    /// <summary>
    /// Every reply that is queued is handled in the same frame, in the order it was enqueued, so a
    /// burst of replies is not spread over several frames.
    /// </summary>
    void Update() {
        Treaty treaty;
        // TryDequeue returns false once the queue is empty, which ends the loop; replies the
        // socket thread adds during the loop may also be taken in this pass.
        while(m_stateQueue.TryDequeue(out treaty)) {
            Dispatch(treaty.MainCmd, treaty.Cmd);
        }
    }

    /// <summary>
    /// The nested switches pick a handler first by the main command, cast to MainCMD, and then by
    /// the sub-command. Each handler is fetched with GetComponent on every call, so the component
    /// must exist on Anchor or the call throws a NullReferenceException.
    /// </summary>
    private void Dispatch(int main, int cmd) {
        GameObject anchor = MainScripts.GetAnchor;
        switch((MainCMD)main) {
            case MainCMD.LoginReceiveId: {
                    UIGameLoginHandle login = anchor.GetComponent<UIGameLoginHandle>();
                    switch(cmd) {
                        case 1: login.Login_Handle(); break;
                        // The server list is set first, and only then is the UpdateServerList
                        // coroutine started; the coroutine is hosted by the login component.
                        case 2: login.SetGameServerList(); login.StartCoroutine(login.UpdateServerList()); break;
                        // The role-creation reply goes to UIRegisterCompanyHandle rather than to
                        // the login component that handles the other login replies.
                        case 3: anchor.GetComponent<UIRegisterCompanyHandle>().CreateRoleHandle(); break;
                        case 4: login.EnterGameHandle(); break;
                        case 7: login.AppChangeAccount(); break;
                        case 20: login.Register_Handle(); break;
                    }
                }
                break;
            case MainCMD.StaffReceiveId: {
                    UIBossFosterHandle boss = anchor.GetComponent<UIBossFosterHandle>();
                    switch(cmd) {
                        case 1: anchor.GetComponent<UIStaffHandle>().UpdateStaffList(); break;
                        case 2: boss.FosterSuccessHandle(); break;
                        // BossUpHandle is a coroutine, so it is started on the boss component
                        // rather than called directly.
                        case 6: boss.StartCoroutine(boss.BossUpHandle()); break;
                        case 8: anchor.GetComponent<UIStaffHandle>().UpdateAngelSurTime(); break;
                    }
                }
                break;
            case MainCMD.CompanyReceiveId: {
                    switch(cmd) {
                        case 1: anchor.GetComponent<CompanyViewHanle>().updateCompanyGames(); break;
                        case 2: {
                                VipHandle vip = anchor.GetComponent<VipHandle>();
                                // StartCoroutine runs UnlockVip up to its first yield at once; the
                                // icon update and the power-info request then run in this same
                                // frame, before the coroutine's later steps.
                                vip.StartCoroutine(vip.UnlockVip());
                                vip.UpdateMainVipIcon();
                                vip.SendUpdatePowerInfo();
                            }
                            break;
                        case 3: anchor.GetComponent<PurchasePowerHandle>().PowerInfoChangeReturn(); break;
                        case 4: anchor.GetComponent<PurchasePowerHandle>().BuyPowerReturn(); break;
                        case 5: anchor.GetComponent<CompanyViewHanle>().updateCompanyPanel(); break;
                        case 6: anchor.GetComponent<ChangeAccountHandle>().ChangeAccountEvent(); break;
                        case 8: anchor.GetComponent<MainViewHandle>().UpdateResourceInfo(); break;
                    }
                }
                break;
            case MainCMD.CreateGameReceiveId: {
                    switch(cmd) {
                        case 1:
                        case 2:
                        // Creating a game, choosing a channel and finishing development all answer
                        // with the same progress data, so a single handler serves all three.
                        case 8: anchor.GetComponent<CreateGameEventHandle>().MakeGameProgressDetailHandle(); break;
                        case 3:
                        // The channel-list request and a channel purchase both reply with the full
                        // channel list.
                        case 9: anchor.GetComponent<SelectChannelHandle>().initSelectPublishView(); break;
                        case 6: anchor.GetComponent<CreateGameEventHandle>().OpenSalesGameHandle(); break;
                        case 17: anchor.GetComponent<CreateGameEventHandle>().ReturnShaloEffect(); break;
                    }
                }
                break;
            case MainCMD.RankReceiveId: {
                    // Only sub-command 5 of the rank protocol is shown on screen; other rank
                    // replies are dropped here.
                    if(cmd == 5) anchor.GetComponent<DayRankHandle>().UpdateDayRankPanel();
                }
                break;
            case MainCMD.FriendReceiveId: {
                    switch(cmd) {
                        case 8: anchor.GetComponent<InviteFriendHandle>().GetRewardCallback(); break;
                        case 9: anchor.GetComponent<InviteFriendHandle>().InputInviteCodeCallback(); break;
                    }
                }
                break;
            case MainCMD.MailReceiveId: {
                    switch(cmd) {
                        // Mail sub-commands come from the MAIL enum cast to int, so the literal 5
                        // below must not equal any of them, or the duplicate case label will not
                        // compile.
                        case (int)ClientSocketData.SubType.MAIL.MAIL_LIST_READ:
                            anchor.GetComponent<MailPanelHandle>().refreshMailList();
                            anchor.GetComponent<MainViewHandle>().refreshNewsBtnNoSeeMailNum();
                            // A new mail list also refreshes the unread count on both the main
                            // view and the intelligence view.
                            anchor.GetComponent<IntelligenceViewHandle>().refreshNewsBtnNoSeeMailNum();
                            break;
                        case (int)ClientSocketData.SubType.MAIL.MAIL_DELETE: anchor.GetComponent<MailPanelHandle>().deleteMailReturn(); break;
                        case (int)ClientSocketData.SubType.MAIL.MAIL_EXTRACT: anchor.GetComponent<MailPanelHandle>().MailExtractReturn(); break;
                        case 5: anchor.GetComponent<UserCenterPanelHandle>().SentToUseReturn(); break;
                    }
                }
                break;
            case MainCMD.WelfareReceiveId: {
                    WelfareViewHandle welfare = anchor.GetComponent<WelfareViewHandle>();
                    switch(cmd) {
                        case 1: welfare.GetWelfareMessage(); break;
                        case 2: welfare.GetWelfareReward(); break;
                        case 3: welfare.initFirstPayView(); break;
                        case 4: welfare.GetFirstPayRewardReturn(); break;
                        case 5: welfare.UpdateDialInfo(); break;
                        case 6: welfare.SiginHandle(); break;
                        case 7: welfare.LotteryHandle(); break;
                        case 8: welfare.GetVipLoginRewHandle(); break;
                        case 9: welfare.VipLoginRewHandle(); break;
                    }
                }
                break;
            case MainCMD.CopyCityReceiveId: {
                    // Only sub-command 1 reaches a handler; Copy_City_Data still parses
                    // sub-commands 2 to 4, but nothing here shows them.
                    if(cmd == 1) anchor.GetComponent<PvpMakeGamePane>().WantEnterPvpGameScene();
                }
                break;
        }
    }
}
