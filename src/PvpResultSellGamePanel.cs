/*
 * Builds and plays the end screen of a PVP sales contest for one city, comparing the player's
 * total sales with the opponent's. OpenPvpResultSellGameHandle loads the panel once (from
 * Resources in the editor, from an asset bundle otherwise) and then calls initViewData.
 * initViewData fills in names, icons, sales, the win or loss art and the reward items, then starts
 * ShowPvpResultAnimation2 to reveal the parts on a timer, while LoadGoodItemEff adds an effect on
 * each reward item alongside it. cityId, mySellNum and pvpSellNum are set during setup and read
 * again by HidePvpResultSellGameHandle, which reports the outcome, destroys the panel and resets
 * the game scene.
 */
using UnityEngine;
using System.Collections;
using System;

//pvp结束后 总销量结算面板
public class PvpResultSellGamePanel : MonoBehaviour
{

    /// <summary>
    /// Null until the panel is loaded and again after it is hidden; OpenPvpResultSellGameHandle
    /// does nothing while it is set.
    /// </summary>
    private GameObject m_PvpResultSellGamePanel = null;


    /// <summary>
    /// City under contest. It is taken from the checkpoint request when that id is positive,
    /// otherwise from the offline city info, and it is passed back when the panel is hidden.
    /// </summary>
    private int cityId;
    /// <summary>
    /// Number of reward item clones created. It names them item0, item1 and so on, and tells the
    /// animation and effect coroutines how many to show.
    /// </summary>
    private int goodNum;
    private BaseCopyCityTemplate currenCity;

    /// <summary>
    /// Holds only the most recently instanced effect, since each loop pass overwrites it.
    /// </summary>
    private GameObject m_goodItemEff;
    //总销量
    private int mySellNum;
    /// <summary>
    /// Opponent's total sales from the PVP push data; a tie with mySellNum counts as a loss for the
    /// player.
    /// </summary>
    private int pvpSellNum;


