/*
 * Shows a help window whose title and body come from the functionExplain table entry chosen by an
 * index. The index is saved in curIdx. The window is loaded from Resources in the editor and from
 * a downloaded bundle otherwise, and initViewData then fills its labels. Closing destroys the
 * window and clears the field, so the next open loads it again.
 */
using UnityEngine;
using System.Collections;

public class FuncitonExplainHandle : MonoBehaviour
{
    GameObject m_FuncitonExplainWindow;

    int curIdx;
    public void FuncitonExplain_Open_Event(int index)
    {
        // Loading and filling happen only when no window exists. If one is already open, only
        // curIdx changes and the text shown stays as it was.
        curIdx = index;
        if (m_FuncitonExplainWindow == null)
        {
            if (MainScripts.isEditor)
                OpenFuncitonExplain_editor();
            else
                StartCoroutine(OpenFuncitonExplain_Ie());
        }
    }

    void OpenFuncitonExplain_editor()
    {
        LoadingResourceType.GetResourceLoad(out m_FuncitonExplainWindow, "Windows/FunctionExplain/FunctionExplainPanel", MainScripts.GetAnchor.transform, true);
        initViewData();
    }

    IEnumerator OpenFuncitonExplain_Ie()
    {
        if (m_FuncitonExplainWindow == null)
        {
            // The window can be instanced only after the bundle download finishes.
            yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "FunctionExplainPanel", Resource_Type.Resource_Windows));
            m_FuncitonExplainWindow = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FunctionExplainPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
        }
        initViewData();
    }

    void initViewData()
    {
        if (m_FuncitonExplainWindow != null && m_FuncitonExplainWindow.transform != null)
        {
            UILabel m_contw = null, m_titlew=null;
            Transform m_conTrans = m_FuncitonExplainWindow.transform.FindChild("contents/FunctionExplainContentPanel");

            m_titlew = m_FuncitonExplainWindow.transform.FindChild("contents/TitleTxt").GetComponent<UILabel>();
            m_contw = m_FuncitonExplainWindow.transform.FindChild("contents/FunctionExplainLabel").GetComponent<UILabel>();
            if(m_titlew != null && m_contw != null) {
                BaseFunctionExplainTemplate tmp = MainScripts.GetDataBase.functionExplain[curIdx];
                if(tmp!=null) {
                    m_titlew.text = tmp.m_titleDes;
                    // The content text goes through GetTextWithNewLine before it is shown; the
                    // title is used as stored.
                    m_contw.text = ToolSet.GetTextWithNewLine(tmp.m_contDes);
                }
             }
            // Entry 24 alone also reveals the preinstallShow child.
            if (curIdx == 24) {
                m_FuncitonExplainWindow.transform.FindChild("contents/preinstallShow").gameObject.SetActive(true);
            }
       }
}

    public void FunctionExplain_Close_Event()
    {
        LoadingResourceType.DestoryObject(m_FuncitonExplainWindow);
        m_FuncitonExplainWindow = null;
    }
}
