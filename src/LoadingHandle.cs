/*
 * Shows and closes the game-entry loading screen, much like the connect overlay. The editor
 * instantiates Windows/Loading/LoadingPanel from Resources, and other builds wait on
 * LoadingAssetBundle for LoadingPanel first. OpenLoading does nothing while a screen is already
 * shown.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 进入游戏时的加载界面
/// </summary>
public class LoadingHandle : MonoBehaviour
{
    private GameObject m_loading;

    public IEnumerator OpenLoading()
    {
        if (m_loading == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_loading, "Windows/Loading/LoadingPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                // DownLoadBundle turns this into the Resources path Windows/LoadingPanel.
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "LoadingPanel", Resource_Type.Resource_Windows));
                m_loading = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("LoadingPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }
    }

    public void CloseLoading()
    {
        LoadingResourceType.DestoryObject(m_loading);
        // Cleared so the next open builds a new screen; closing with nothing shown is a no-op.
        m_loading = null;
    }
}
