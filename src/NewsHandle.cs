/*
 * Shows one reusable prompt window and short-lived floating texts. Both prompt methods go through
 * OpenTipWindow, which loads the window if needed, stores which message to send for OK and Cancel,
 * and wires both buttons to the local click handlers. Closing destroys the window and then sends
 * the stored message name to the Anchor object. Floating texts are created fresh on each call and
 * destroy themselves after about 1.5 seconds.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 提示框和飘字
/// </summary>
public class NewsHandle : MonoBehaviour
{
    private GameObject m_tipWindow;
    private string okFunction = string.Empty;     //确定时发给 Anchor 的消息
    private string cancelFunction = string.Empty; //取消时发给 Anchor 的消息

    /// <summary>
    /// 提示框, 只有确定按钮(showCancel 时也有取消)
    /// </summary>
    public void ShowPrompt(string title, string text, TipClickOk_Type type = TipClickOk_Type.type_none, bool showCancel = false)
    {
        // Empty message names mean both buttons only close the window.
        OpenTipWindow(title, text, string.Empty, string.Empty);
        m_tipWindow.transform.FindChild("cancelBtn").gameObject.SetActive(showCancel);
    }

    /// <summary>
    /// 选择框: 确定时把 function 发给 Anchor, 取消时发 cancel(有的话)
    /// </summary>
    public void ShowChooseTipWindow(string text, string function, TipClickOk_Type type = TipClickOk_Type.type_none, string title = "", string cancel = "")
    {
        OpenTipWindow(title, text, function, cancel);
        m_tipWindow.transform.FindChild("cancelBtn").gameObject.SetActive(true);
    }

    void OpenTipWindow(string title, string text, string ok, string cancel)
    {
        if (m_tipWindow == null)
        {
            LoadingResourceType.GetResourceLoad(out m_tipWindow, "Windows/News/TipWindow", MainScripts.GetAnchor.transform, true);
        }
        // Calling again while the window is open reuses it and overwrites these names, so only the
        // latest callbacks fire.
        okFunction = ok;
        cancelFunction = cancel;
        m_tipWindow.transform.FindChild("title").GetComponent<UILabel>().text = title;
        m_tipWindow.transform.FindChild("text").GetComponent<UILabel>().text = text;
        m_tipWindow.transform.FindChild("okBtn").GetComponent<UIGameButtonMessage>().functionName = "TipOkClick";
        m_tipWindow.transform.FindChild("cancelBtn").GetComponent<UIGameButtonMessage>().functionName = "TipCancelClick";
    }

    private void TipOkClick()
    {
        CloseTipWindow(okFunction);
    }

    private void TipCancelClick()
    {
        CloseTipWindow(cancelFunction);
    }

    void CloseTipWindow(string function)
    {
        LoadingResourceType.DestoryObject(m_tipWindow);
        m_tipWindow = null;
        // The field is nulled before the message is sent, so a handler that opens a new prompt
        // gets a newly loaded window rather than the one being destroyed.
        if (!string.IsNullOrEmpty(function))
        {
            MainScripts.GetAnchor.SendMessage(function);
        }
    }

    /// <summary>
    /// 飘字: 文字出现, isMove 时向上飘, 然后淡出销毁
    /// </summary>
    public IEnumerator CreateWindWorlds(string text, bool isMove)
    {
        GameObject wind;
        if (MainScripts.isEditor)
        {
            LoadingResourceType.GetResourceLoad(out wind, "Windows/News/WindWorlds", MainScripts.GetAnchor.transform, true);
        }
        else
        {
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "WindWorlds", Resource_Type.Resource_Windows));
            wind = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("WindWorlds", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        }
        wind.transform.FindChild("text").GetComponent<UILabel>().text = text;
        if (isMove)
        {
            // TweenPosition moves the text to local position (0, 100, 0) over one second, matching
            // the one-second wait before the half-second fade.
            TweenPosition.Begin(wind, 1f, new Vector3(0, 100, 0));
        }
        yield return new WaitForSeconds(1f);
        TweenAlpha.Begin(wind, 0.5f, 0);
        yield return new WaitForSeconds(0.5f);
        LoadingResourceType.DestoryObject(wind);
    }

    public void PlayWindWorlds(string text)
    {
        StartCoroutine(CreateWindWorlds(text, true));
    }

    /// <summary>
    /// 按提示表(cue)的 id 飘字
    /// </summary>
    public void popTipsById(int id)
    {
        // id is used directly as the key into cues.
        PlayWindWorlds(MainScripts.GetDataBase.cues[id].m_text);
    }
}
