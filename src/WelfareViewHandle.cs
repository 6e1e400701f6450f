/*
 * Runs a three-tab welfare window: tab 0 is the first-pay reward, tab 1 is a seven-entry reward
 * list, and tab 2 is a daily check-in with an eight-slot lottery dial. Requests go out through the
 * writers in ClientSocketData.welfare_Data, and the public handlers redraw from the matching reply
 * objects, which act as state shared with the rest of the client and are sometimes edited locally
 * so a redraw matches without a new request. Whether m_welfarePanel is null decides whether
 * anything is drawn, and coroutines check it again after they wait. A spin runs LotteryHandle,
 * then TurnAround, then TurnAroundAfter, then either PlayDoubleLottery or ShowRew, and ShowRew
 * chains through GetRewHandle until lotteryRewList is empty, when the spin button is unlocked
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WelfareViewHandle : MonoBehaviour
{

    /// <summary>
    /// The instantiated welfare window; every draw path treats null as the window being closed.
    /// </summary>
    GameObject m_welfarePanel;
    /// <summary>
    /// Starts at -1, which matches no tab, so the first ChooseWelfareView call is never skipped by
    /// its equality check.
    /// </summary>
    int curPanelIdx = -1;
    /// <summary>
    /// Set once the seven-day list request has been sent, so switching to tab 1 or 2 again does not
    /// resend it until CloseWelfarePanel clears the flag.
    /// </summary>
    bool hasSevenDayQuest = false;
    /// <summary>
    /// Same once-per-opening guard for the first-pay state request sent from tab 0.
    /// </summary>
    bool hasFirstPayQuest = false;

    //是否显示闪烁
    GameObject m_firstPayEff;
    /// <summary>
    /// The last visibility asked of the first-pay effect; LoadFirstPayPanelEff applies it when its
    /// download finishes, so a hide requested during the load still holds.
    /// </summary>
    bool isShowEffect;
    /// <summary>
    /// Counts load attempts for the first-pay effect; only the attempt that raises it to 1 loads.
    /// It is reset to 0 when a new panel is loaded and when the window closes.
    /// </summary>
    byte loadEffCount;

    /// <summary>
    /// The dial grid (1-based) of the spin in progress; TurnAroundAfter reads it to find the slot
    /// the dial stopped on.
    /// </summary>
    int dailTargetIndex = 0;	//转盘转指定的位置
    /// <summary>
    /// Set by PlayDoubleLottery before the second spin so that TurnAroundAfter takes the double
    /// branch exactly once and then clears it.
    /// </summary>
    bool isDouble;		//判断是加倍幸运
    /// <summary>
    /// Grid numbers won in the latest lottery reply; GetRewHandle removes one after each reward is
    /// shown, and the spin button stays locked until it is empty.
    /// </summary>
    List<int> lotteryRewList;		//奖励的转盘结果

    /// <summary>
    /// Number of dial slots; TurnAround and PlayDoubleLottery use 45 degrees per slot, which is 360
    /// / 8.
    /// </summary>
    int DIAL_COUNT = 8;
    int ShowRewId; 

    /// <summary>
    /// Set by a successful check-in so that the next UpdateTurnTime plays the unlock effect before
    /// drawing the spin count.
    /// </summary>
    bool isSign;			//是签到

    /// <summary>
    /// Set to 1 by VipLoginRewHandle when the VIP panel is already open instead of opening the
    /// login reward panel.
    /// </summary>
    public int vipLoginFlag;

    /// <summary>
    /// Creates the window if it is absent, resetting the effect load counter for the new panel,
    /// then selects the requested tab (0, 1 or 2).
    /// </summary>
    void OpenWelfareViewHandle(int type)
    {

        if (this.m_welfarePanel == null)
        {
            // Loads the panel prefab under the main anchor and stores it in m_welfarePanel through
            // the out parameter.
            LoadingResourceType.GetResourceLoad(out this.m_welfarePanel, "Windows/Welfare/WelfarePanel", MainScripts.GetAnchor.transform, true);
            this.loadEffCount = 0;
        }
        ChooseWelfareView(type);

        // The check-in state is requested on every opening, whatever tab was chosen, so the main
        // screen and tab badges can be brought up to date.
        SendSiginInPanel();
    }

    /// <summary>
    /// Opens the window on the seven-day tab when it is closed; when it is already open it only
    /// redraws the reward list from the current reply.
    /// </summary>
    public void GetWelfareMessage()
    {
        Debug.Log("GetWelfareMessage");
        if (m_welfarePanel == null)
        {
            OpenWelfareViewHandle(1);
        }
        else
        {
            updateWelfarePane();
        }
    }

    /// <summary>
    /// Redraws items Rewards1..Rewards7. Database entries use ids 1..7 while the server list is
    /// 0-based, so item i pairs welfare[i] with welfareList[i - 1]; for example, i = 3 reads
    /// welfareList[2]. Status 1 means claimable, 2 means claimed and 0 means not yet reached.
    /// </summary>
    void updateWelfarePane()
    {
        for (int i = 1; i < 8; i++)
        {
            // Returns without drawing when no list reply has arrived yet; the check sits inside
            // the loop, so nothing is drawn in that case.
            if (ClientSocketData.welfare_Data.welfare_Read.welfareList == null)
            {
                return;
            }
            Transform item = m_welfarePanel.transform.FindChild("bg/Welfare1/Rewards" + i);
            // Only types 1 and 2 get a new icon and amount here; items of any other type keep the
            // icon from the prefab.
            if (MainScripts.GetDataBase.welfare[i].m_type == 1)
            {
                item.FindChild("icon").gameObject.GetComponent<UISprite>().spriteName = "icon1010-1";
                item.FindChild("num").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.welfare[i].m_amount.ToString();
            }
            else if (MainScripts.GetDataBase.welfare[i].m_type == 2)
            {
                item.FindChild("num").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.welfare[i].m_amount.ToString();
                item.FindChild("icon").gameObject.GetComponent<UISprite>().spriteName = "icon1011_1";
            }
            item.FindChild("name").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase.welfare[i].m_name;

            // Status 1 hides the claimed mark and its collider, shows the larger 65x65 marker and
            // enables the icon button.
            if (ClientSocketData.welfare_Data.welfare_Read.welfareList[i - 1].status == 1)
            {
                item.FindChild("ylq").GetComponent<UISprite>().enabled = false;
                item.FindChild("ylq").GetComponent<BoxCollider>().enabled = false;
                item.FindChild("klq").GetComponent<UISprite>().enabled = true;
                item.FindChild("klq").GetComponent<UISprite>().spriteName = "y_point3";
                item.FindChild("klq").GetComponent<UISprite>().SetDimensions(65, 65);
                item.FindChild("name").GetComponent<UILabel>().text = "领取";
                item.FindChild("icon").gameObject.GetComponent<UIGameButtonMessage>().enabled = true;
                // Stores the database id i on the icon's button component, which is the value
                // ClickGetWelfareReward expects as its index.
                item.FindChild("icon").gameObject.GetComponent<UIGameButtonMessage>().index = i;
            }
            else if (ClientSocketData.welfare_Data.welfare_Read.welfareList[i - 1].status == 2)
            {
                item.FindChild("ylq").GetComponent<UISprite>().enabled = true;
                item.FindChild("ylq").GetComponent<BoxCollider>().enabled = true;
                item.FindChild("klq").GetComponent<UISprite>().spriteName = "y_point1";
                item.FindChild("klq").GetComponent<UISprite>().SetDimensions(35, 35);
                item.FindChild("icon").gameObject.GetComponent<UIGameButtonMessage>().enabled = false;
            }
            else if (ClientSocketData.welfare_Data.welfare_Read.welfareList[i - 1].status == 0)
            {
                item.FindChild("ylq").GetComponent<UISprite>().enabled = false;
                item.FindChild("ylq").GetComponent<BoxCollider>().enabled = false;
                item.FindChild("klq").GetComponent<UISprite>().enabled = true;
                item.FindChild("klq").GetComponent<UISprite>().spriteName = "y_point2";
                item.FindChild("klq").GetComponent<UISprite>().SetDimensions(35, 35);
                item.FindChild("icon").gameObject.GetComponent<UIGameButtonMessage>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Sends the claim for one entry, using the database id narrowed to short; the result comes
    /// back in getWelfare_Read and is handled by GetWelfareReward.
    /// </summary>
    void ClickGetWelfareReward(int index)
    {
        Debug.Log(index);
        ClientSocketData.welfare_Data.getWelfare_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache, (short)MainScripts.GetDataBase.welfare[index].m_Id);
    }

    /// <summary>
    /// Handles a successful claim (result 0). The returned welfareId indexes both the database and
    /// the item path Rewards + id, so ids must match item numbers 1..7. Types 1 and 2 fly the icon
    /// and refresh resources after 1 s; type 3 plays a staff reveal that is special-cased only for
    /// ids 2 and 7. The window then closes itself after the chosen delay.
    /// </summary>
    public void GetWelfareReward()
    {
        Debug.Log("ClientSocketData.welfare_Data.getWelfare_Read.result =" + ClientSocketData.welfare_Data.getWelfare_Read.result);

        if (ClientSocketData.welfare_Data.getWelfare_Read.result == 0)
        {
            float time = 0;
            int m_id = ClientSocketData.welfare_Data.getWelfare_Read.welfareId;
            if (MainScripts.GetDataBase.welfare[m_id].m_type == 1)
            {
                // SetCurvePos receives kind 1 for type 1 and kind 4 for type 2, and the panel is
                // passed as the container for the flying icon.
                MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_welfarePanel.transform.FindChild("bg/Welfare1/Rewards" + m_id + "/icon").gameObject, m_welfarePanel, 1);
                time = 2;
                // Invoke calls by method name, so renaming ResourceInfo silently stops the
                // refresh.
                Invoke("ResourceInfo", 1);

                // Analytics bonus event recording the amount received.
                Umeng.GA.Bonus("1009", 1, (double)MainScripts.GetDataBase.welfare[m_id].m_amount, Umeng.GA.BonusSource.Source10);
            }
            if (MainScripts.GetDataBase.welfare[m_id].m_type == 2)
            {
                MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_welfarePanel.transform.FindChild("bg/Welfare1/Rewards" + m_id + "/icon").gameObject, m_welfarePanel, 4);
                time = 2;
                Invoke("ResourceInfo", 1);

                Umeng.GA.Bonus((double)MainScripts.GetDataBase.welfare[m_id].m_amount, Umeng.GA.BonusSource.Source4);
            }
            if (MainScripts.GetDataBase.welfare[m_id].m_type == 3)
            {
                // Centres the reveal overlay and scales it from 1x to 2x over one second.
                Transform choosetr = m_welfarePanel.transform.FindChild("bg/choose");
                choosetr.localPosition = new Vector3(0, 0);
                choosetr.gameObject.SetActive(true);
                TweenScale scaleTween = choosetr.GetComponent<TweenScale>();
                scaleTween.from = new Vector3(1, 1, 1);
                scaleTween.to = new Vector3(2, 2, 2);
                TweenScale.Begin(choosetr.gameObject, 1f, new Vector3(2, 2, 2));

                if (m_id == 2)
                {
                    choosetr.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_zhi";
                    choosetr.FindChild("role").GetComponent<UISprite>().spriteName = "role2003_1";
                    // Id 2 gets four stars (bg_xing0..3) and id 7 gets five, so the overlay must
                    // contain at least bg_xing0..bg_xing4.
                    for (int i = 0; i < 4; i++)
                    {
                        choosetr.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
                    }
                    choosetr.FindChild("Name").GetComponent<UILabel>().text = "老高";
                    SetLabelInfo(choosetr.FindChild("Name").GetComponent<UILabel>(), 2);
                    MainScripts.musicManage.PlaySingleMusic(eMusicState.music1018);
                    //扫光策划说，买到高倍员工，炸出人物不要闪光
                    StartCoroutine(LoadEffect("effect1022", new Vector3(0, 0, 0)));

                }
                if (m_id == 7)
                {
                    choosetr.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_cheng";
                    choosetr.FindChild("role").GetComponent<UISprite>().spriteName = "role3003_1";
                    for (int i = 0; i < 5; i++)
                    {
                        choosetr.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
                    }
                    choosetr.FindChild("Name").GetComponent<UILabel>().text = "宫本茂";
                    SetLabelInfo(choosetr.FindChild("Name").GetComponent<UILabel>(), 7);
                    MainScripts.musicManage.PlaySingleMusic(eMusicState.music1019);
                    StartCoroutine(LoadEffect("effect1023", new Vector3(0, 0, 0)));

                }
                // Type 3 keeps the window open for 4 s so the reveal can finish, against 2 s for
                // the flying icon.
                time = 4;

            }
            // Marks the entry claimed locally (0-based index, so id 5 writes welfareList[4])
            // because no new list is requested before the close.
            ClientSocketData.welfare_Data.welfare_Read.welfareList[m_id - 1].status = 2;
            // time stays 0 for types other than 1..3, so the close runs on the next Invoke tick.
            Invoke("CloseWelfarePanel", time);
        }
    }


    /// <summary>
    /// Invoke target that asks the main view to refresh its resource display after the icon has
    /// landed.
    /// </summary>
    void ResourceInfo()
    {
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
    }

    /// <summary>
    /// Clears both once-per-opening request flags so the next opening asks the server again, and
    /// cancels any pending auto-close from GetWelfareReward so it cannot fire later.
    /// </summary>
    public void CloseWelfarePanel()
    {
        this.loadEffCount = 0;
        this.hasSevenDayQuest = false;
        this.hasFirstPayQuest = false;
        CancelInvoke("CloseWelfarePanel");
        LoadingResourceType.DestoryObject(m_welfarePanel);
    }

    /// <summary>
    /// Colours for the staff name: effectColor is the outline and color the fill. Channels, alpha
    /// too, are written as 0..255 and divided by 255; for example, 238/255 ≈ 0.93. Ids other than 2
    /// and 7 leave both black.
    /// </summary>
    void SetLabelInfo(UILabel u, int id)
    {
        Color olcolor = Color.black;
        Color newcolor = Color.black;

        switch (id)
        {
            case 2:
                olcolor = new Color(238f, 188f, 227f, 255f) / 255;
                newcolor = new Color(66f, 9f, 73f, 255f) / 255;
                break;
            case 7:
                olcolor = new Color(158f, 98f, 19f, 255f) / 255;
                newcolor = new Color(255f, 249f, 141f, 255f) / 255;
                break;
            default: break;
        }

        u.effectColor = olcolor;
        u.color = newcolor;
    }

    /// <summary>
    /// Waits for the effect bundle to download, then instantiates it under the reveal overlay. The
    /// parent is found by scene path with GameObject.Find, which only returns active objects, so
    /// the overlay must still be active when the download finishes.
    /// </summary>
    IEnumerator LoadEffect(string name, Vector3 pos)
    {
        yield return (StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", name, Resource_Type.Resource_Effect)));
        GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name, GameObject.Find("WelfarePanel/bg/choose").transform, Resource_Type.Resource_Effect, true);
        effect.transform.localPosition = pos;
        effect.transform.localScale = new Vector3(1, 1, 1);

    }

    #region 选择tab福利页面
    /// <summary>
    /// Switches tabs: it sends that tab's one-time data request, shows the matching Welfare0..2
    /// group, marks the chosen tab button with the tag1 sprite and the others with tag2, and then
    /// draws the tab from whatever reply data is already held.
    /// </summary>
    void ChooseWelfareView(int index)
    {
        // Skips work when the same tab is asked for again or when there is no window.
        if (curPanelIdx == index) return;
        if (m_welfarePanel == null) return;

        if (index == 0)
        {
            // The request goes out before drawing, so the first draw uses the previous reply
            // values; the new reply has to trigger its own redraw through initFirstPayView.
            initFirstPayViewQuest();
            m_welfarePanel.transform.FindChild("bg/Welfare0").gameObject.SetActive(true);
            m_welfarePanel.transform.FindChild("bg/Welfare1").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare2").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0").GetComponent<UISprite>().spriteName = "g_button_tag1";
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1").GetComponent<UISprite>().spriteName = "g_button_tag2";
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2").GetComponent<UISprite>().spriteName = "g_button_tag2";
            // Unselected labels get (0, 67, 116)/255, about (0, 0.26, 0.45); the selected one gets
            // (234, 246, 253)/255.
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/Label").GetComponent<UILabel>().color = new Color(0, 67 / 255f, 116 / 255f, 1);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/Label").GetComponent<UILabel>().color = new Color(0, 67 / 255f, 116 / 255f, 1);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/Label").GetComponent<UILabel>().color = new Color(234 / 255f, 246 / 255f, 253 / 255f, 1);
            initFirstPayView();
        }
        else if (index == 1)
        {
            initSevenDayQuest();
            m_welfarePanel.transform.FindChild("bg/Welfare0").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare1").gameObject.SetActive(true);
            m_welfarePanel.transform.FindChild("bg/Welfare2").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2").GetComponent<UISprite>().spriteName = "g_button_tag2";
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0").GetComponent<UISprite>().spriteName = "g_button_tag2";

            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1").GetComponent<UISprite>().spriteName = "g_button_tag1";
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/Label").GetComponent<UILabel>().color = new Color(0, 67 / 255f, 116 / 255f, 1);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/Label").GetComponent<UILabel>().color = new Color(0, 67 / 255f, 116 / 255f, 1);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/Label").GetComponent<UILabel>().color = new Color(234 / 255f, 246 / 255f, 253 / 255f, 1);

            updateWelfarePane();
        }
        else if (index == 2)
        {
            // The check-in tab also sends the seven-day request, so the tab 1 badge in
            // UpdateWelfareTab can be computed.
            initSevenDayQuest();
            m_welfarePanel.transform.FindChild("bg/Welfare0").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare1").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare2").gameObject.SetActive(true);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0").GetComponent<UISprite>().spriteName = "g_button_tag2";
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1").GetComponent<UISprite>().spriteName = "g_button_tag2";
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2").GetComponent<UISprite>().spriteName = "g_button_tag1";
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/Label").GetComponent<UILabel>().color = new Color(0, 67 / 255f, 116 / 255f, 1);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/Label").GetComponent<UILabel>().color = new Color(0, 67 / 255f, 116 / 255f, 1);
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/Label").GetComponent<UILabel>().color = new Color(234 / 255f, 246 / 255f, 253 / 255f, 1);
            UpdateTurnTable();
        }

    }
    void initSevenDayQuest()
    {
        if (!this.hasSevenDayQuest)
        {
            ClientSocketData.welfare_Data.welfare_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            this.hasSevenDayQuest = true;
        }

    }

    void initFirstPayViewQuest()
    {
        if (!this.hasFirstPayQuest)
        {
            ClientSocketData.welfare_Data.firstPay_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
            this.hasFirstPayQuest = true;
        }
    }

    /// <summary>
    /// Draws the first-pay button from firstPay_Read.result: 1 makes it a claim button, 2 disables
    /// it as claimed, and any other value turns it into a purchase button. The role effect is shown
    /// for results below 2, and the tab badges are refreshed after a delay.
    /// </summary>
    public void initFirstPayView()
    {
        if (m_welfarePanel == null)
        {
            return;
        }
        if (ClientSocketData.welfare_Data.firstPay_Read.result == 1)
        {

            // Result 1 also lights the welfare badge on the main screen; it is not cleared here
            // for other results.
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/welfareBtn/newMessage").gameObject.SetActive(true);
        }

        if (m_welfarePanel != null)
        {
            if (ClientSocketData.welfare_Data.firstPay_Read.result == 1)
            {

                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled = true;
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/Label").GetComponent<UILabel>().text = "领取奖励";

            }
            else if (ClientSocketData.welfare_Data.firstPay_Read.result == 2)
            {

                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled = false;
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/Label").GetComponent<UILabel>().text = "已领取";

            }
            else
            {

                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled = true;
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
                m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/Label").GetComponent<UILabel>().text = "购买钻石";

            }
            // For example, result 0 or 1 passes true and shows the effect; result 2 passes false
            // and hides it.
            this.showPayRoleEffect(ClientSocketData.welfare_Data.firstPay_Read.result < 2);
            StartCoroutine(this.UpdateWelfareTab());
        }
    }


    //显示首次充值特效
    public void showPayRoleEffect(bool isShow)
    {
        this.isShowEffect = isShow;
        if (this.m_welfarePanel != null)
        {
            if (isShow)
            {
                if (this.m_firstPayEff != null)
                {
                    this.m_firstPayEff.SetActive(true);
                }
                else
                {
                    StartCoroutine(LoadFirstPayPanelEff());
                }
            }
            else
            {
                if (this.m_firstPayEff != null)
                {
                    this.m_firstPayEff.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    ///  加载过程
    /// </summary>
    /// <returns>The first pay panel eff.</returns>
    IEnumerator LoadFirstPayPanelEff()
    {
        if (this.m_welfarePanel != null)
        {
            loadEffCount++;
            if (loadEffCount < 2)
            {
                yield return (StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1083", Resource_Type.Resource_Effect)));
                this.m_firstPayEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1083", this.m_welfarePanel.transform.FindChild("bg/Welfare0/Items/Item01"), Resource_Type.Resource_Effect, true);
                this.m_firstPayEff.transform.localPosition = new Vector3(-77.13261f, -50.8429f, -100f);
                // Uses the latest isShowEffect rather than the value at load start, so a hide
                // issued during the download wins.
                this.m_firstPayEff.SetActive(isShowEffect);
            }
        }
    }
    /// <summary>
    ///  取首充奖励
    /// </summary>
    void GetFirstPayReward()
    {
        if (ClientSocketData.welfare_Data.firstPay_Read.result == 1)
        {
            ClientSocketData.welfare_Data.getFirstPayReward_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        }
        else
        {
            MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().OpenPurchaseJewelHandle();
            MainScripts.GetAnchor.transform.FindChild("PurchaseJewelPanel").GetComponent<UIPanel>().depth = 18;
        }
    }
    /// <summary>
    ///  取首充奖励结果
    /// </summary>
    public void GetFirstPayRewardReturn()
    {
        if ((this.m_welfarePanel != null) && ClientSocketData.welfare_Data.getFirstPayReward_Read.result == 0)
        {
            showPayRoleEffect(false);
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().showFirstPayEff(false);
            MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/welfareBtn/newMessage").gameObject.SetActive(false);
            ClientSocketData.welfare_Data.firstPay_Read.result = 2;
            m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn").GetComponent<BoxCollider>().enabled = false;
            m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";
            m_welfarePanel.transform.FindChild("bg/Welfare0/okBtn/Label").GetComponent<UILabel>().text = "已领取";
            PlayGetQiaoEffect();

            ClientSocketData.welfare_Data.firstPay_Read.result = 2;

            StartCoroutine(this.UpdateWelfareTab());

        }
    }
    /// <summary>
    ///  播一个乔的效果，有需求就播
    /// </summary>
    void PlayGetQiaoEffect()
    {
        float time = 0;
        Transform choosetr = this.m_welfarePanel.transform.FindChild("bg/choose");
        choosetr.localPosition = new Vector3(0, 0);
        choosetr.gameObject.SetActive(true);

        TweenScale scaleTween = choosetr.GetComponent<TweenScale>();
        scaleTween.from = new Vector3(1, 1, 1);
        scaleTween.to = new Vector3(2, 2, 2);
        TweenScale.Begin(choosetr.gameObject, 1f, new Vector3(2, 2, 2));

        choosetr.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_cheng";
        choosetr.FindChild("role").GetComponent<UISprite>().spriteName = "role4006_1";
        // This role sprite alone is lifted 14 units; the shift is not undone when the overlay is
        // hidden.
        choosetr.FindChild("role").localPosition = new Vector3(0, 14f, 0);//人物的特殊调整
        for (int i = 0; i < 5; i++)
        {
            choosetr.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
        }
        choosetr.FindChild("Name").GetComponent<UILabel>().text = "乔帮主";
        SetLabelInfo(choosetr.FindChild("Name").GetComponent<UILabel>(), 7);
        MainScripts.musicManage.PlaySingleMusic(eMusicState.music1019);

        StartCoroutine(LoadEffect("effect1023", new Vector3(0, 0, 0)));
        time = 4;
        Invoke("HideGetQiaoEffectHandle", time);
    }

    /// <summary>
    /// The window may have been closed during the 4 s wait, hence the null check before the overlay
    /// is hidden.
    /// </summary>
    void HideGetQiaoEffectHandle()
    {
        if (this.m_welfarePanel != null)
        {
            Transform choosetr = this.m_welfarePanel.transform.FindChild("bg/choose");
            choosetr.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 转盘
    /// <summary>
    /// Gathers the level-1 template for each grid 1..8, then calls UpdateDialInfo, which draws the
    /// whole check-in tab from the latest reply.
    /// </summary>
    void UpdateTurnTable()
    {
        Transform m_dial = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        List<BaseMarkTemplate> markList = new List<BaseMarkTemplate>();

        for (int i = 0; i < DIAL_COUNT; i++)
        {
            // Scans all templates for each grid, so with duplicate grid and level pairs more than
            // one entry per grid is added.
            foreach (BaseMarkTemplate markTempalte in MainScripts.GetDataBase.mark.Values)
            {
                if (markTempalte.m_grid == i + 1 && markTempalte.m_level == 1)
                {
                    markList.Add(markTempalte);
                }
            }
        }
        UpdateDialInfo();
    }

    /// <summary>
    /// Sets a slot's icon from the template type (0..8) and its label from the description. Types
    /// 1..3 also set the icon size; other types keep whatever size the sprite already has, and an
    /// unknown type changes only the label.
    /// </summary>
    void UpdateTurnTableItem(Transform item, BaseMarkTemplate markTempalte)
    {
        switch (markTempalte.m_type)
        {
            // Type 0 is the slot that TurnAroundAfter turns into a double spin.
            case 0:

                item.FindChild("icon").GetComponent<UISprite>().spriteName = "f-zz2";
                break;
            case 1:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "f-l";
                item.FindChild("icon").GetComponent<UISprite>().width = 90;
                item.FindChild("icon").GetComponent<UISprite>().height = 90;
                break;
            case 2:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "f-z";
                item.FindChild("icon").GetComponent<UISprite>().width = 54;
                item.FindChild("icon").GetComponent<UISprite>().height = 73;
                break;
            case 3:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "f-h";
                item.FindChild("icon").GetComponent<UISprite>().width = 54;
                item.FindChild("icon").GetComponent<UISprite>().height = 73;
                break;
            case 4:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1012";
                break;
            case 5:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1010-1";
                break;
            case 6:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1011_1";
                break;
            case 7:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon9021";
                break;
            case 8:
                item.FindChild("icon").GetComponent<UISprite>().spriteName = "icon1009_1";
                break;
        }

        item.FindChild("Label").GetComponent<UILabel>().text = markTempalte.m_description;
    }
    void Update()
    {

    }

    /// <summary>
    /// Spins the dial so that grid index stops under the pointer: -1800 is five full turns, plus 45
    /// degrees per slot after grid 1. For example, index 3 gives -1800 + 90 = -1710. The spin
    /// button stays locked until the reward chain ends.
    /// </summary>
    void TurnAround(int index)
    {
        SetLotteryButtonActive(false);
        dailTargetIndex = index;
        Transform dial = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        int around = -1800 + ((index - 1) * 45);

        TweenRotation tr = dial.GetComponent<TweenRotation>();
        // Starts from the dial's current angle so consecutive spins continue from where the last
        // one stopped; ResetToBeginning is needed so Play restarts with the new from and to
        // values.
        tr.from = dial.transform.localEulerAngles;
        tr.to = new Vector3(0, 0, around);
        tr.ResetToBeginning();
        tr.Play(true);
        // TurnAroundAfter is registered on the tween's finish list, so it runs when the spin ends.
        EventDelegate.Add(tr.onFinished, TurnAroundAfter);
    }

    /// <summary>
    /// Called when a spin ends. On the second spin of a double (isDouble set) it clears the flag
    /// and shows the first won reward. Otherwise a type 0 slot starts a double spin with the first
    /// two lottery results, and any other slot shows its own reward.
    /// </summary>
    void TurnAroundAfter()
    {
        Debug.LogError("停止了");
        BaseMarkTemplate markTemplate = this.MarkIdByIndex(dailTargetIndex);
        if (isDouble)
        {
            isDouble = false;
            StartCoroutine(ShowRew(this.MarkIdByIndex(lotteryRewList[0]).m_Id));
            return;
        }

        if (markTemplate.m_type == 0)
        {
            Welfare_Data.Lottery_Read lotterRead = ClientSocketData.welfare_Data.lottery_Read;
            // Assumes the lottery reply holds at least two entries whenever the dial stops on a
            // type 0 slot.
            StartCoroutine(PlayDoubleLottery(new int[] { lotterRead.lotteryList[0], lotterRead.lotteryList[1] }));
            Debug.LogError("去到了指针0");
        }
        else
        {
            StartCoroutine(ShowRew(markTemplate.m_Id));
        }
    }

    /// <summary>
    /// Sets isDouble before spinning again. The arrow is turned back by the gap between the two
    /// grids at 45 degrees each; for example, grids 6 and 2 give -(4 * 45) = -180. After the effect
    /// settles, the dial spins to the lower grid.
    /// </summary>
    IEnumerator PlayDoubleLottery(int[] arrayInt)
    {
        isDouble = true;
        Transform jiantou = m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/jiantou");
        int minInt = Mathf.Min(arrayInt[0], arrayInt[1]);
        Debug.LogError(minInt);
        int maxInt = Mathf.Max(arrayInt[0], arrayInt[1]);
        Debug.LogError(maxInt);
        int around = -((maxInt - minInt) * 45);


        // Waits for the whole swing effect, which rotates to the same angle the arrow is then
        // given, before showing the arrow and starting the spin.
        yield return StartCoroutine(this.ShowDoubleEffect(new Vector3(0, 0, around)));



        jiantou.localEulerAngles = new Vector3(0, 0, around);
        jiantou.gameObject.SetActive(true);
        TurnAround(minInt);
    }
    /// <summary>
    /// 显示幸运双倍特效
    /// </summary>
    /// <returns>The double effect.</returns>
    /// <param name="targetAngles">Target angles.</param>
    public IEnumerator ShowDoubleEffect(Vector3 targetAngles)
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1096_1", Resource_Type.Resource_Effect));
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1096_2", Resource_Type.Resource_Effect));
        Transform effectTran = m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/effect1096/effect1096");
        GameObject effect1096_1 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1096_1", effectTran, Resource_Type.Resource_Effect, true);
        effect1096_1.GetComponent<EffectHandle>().Auto_Destroy = true;
        effect1096_1.transform.localPosition = new Vector3(-5.3f, 58f, 0);

        GameObject effect1096_2 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1096_2", effectTran, Resource_Type.Resource_Effect, true);
        effect1096_2.transform.localPosition = new Vector3(0f, 19.8f, 0);
        effect1096_2.GetComponent<EffectHandle>().Auto_Destroy = true;

        Transform rotationTarget = m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/effect1096");
        TweenRotation tr = rotationTarget.GetComponent<TweenRotation>();

        tr.from = new Vector3(0, 0, -23);
        tr.to = new Vector3(0, 0, 23);
        tr.duration = 0.05f;
        tr.style = UITweener.Style.PingPong;


        tr.Play(true);

        yield return new WaitForSeconds(1.7f);
        //移动到目标位置
        TweenRotation.Begin(rotationTarget.gameObject, 0.5f, Quaternion.Euler(targetAngles));


        yield return new WaitForSeconds(0.6f);
    }
    /// <summary>
    /// Returns the template shown on a grid at its current level: the check-in reply gives the
    /// grid's level, and the template with the same grid and level is chosen. Returns null when the
    /// grid is missing from the reply or no template matches.
    /// </summary>
    BaseMarkTemplate MarkIdByIndex(int index)
    {
        Welfare_Data.GetSiginInPanel_Read getSiginInPanel_Read = ClientSocketData.welfare_Data.getSiginInPanel_Read;
        foreach (Welfare_Data.SiginType siginTypeItem in getSiginInPanel_Read.siginTypeList)
        {
            if (siginTypeItem.id == index)
            {
                foreach (BaseMarkTemplate markTempalte in MainScripts.GetDataBase.mark.Values)
                {
                    if (markTempalte.m_grid == siginTypeItem.id && markTempalte.m_level == siginTypeItem.level)
                    {
                        return markTempalte;
                    }
                }
            }
        }

        return null;
    }
    /// <summary>
    ///  显示奖励效果
    /// </summary>
    /// <returns>The rew.</returns>
    /// <param name="ShowRewId">Show rew identifier.</param>
    IEnumerator ShowRew(int ShowRewId)
    {
        BaseMarkTemplate markTemplate = MainScripts.GetDataBase.mark[ShowRewId];
        Welfare_Data.Lottery_Read lottery_Read = ClientSocketData.welfare_Data.lottery_Read;

        switch (markTemplate.m_type)
        {
            case 0:
                //双倍幸运处理
                break;
            case 1:
            case 2:
            case 3:
                // Find returns the reply entry for this grid; its staff list holds indexes into
                // the company's staff list, used by ShowGetStaff.
                Welfare_Data.LotteryType lotteryType = lottery_Read.lotteryTypeList.Find(item => item.id == markTemplate.m_grid);
                yield return StartCoroutine(ShowGetStaff(lotteryType.loteryStaffTypeList, markTemplate));
                break;
            default:
                MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds(markTemplate.m_description);
                break;
        }
        yield return new WaitForSeconds(0.5f);//等待文字飞走
        Welfare_Data.SiginType siginTypeItem = ClientSocketData.welfare_Data.getSiginInPanel_Read.siginTypeList.Find(item => item.id == markTemplate.m_grid);
        // Raising the level locally makes UpdateDialRewInfo draw the next-level template without
        // asking the server again.
        siginTypeItem.level++;

        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1095", Resource_Type.Resource_Effect));
        // 面板已关: 不再画, 重开时向服务器取最新转盘
        if (m_welfarePanel == null) yield break;
        Transform upEffectTran = m_welfarePanel.transform.FindChild("bg/Welfare2/dial/item" + markTemplate.m_grid + "/upEffect");
        GameObject effect1095 = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1095", upEffectTran, Resource_Type.Resource_Effect, true);
        effect1095.GetComponent<EffectHandle>().Auto_Destroy = true;
        yield return new WaitForSeconds(1.6f);//翻完牌膨胀
        if (m_welfarePanel == null) yield break;

        UpdateDialRewInfo();
        GetRewHandle(markTemplate.m_grid);
    }

    /// <summary>
    /// index is a grid number, not a position: Remove deletes the first occurrence of that value.
    /// For example, [2, 6] becomes [6] after grid 2, then grid 6 is shown, and the empty list
    /// unlocks the button. A grid won twice appears twice and is shown twice.
    /// </summary>
    void GetRewHandle(int index)
    {

        Debug.LogError("lotteryRewList.Count" + lotteryRewList.Count);
        lotteryRewList.Remove(index);
        if (lotteryRewList.Count > 0)
        {
            BaseMarkTemplate markTemplate = this.MarkIdByIndex(lotteryRewList[0]);
            StartCoroutine(ShowRew(markTemplate.m_Id));
        }
        else
        {
            SetLotteryButtonActive(true);
        }

    }


    /// <summary>
    /// Shows one card centred, or two cards at x = -150 and x = 150, for 3 s and then destroys
    /// them. Other counts show nothing but still take the 3 s wait, which delays the rest of
    /// ShowRew.
    /// </summary>
    IEnumerator ShowGetStaff(List<int> StaffList, BaseMarkTemplate markTemplate)
    {
        Debug.LogError(StaffList.Count);
        GameObject showstaff = null;
        GameObject showstaff2 = null;
        if (StaffList.Count == 1)
        {
            showstaff = UpdateStaffCarInfo(MainScripts.playDataManage.company.staffList[StaffList[0]].m_BaseId, m_welfarePanel.transform.FindChild("bg/Welfare2"), new Vector3(0, 0, 0));
        }
        else if (StaffList.Count == 2)
        {
            showstaff = UpdateStaffCarInfo(MainScripts.playDataManage.company.staffList[StaffList[0]].m_BaseId, m_welfarePanel.transform.FindChild("bg/Welfare2"), new Vector3(-150, 0, 0));
            showstaff2 = UpdateStaffCarInfo(MainScripts.playDataManage.company.staffList[StaffList[1]].m_BaseId, m_welfarePanel.transform.FindChild("bg/Welfare2"), new Vector3(150, 0, 0));
        }


        yield return new WaitForSeconds(3f);

        if (showstaff != null)
        {
            GameObject.Destroy(showstaff);
        }

        if (showstaff2 != null)
        {
            GameObject.Destroy(showstaff2);
        }
    }

    /// <summary>
    /// Builds a staff card from the GetStaffPanel resource under parter at pos, scales it from 1x
    /// to 2x, and colours it by base grade: 3 and 4 have their own backgrounds, and 5 or any other
    /// grade uses the default.
    /// </summary>
    public GameObject UpdateStaffCarInfo(int baseId, Transform parter, Vector3 pos)
    {
        GameObject NewItem = GameObject.Instantiate(Resources.Load("Windows/Welfare/GetStaffPanel")) as GameObject;
        NewItem.transform.parent = parter;
        NewItem.transform.localPosition = pos;
        NewItem.transform.localScale = Vector3.one;

        BaseStaffTemplate bst = MainScripts.GetDataBase.staff[baseId];
        Transform staffinfo = NewItem.transform;
        staffinfo.gameObject.SetActive(true);
        TweenScale scaleTween = staffinfo.GetComponent<TweenScale>();
        scaleTween.from = new Vector3(1, 1, 1);
        scaleTween.to = new Vector3(2, 2, 2);
        TweenScale.Begin(staffinfo.gameObject, 1f, new Vector3(2, 2, 2));

        string colour = "z_rw_cheng";
        switch (bst.m_grade)
        {
            case 3:
                colour = "z_rw_lan";
                break;
            case 4:
                colour = "z_rw_zhi";
                break;
            case 5:
                colour = "z_rw_cheng";
                break;
        }
        staffinfo.FindChild("bg").GetComponent<UISprite>().spriteName = colour;
        staffinfo.FindChild("role").GetComponent<UISprite>().spriteName = bst.m_model;
        // Lights one star per grade level (bg_xing0 up to grade - 1), so the prefab must contain
        // as many star children as the highest grade.
        for (int i = 0; i < bst.m_grade; i++)
        {
            staffinfo.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars1";
        }

        staffinfo.FindChild("staffType").GetComponent<UISprite>().spriteName = "type" + bst.m_type;
        // A temporary Staff is built from baseId only to feed the name formatter and to read its
        // grade.
        Staff temp = new Staff();
        temp.SetBaseId(baseId);
        MainScripts.GetAnchor.GetComponent<UIStaffHandle>().UpdateStaffName(staffinfo.FindChild("Name"), temp);

        // Grades 4 and 5 play the same sound but attach different effects; lower grades get
        // neither.
        if (temp.grade == 4)
        {
            MainScripts.musicManage.PlaySingleMusic(eMusicState.music1018);
            StartCoroutine(LoadStaffEffect("effect1022", new Vector3(0, 0, 0), NewItem.transform));
        }
        else if (temp.grade == 5)
        {
            MainScripts.musicManage.PlaySingleMusic(eMusicState.music1018);
            StartCoroutine(LoadStaffEffect("effect1023", new Vector3(0, 0, 0), NewItem.transform));
        }

        return NewItem;
    }
    /// <summary>
    /// 显示员工特效
    /// </summary>
    /// <returns>The staff effect.</returns>
    /// <param name="name">Name.</param>
    /// <param name="pos">Position.</param>
    /// <param name="parter">Parter.</param>
    IEnumerator LoadStaffEffect(string name, Vector3 pos, Transform parter)
    {
        yield return (StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", name, Resource_Type.Resource_Effect)));
        GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject(name, parter, Resource_Type.Resource_Effect, true);
        effect.transform.localPosition = pos;
        effect.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Asks for the check-in state (signed flag, day count, spin count and slot levels) that
    /// UpdateDialInfo draws.
    /// </summary>
    void SendSiginInPanel()
    {
        ClientSocketData.welfare_Data.getSiginInPanel_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// Redraws the check-in tab from the latest check-in panel reply: check-in button state, day
    /// count, spin count and dial slots. With the panel closed (the reply asked on entering the game,
    /// or one arriving after closing) it only sets the main screen's welfare badge.
    /// </summary>
    public void UpdateDialInfo()
    {
        if (m_welfarePanel == null)
        {
            UpdateLotteryMessage();
            return;
        }

        // Everything below needs the window open; the closed case only updates the main-screen
        // badge and returns above.
        Transform m_dial = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        Welfare_Data.GetSiginInPanel_Read getSiginInPanel_Read = ClientSocketData.welfare_Data.getSiginInPanel_Read;
        // isSigin 0 means not yet checked in today: the sign button is shown in place of the done
        // marker.
        if (getSiginInPanel_Read.isSigin == 0)
        {
            m_welfarePanel.transform.FindChild("bg/Welfare2/button/sigin").gameObject.SetActive(true);
            m_welfarePanel.transform.FindChild("bg/Welfare2/button/donsigin").gameObject.SetActive(false);
        }
        else
        {
            m_welfarePanel.transform.FindChild("bg/Welfare2/button/sigin").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare2/button/donsigin").gameObject.SetActive(true);

        }
        m_welfarePanel.transform.FindChild("bg/Welfare2/Label/DayNum").GetComponent<UILabel>().text = getSiginInPanel_Read.siginDay.ToString();


        // UpdateTurnTime may instead start the unlock effect after a fresh check-in and draw the
        // count 1.5 s later.
        UpdateTurnTime();
        UpdateDialRewInfo();
        StartCoroutine(this.UpdateWelfareTab());
    }

    /// <summary>
    /// Refreshes the three tab badges after a 1 s delay, giving the other replies time to arrive,
    /// and stops if the window closed meanwhile. The check-in tab is badged when not checked in or
    /// spins remain, and the first-pay tab when its result is 1.
    /// </summary>
    IEnumerator UpdateWelfareTab()
    {
        yield return new WaitForSeconds(1);
        if (this.m_welfarePanel == null)
        {
            yield break;
        }

        if ((ClientSocketData.welfare_Data.getSiginInPanel_Read.isSigin == 0) || (ClientSocketData.welfare_Data.getSiginInPanel_Read.lotteryTime > 0))
        {
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/message").gameObject.SetActive(true);
        }
        else
        {
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare2/message").gameObject.SetActive(false);
        }

        if (ClientSocketData.welfare_Data.firstPay_Read.result == 1)
        {
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/message").gameObject.SetActive(true);
        }
        else
        {
            m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare0/message").gameObject.SetActive(false);
        }

        // The seven-day badge is only switched on here, when any of the first seven entries has
        // status 1; the loop needs at least seven entries in the list.
        if (ClientSocketData.welfare_Data.welfare_Read.welfareList != null)
        {
            for (int i = 0; i < 7; i++)
            {
                if (ClientSocketData.welfare_Data.welfare_Read.welfareList[i].status == 1)
                {
                    m_welfarePanel.transform.FindChild("bg/Button/ChooseButton/welfare1/message").gameObject.SetActive(true);
                    break;
                }
            }
        }

    }

    /// <summary>
    /// With the window closed, not yet having checked in lights the main-screen badge and effect; a
    /// checked-in state leaves them as they are.
    /// </summary>
    void UpdateLotteryMessage()
    {
        if (ClientSocketData.welfare_Data.getSiginInPanel_Read.isSigin == 0)
        {
            this.UpdateLotteryIcon(true);
        }
    }

    /// <summary>
    /// Drives both the main view's first-pay effect and the welfare button badge from one flag.
    /// </summary>
    void UpdateLotteryIcon(bool isActive)
    {
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().showFirstPayEff(isActive);
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().m_mainPane.transform.FindChild("Right-Btns/welfareBtn/newMessage").gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Locks or unlocks the spin button by its collider; it needs the window to be open.
    /// </summary>
    void SetLotteryButtonActive(bool isActive)
    {
        m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen1").GetComponent<BoxCollider>().enabled = isActive;
    }

    /// <summary>
    /// Draws each slot at the level the server reports. siginTypeList is read by position i for
    /// grid i + 1, so it must list the grids in order (none before the first reply). A slot with no
    /// matching template is skipped, which shifts every later template onto the wrong item.
    /// </summary>
    void UpdateDialRewInfo()
    {

        Transform m_dial = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        Welfare_Data.GetSiginInPanel_Read getSiginInPanel_Read = ClientSocketData.welfare_Data.getSiginInPanel_Read;

        List<BaseMarkTemplate> markList = new List<BaseMarkTemplate>();

        for (int i = 0; i < getSiginInPanel_Read.siginTypeList.Count; i++)
        {
            foreach (BaseMarkTemplate markTempalte in MainScripts.GetDataBase.mark.Values)
            {
                if (markTempalte.m_grid == i + 1 && markTempalte.m_level == getSiginInPanel_Read.siginTypeList[i].level)
                {
                    markList.Add(markTempalte);
                }
            }
        }

        for (int i = 0; i < markList.Count; i++)
        {
            Transform item = m_dial.transform.FindChild("item" + (i + 1));
            UpdateTurnTableItem(item, markList[i]);
        }
    }

    /// <summary>
    /// Right after a check-in (isSign) it clears the flag and lets ShowOpenTrunLock play first;
    /// that coroutine calls back here with the flag cleared, so the count is drawn exactly once.
    /// Otherwise it shows spin button zhizhen1 with "X" plus the count when spins remain, or
    /// zhizhen2 when none are left.
    /// </summary>
    void UpdateTurnTime()
    {
        if (isSign)
        {
            isSign = false;
            StartCoroutine(ShowOpenTrunLock());
            return;
        }
        Transform m_dial = m_welfarePanel.transform.FindChild("bg/Welfare2/dial");
        Welfare_Data.GetSiginInPanel_Read getSiginInPanel_Read = ClientSocketData.welfare_Data.getSiginInPanel_Read;
        m_welfarePanel.transform.FindChild("bg/Welfare2/Label/CountNum").GetComponent<UILabel>().text = getSiginInPanel_Read.lotteryTime.ToString();

        if (getSiginInPanel_Read.lotteryTime > 0)
        {
            //指针控制
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen1").gameObject.SetActive(true);
            // For example, lotteryTime 3 shows "X3".
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen1/count").GetComponent<UILabel>().text = "X" + getSiginInPanel_Read.lotteryTime;
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen2").gameObject.SetActive(false);
        }
        else
        {
            //指针控制
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen1").gameObject.SetActive(false);
            m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/zhizhen2").gameObject.SetActive(true);
        }
        StartCoroutine(this.UpdateWelfareTab());

    }



    /// <summary>
    /// Plays the auto-destroying unlock effect over the pointer, waits 1.5 s, then draws the spin
    /// count through UpdateTurnTime.
    /// </summary>
    IEnumerator ShowOpenTrunLock()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1094", Resource_Type.Resource_Effect));
        Transform effectTran = this.m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/effect1094");

        GameObject effect = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1094", effectTran, Resource_Type.Resource_Effect, true);
        effect.GetComponent<EffectHandle>().Auto_Destroy = true;
        yield return new WaitForSeconds(1.5f);
        UpdateTurnTime();
    }
    #endregion

    #region 转盘按钮控制

    /// <summary>
    /// Sends the daily check-in request; the result is read by SiginHandle.
    /// </summary>
    void SendSiginIn()
    {
        ClientSocketData.welfare_Data.siginIn_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
    }

    /// <summary>
    /// On a successful check-in (reslut 0) it arms the unlock effect and requests the refreshed
    /// check-in state, whose redraw plays that effect.
    /// </summary>
    public void SiginHandle()
    {
        if (ClientSocketData.welfare_Data.siginIn_Read.reslut != 0) return;
        isSign = true;
        SendSiginInPanel();

    }

    /// <summary>
    /// Locks the spin button and hides the arrow left from a previous double spin before the result
    /// arrives.
    /// </summary>
    void SendLottery()
    {
        ClientSocketData.welfare_Data.lottery_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        SetLotteryButtonActive(false);
        m_welfarePanel.transform.FindChild("bg/Welfare2/zhizhen/jiantou").gameObject.SetActive(false);
    }
    /// <summary>
    /// 抽奖结果处理
    /// </summary>
    public void LotteryHandle()
    {
        long result = ClientSocketData.welfare_Data.lottery_Read.reslut;

        if (result == 0)
        {
            // A fresh list is made for each spin, so the chain in GetRewHandle only sees this
            // spin's grids.
            lotteryRewList = new List<int>();
            for (int i = 0; i < ClientSocketData.welfare_Data.lottery_Read.lotteryList.Count; i++)
            {
                lotteryRewList.Add(ClientSocketData.welfare_Data.lottery_Read.lotteryList[i]);
            }

            if (ClientSocketData.welfare_Data.lottery_Read.Lotterlen == 1)
            {

                //显示单倍转盘位置
                TurnAround(ClientSocketData.welfare_Data.lottery_Read.lotteryList[0]);
            }
            else if (ClientSocketData.welfare_Data.lottery_Read.Lotterlen >= 2)
            {
                //双倍转盘终点在第2格
                TurnAround(2);
            }
            // The decrement keeps the displayed count in step without another check-in panel
            // request.
            ClientSocketData.welfare_Data.getSiginInPanel_Read.lotteryTime--;
            UpdateTurnTime();
        }
        else if (m_welfarePanel != null)
        {
            //抽奖失败, 解锁按钮
            SetLotteryButtonActive(true);
        }
    }
    #endregion


    #region VIP登录奖励
    /// <summary>
    /// VIP登录是否可以领取奖励
    /// </summary>
    public void VipLoginRewHandle()
    {
        if (MainScripts.GetAnchor.GetComponent<VipHandle>().m_VipPanel == null)
        {
            MainScripts.GetAnchor.GetComponent<VipHandle>().LoginRewPanel();
        }
        else
        {
            vipLoginFlag = 1;
        }
    }

    /// <summary>
    /// Refuses the claim with a prompt when the pack is full and the player holds none of item
    /// 210008; otherwise it sends the request and closes the reward panel.
    /// </summary>
    void SendGetLoginRew()
    {
        if (MainScripts.GetAnchor.GetComponent<EquipHandle>().CheckIfPackFull() && MainScripts.GetAnchor.GetComponent<EquipHandle>().ItemNumByBaseId(210008) <= 0)
        {
            string NewStr = "背包已满，无法领取登录奖励，请清理背包重新登录领取奖励。";
            MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt(NewStr, NewStr, TipClickOk_Type.type_none, false);
            return;
        }

        ClientSocketData.welfare_Data.getLoginRew_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
        MainScripts.GetAnchor.GetComponent<VipHandle>().CloseVipLoginRew();
    }

    /// <summary>
    /// Closes the reward panel whatever the result; on success it floats two fixed reward texts
    /// that do not depend on reply contents.
    /// </summary>
    public void GetVipLoginRewHandle()
    {
        MainScripts.GetAnchor.GetComponent<VipHandle>().CloseVipLoginRew();
        if (ClientSocketData.welfare_Data.getLoginRew_Read.reslut == 0)
        {
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("资金*500万");
            MainScripts.GetAnchor.GetComponent<NewsHandle>().PlayWindWorlds("钻石*30");
        }
    }
    #endregion

}
