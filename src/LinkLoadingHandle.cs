/*
 * Shows and hides the connecting overlay from a coroutine. In the editor it instantiates the
 * prefab from Resources at once. Otherwise it waits for LoadingAssetBundle to load the prefab,
 * then instantiates it under the anchor. Showing again while the overlay exists does nothing.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 连接服务器时的等待界面
/// </summary>
public class LinkLoadingHandle : MonoBehaviour
{
    private GameObject m_linkLoading;

    public IEnumerator ShowLinkLoading()
    {
        if (m_linkLoading == null)
        {
            if (MainScripts.isEditor)
            {
                LoadingResourceType.GetResourceLoad(out m_linkLoading, "Windows/Loading/LinkLoadingPanel", MainScripts.GetAnchor.transform, true);
            }
            else
            {
                // DownLoadBundle turns this into the Resources path Windows/LinkLoadingPanel and
                // waits a frame before the instance is made.
                yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty, "LinkLoadingPanel", Resource_Type.Resource_Windows));
                m_linkLoading = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("LinkLoadingPanel", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);
            }
        }
    }

    public void HideLinkLoading()
    {
        LoadingResourceType.DestoryObject(m_linkLoading);
        // Cleared so the next show builds a new overlay; DestoryObject ignores null, so hiding
        // twice does nothing more.
        m_linkLoading = null;
    }
}
