/*
 * Builds and refreshes the main screen. LoadMainPane creates the pane once, from Resources in the
 * editor or from an asset bundle otherwise, and the other methods find its children by path to
 * update labels and toggle buttons and overlays. ShowMainPanel waits for that load before filling
 * the resource bar and unread-mail badge and closing the loading screen. A coroutine counts down
 * the energy timer, and CleanMainUI stops it before destroying the pane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主界面: 资源栏、按钮、遮罩
/// </summary>
public class MainViewHandle : MonoBehaviour
{
    public GameObject m_mainPane;   //主界面
    private int powerLeftTime;      //体力恢复剩余时间(秒)

    /// <summary>
    /// 进服务器时加载主界面
    /// </summary>
    public void showMainViewHandle()
    {
        StartCoroutine(LoadMainPane());
    }

    IEnumerator LoadMainPane()
    {
        // Loading happens only while m_mainPane is null, so repeated calls reuse the existing
        // pane. In the editor branch the load is synchronous and the coroutine ends without
        // yielding.
        if (m_mainPane == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_mainPane, "Windows/MainView/MainPane", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "MainPane", Resource_Type.Resource_Windows));
                m_mainPane = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("MainPane", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }
    }

    /// <summary>
    /// 进入游戏成功: 显示主界面和公司数据, 关闭加载界面
    /// </summary>
    public void ShowMainPanel()
    {
        StartCoroutine(ShowMainPanel_IE());
    }

    IEnumerator ShowMainPanel_IE()
    {
        // Yielding on the load first guarantees the pane exists, so the refreshes below do not
        // return early.
        yield return StartCoroutine(LoadMainPane());
        UpdateResourceInfo();
        refreshNewsBtnNoSeeMailNum();
        MainScripts.GetAnchor.GetComponent<LoadingHandle>().CloseLoading();
    }

    /// <summary>
    /// 刷新资源栏: 公司名、等级和各项资源
    /// </summary>
    public void UpdateResourceInfo()
    {
        if (m_mainPane == null)
        {
            return;
        }
        PlayDataManage.CompanyInfo info = MainScripts.playDataManage.company.companyInfo;
        m_mainPane.transform.FindChild("Top-Bar/name").GetComponent<UILabel>().text = info.m_CompanyName;
        m_mainPane.transform.FindChild("Top-Bar/lv").GetComponent<UILabel>().text = info.m_CompanyLevel.ToString();
        // Each key's enum name forms the child path; CompanyFund, for example, reads
        // Top-Bar/CompanyFund/num. Every resource key therefore needs a matching child under
        // Top-Bar.
        foreach (KeyValuePair<CompanyResource, long> res in info.companyResource)
        {
            m_mainPane.transform.FindChild("Top-Bar/" + res.Key + "/num").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(res.Value);
        }
    }

    /// <summary>
    /// 消息按钮上的未读邮件数
    /// </summary>
    public void refreshNewsBtnNoSeeMailNum()
    {
        if (m_mainPane == null)
        {
            return;
        }
        int noSeeNum = ClientSocketData.mail_Data.mailList_Read.noSeeNum;
        // The badge is hidden at zero, but its label is still written.
        m_mainPane.transform.FindChild("Right-Btns/newsBtn/NoSee").gameObject.SetActive(noSeeNum > 0);
        m_mainPane.transform.FindChild("Right-Btns/newsBtn/NoSee/txt").GetComponent<UILabel>().text = noSeeNum.ToString();
    }

    /// <summary>
    /// ShowMask, closeMask, setMainButtomBarVisible and showFirstPayEff do not check for a null
    /// pane, so the main pane must be loaded before they are called.
    /// </summary>
    public void ShowMask()
    {
        m_mainPane.transform.FindChild("maskBg").gameObject.SetActive(true);
    }

    public void closeMask()
    {
        m_mainPane.transform.FindChild("maskBg").gameObject.SetActive(false);
    }

    public void setMainButtomBarVisible(bool isVisible)
    {
        m_mainPane.transform.FindChild("Buttom-Btns").gameObject.SetActive(isVisible);
    }

    /// <summary>
    /// 资金入账, 资源栏的数字分十次涨上去
    /// </summary>
    public IEnumerator changeGoldEveryTime(int money)
    {
        // The stored fund is set to the final amount at once, and only the label climbs. With from
        // 100 and money 25, integer division shows 102, 105, 107, 110, 112, 115, 117, 120, 122 and
        // finally 125, one step every 0.05 seconds.
        long from = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
        MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund] = from + money;
        UILabel fund = m_mainPane.transform.FindChild("Top-Bar/" + CompanyResource.CompanyFund + "/num").GetComponent<UILabel>();
        for (int i = 1; i <= 10; i++)
        {
            fund.text = CommonFunction.ResourceToStr(from + money * i / 10);
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// 体力恢复倒计时
    /// </summary>
    public void updatePowerLeftTime(int leftTime)
    {
        powerLeftTime = leftTime;
        // Stopping and starting by name matters because StopCoroutine with a string stops only
        // coroutines started with that same string. This keeps a single countdown running.
        StopCoroutine("PowerTimeCount");
        StartCoroutine("PowerTimeCount");
    }

    IEnumerator PowerTimeCount()
    {
        while (powerLeftTime > 0)
        {
            // Minutes and seconds are zero-padded, so 125 seconds shows 02:05. The label is
            // cleared once the count reaches zero, or immediately if leftTime is 0 or less.
            SetPowerTime(string.Format("{0:D2}:{1:D2}", powerLeftTime / 60, powerLeftTime % 60));
            yield return new WaitForSeconds(1);
            powerLeftTime--;
        }
        SetPowerTime(string.Empty);
    }

    void SetPowerTime(string text)
    {
        if (m_mainPane != null)
        {
            m_mainPane.transform.FindChild("Top-Bar/" + CompanyResource.CompanyEnergy + "/time").GetComponent<UILabel>().text = text;
        }
    }

    /// <summary>
    /// 福利按钮上的首充特效
    /// </summary>
    public void showFirstPayEff(bool isShow)
    {
        m_mainPane.transform.FindChild("Right-Btns/welfareBtn/firstPayEff").gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 返回登录时清掉主界面
    /// </summary>
    public void CleanMainUI()
    {
        // Stopping the countdown first keeps it from writing to the pane being destroyed.
        StopCoroutine("PowerTimeCount");
        LoadingResourceType.DestoryObject(m_mainPane);
        m_mainPane = null;
    }
}