    /// <summary>
    /// 打开pvp总销量面板
    /// </summary>
    public void OpenPvpResultSellGameHandle()
    {
        // If the panel is already open the call is ignored, so neither setup nor the animation
        // restarts.
        if (m_PvpResultSellGamePanel == null)
        {
            if (MainScripts.isEditor)
            {
                this.PvpResultSellGamePanel_editor();
            }
            else
            {
                StartCoroutine(PvpResultSellGamePanel_Ie());
                
            }
        }
    }
    private void PvpResultSellGamePanel_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_PvpResultSellGamePanel, "Windows/PvpMakeGame/PvpResultSellGamePanel", MainScripts.GetAnchor.transform, true);
        initViewData();
    }
    /// <summary>
    /// Waits for the bundle download before instancing, so initViewData runs only after the
    /// download has finished.
    /// </summary>
    private IEnumerator PvpResultSellGamePanel_Ie()
    {
        yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "PvpResultSellGamePanel", Resource_Type.Resource_Windows));
        m_PvpResultSellGamePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("PvpResultSellGamePanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        initViewData();
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    private void initViewData()
    {
        if (m_PvpResultSellGamePanel == null)
            return;

        // Reset before any clone is made, so a rebuilt panel numbers its items from item0 again.
        goodNum = 0;
        if (ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId > 0)
        {
            cityId = ClientSocketData.CopyCity_Data.copycityrequestChectPoint_Write.checkpointId;
        }
        else
        {
            cityId = ClientSocketData.CopyCity_Data.offOnline_CityInfo_Read.cityId;
        }

        mySellNum = ClientSocketData.createGameData.saleGame_Read.saleNum;
            

        // With no positive city id, or a null city record, the panel stays as the prefab left it
        // and no animation starts.
        if (cityId > 0)
        {
            currenCity = MainScripts.GetDataBase.copycity[cityId];
            if (currenCity != null)
            {
                // Everything the animation reveals is hidden first; ShowPvpResultAnimation2 turns
                // these parts back on in order.
                m_PvpResultSellGamePanel.transform.Find("myResultIcon").gameObject.SetActive(false);
                m_PvpResultSellGamePanel.transform.Find("pvpResultIcon").gameObject.SetActive(false);

                m_PvpResultSellGamePanel.transform.Find("myInfo/info").gameObject.SetActive(false);
                m_PvpResultSellGamePanel.transform.Find("pvpInfo/info").gameObject.SetActive(false);

                m_PvpResultSellGamePanel.transform.Find("ResultReward/info").gameObject.SetActive(false);

                m_PvpResultSellGamePanel.transform.Find("ResultReward/info/succesTxt").gameObject.SetActive(false);

                m_PvpResultSellGamePanel.transform.Find("ResultReward/info/items").gameObject.SetActive(false);

                m_PvpResultSellGamePanel.transform.Find("ResultReward/title").gameObject.SetActive(false);

                m_PvpResultSellGamePanel.transform.Find("myInfo/info/playerName").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
                m_PvpResultSellGamePanel.transform.Find("myInfo/info/icon").GetComponent<UISprite>().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
                pvpSellNum = ClientSocketData.CopyCity_Data.copycitypvppush_Read.allsales;
                m_PvpResultSellGamePanel.transform.Find("pvpInfo/info/playerName").GetComponent<UILabel>().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
                m_PvpResultSellGamePanel.transform.Find("pvpInfo/info/icon").GetComponent<UISprite>().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString();

                m_PvpResultSellGamePanel.transform.Find("ButtomBar/info/cityNameTxt").GetComponent<UILabel>().text = "攻略" + currenCity.m_placename;

                m_PvpResultSellGamePanel.transform.Find("ButtomBar/info/myInfo/playerName").GetComponent<UILabel>().text = MainScripts.playDataManage.company.companyInfo.m_CompanyName;
                m_PvpResultSellGamePanel.transform.Find("ButtomBar/info/myInfo/icon").GetComponent<UISprite>().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
                m_PvpResultSellGamePanel.transform.Find("ButtomBar/info/pvpInfo/playerName").GetComponent<UILabel>().text = ClientSocketData.CopyCity_Data.copycitypvppush_Read.cityPlayerName;
                m_PvpResultSellGamePanel.transform.Find("ButtomBar/info/pvpInfo/icon").GetComponent<UISprite>().spriteName = ClientSocketData.CopyCity_Data.copycitypvppush_Read.icon.ToString();

                m_PvpResultSellGamePanel.transform.Find("ButtomBar/info/myInfo/sellNum").GetComponent<UILabel>().text = mySellNum.ToString();
                m_PvpResultSellGamePanel.transform.Find("ButtomBar/info/pvpInfo/sellNum").GetComponent<UILabel>().text = pvpSellNum.ToString();

                // The comparison is strict, so a tie such as 500 against 500 goes to the else
                // branch and shows the player losing. HidePvpResultSellGameHandle uses the same
                // test.
                if (mySellNum > pvpSellNum)
                {
                    m_PvpResultSellGamePanel.transform.Find("myResultIcon").GetComponent<UISprite>().spriteName = "g-sl";
                    m_PvpResultSellGamePanel.transform.Find("myResultIcon").GetComponent<UISprite>().SetDimensions(143, 115);

                    m_PvpResultSellGamePanel.transform.Find("pvpResultIcon").GetComponent<UISprite>().spriteName = "g-sb";
                    m_PvpResultSellGamePanel.transform.Find("pvpResultIcon").GetComponent<UISprite>().SetDimensions(88, 83);

                    

                    // Money is shown in units of ten thousand with two decimals: 1234567 becomes
                    // 123.46.
                    m_PvpResultSellGamePanel.transform.Find("ResultReward/info/numTxt").GetComponent<UILabel>().text = Math.Round((currenCity.m_money  / 10000f), 2) + "";
                    m_PvpResultSellGamePanel.transform.Find("ResultReward/info/succesTxt").GetComponent<UILabel>().text = currenCity.m_summary;
                    
                }
                else
                {
                    m_PvpResultSellGamePanel.transform.Find("pvpResultIcon").GetComponent<UISprite>().spriteName = "g-sl";
                    m_PvpResultSellGamePanel.transform.Find("pvpResultIcon").GetComponent<UISprite>().SetDimensions(143, 115);

                    m_PvpResultSellGamePanel.transform.Find("myResultIcon").GetComponent<UISprite>().spriteName = "g-sb";
                    m_PvpResultSellGamePanel.transform.Find("myResultIcon").GetComponent<UISprite>().SetDimensions(88, 83);
                  
                    m_PvpResultSellGamePanel.transform.Find("ResultReward/info/numTxt").GetComponent<UILabel>().text = "0";
                    m_PvpResultSellGamePanel.transform.Find("ResultReward/info/succesTxt").GetComponent<UILabel>().text = "挑战失败，老板请再接再厉。";
                }

                //获取物品奖励
                if (ClientSocketData.CopyCity_Data.winOneCity_GoodsReward != null && ClientSocketData.CopyCity_Data.winOneCity_GoodsReward.goodsList != null)
                {
                    string articleStr = currenCity.m_article;

                    // Drops the first two characters and the last one, then splits on '}'. A
                    // hypothetical "{{1001，2}{1002，1}}" gives the pieces "1001，2", "{1002，1" and a
                    // trailing empty piece.
                    string articleStr2 = articleStr.Substring(2, articleStr.Length - 3);

                    string[] articleList = articleStr2.Split('}');

                    string[] article;
                    // Takes only as many slots as both the parsed pieces and the reward length
                    // allow. A slot whose goodsList value is not positive is skipped and gets no
                    // clone.
                    int rewardLen = Math.Min(articleList.Length, ClientSocketData.CopyCity_Data.winOneCity_GoodsReward.len);
                    int goodsId;

                    BaseItemTemplate itemInfo = null;

                    GameObject m_good = m_PvpResultSellGamePanel.transform.Find("ResultReward/info/items/item").gameObject;
                    GameObject m_goodT = null;
                    for (int i = 0; i < rewardLen; i++)
                    {
                        if (ClientSocketData.CopyCity_Data.winOneCity_GoodsReward.goodsList[i] > 0)
                        {
                            // Fields are split on the full-width comma. If the first field has
                            // more than two characters it is the item id; otherwise the second
                            // field is, so "1002，1" gives 1002 and "3，1005" gives 1005.
                            article = articleList[i].Replace("{", string.Empty).Split('，');
                            if (article[0].Length > 2)
                            {
                                goodsId = int.Parse(article[0]);
                            }
                            else
                            {
                                goodsId = int.Parse(article[1]);
                            }

                            itemInfo = MainScripts.GetDataBase.item[goodsId];

                            // Clones of the template row are placed 75 units apart, starting from
                            // the template's x. They are counted by goodNum rather than i, so
                            // skipped slots leave no gaps, and the first clone sits on the
                            // template's own position.
                            if (itemInfo != null)
                            {
                                m_goodT = Instantiate(m_good) as GameObject;
                                m_goodT.transform.parent = m_good.transform.parent;
                                m_goodT.transform.localScale = Vector3.one;
                                m_goodT.transform.FindChild("icon").GetComponent<UISprite>().spriteName = itemInfo.m_icon;
                                m_goodT.transform.localPosition = new Vector3(m_good.transform.localPosition.x + (goodNum * 75), m_good.transform.localPosition.y, 0);
                                // The animation and effect coroutines look items up by these names
                                // and index.
                                m_goodT.name = "item" + goodNum;
                                goodNum++;
                            }

                        }
                    }

                }

                // Started only when a city record was found, after every clone has been made.
                StartCoroutine(ShowPvpResultAnimation2());
            }

        }


    }

    /// <summary>
    /// Reveals the panel in timed steps. With reward items the ok button appears after about 5.6
    /// seconds (0.1+1.6+0.3+0.5+1+0.6+1+0.5); without them it appears after 4.5 seconds.
    /// </summary>
    private IEnumerator ShowPvpResultAnimation2()
    {
        m_PvpResultSellGamePanel.transform.Find("myResultIcon").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        m_PvpResultSellGamePanel.transform.Find("pvpResultIcon").gameObject.SetActive(true);
        //关闭游戏界面的顶部栏
        MainScripts.GetAnchor.GetComponent<PvpMakeGameTopBarHandle>().hideMakeGameTopBarHandle();
        yield return new WaitForSeconds(1.6f);
        m_PvpResultSellGamePanel.transform.Find("myInfo/info").gameObject.SetActive(true);
        m_PvpResultSellGamePanel.transform.Find("pvpInfo/info").gameObject.SetActive(true);

        m_PvpResultSellGamePanel.transform.Find("ResultReward/title").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.3f);

        m_PvpResultSellGamePanel.transform.Find("ResultReward/info").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        m_PvpResultSellGamePanel.transform.Find("ResultReward/info/numTxt").gameObject.SetActive(true);


        yield return new WaitForSeconds(1f);

        m_PvpResultSellGamePanel.transform.Find("ResultReward/info/bgs/wupingTxt").gameObject.SetActive(true);

        // goodNum was set by initViewData, which finishes before this coroutine starts.
        if (goodNum > 0)
        {
            m_PvpResultSellGamePanel.transform.Find("ResultReward/info/items").gameObject.SetActive(true);

            // Not awaited: the effect download runs in parallel while this coroutine waits 0.6
            // seconds and then shows the icons.
            StartCoroutine(LoadGoodItemEff());

            yield return new WaitForSeconds(0.6f);

            for (int i = 0; i < goodNum; i++)
            {
                m_PvpResultSellGamePanel.transform.FindChild("ResultReward/info/items/item" + i + "/icon").gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(1f);
        }
        //没有可获取物品
        else
        {
            m_PvpResultSellGamePanel.transform.Find("ResultReward/info/noGoodTxt").gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }

        m_PvpResultSellGamePanel.transform.Find("ResultReward/info/succesTxt").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        m_PvpResultSellGamePanel.transform.Find("ResultReward/info/okBtn").gameObject.SetActive(true);



    }

    //加载物品获取的炫光
    private IEnumerator LoadGoodItemEff()
    {
        // The panel can be destroyed while the bundle downloads, which is why it is checked before
        // anything is loaded and again after the download.
        if (m_PvpResultSellGamePanel != null)
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle("Effect/Object/", "effect1084_1", Resource_Type.Resource_Effect));
            for (int i = 0; i < goodNum && m_PvpResultSellGamePanel != null; i++)
            {
                // Activates the item clone itself, which the animation's loop never does, since
                // that loop only turns on each clone's icon child.
                m_PvpResultSellGamePanel.transform.FindChild("ResultReward/info/items/item" + i).gameObject.SetActive(true);
                m_goodItemEff = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("effect1084_1", m_PvpResultSellGamePanel.transform.FindChild("ResultReward/info/items/item" + i), Resource_Type.Resource_Effect, true);
                // Each effect is parented to its item and placed at the same fixed local offset.
                m_goodItemEff.transform.localPosition = new Vector3(0, -5, -100);
            }

            
        }
    }




    /// <summary>
    /// 关闭pvp界面
    /// </summary>
    public void HidePvpResultSellGameHandle()
    {
        // Reports the result before the panel and game data are reset, using the cityId and sales
        // totals from initViewData. The win flag is the same strict greater-than test as in setup.
        MainScripts.GetAnchor.GetComponent<InvasionCity>().InvasionCity_PVP_Return(cityId, (mySellNum > pvpSellNum));
        LoadingResourceType.DestoryObject(m_PvpResultSellGamePanel);
        // Cleared so that the next OpenPvpResultSellGameHandle loads and sets up a fresh panel.
        m_PvpResultSellGamePanel = null;
        //界面重置
        MainScripts.GetAnchor.GetComponent<PvpMakeGamePane>().QuitPvpMakeGameScene();

        MainScripts.GetAnchor.GetComponent<StaffActionEvent>().AllStaffStopWork();
        MainScripts.GetAnchor.GetComponent<StaffActionEvent>().ReplyStaffModel();

        ClientSocketData.createGameData.newGameDataManager.resetDataHandle();

        // Refreshes the main view's resource display last, after the result has been reported and
        // the game data reset.
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
    }


}
