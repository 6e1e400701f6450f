/*
 * Instantiates the friend-info page under the anchor's FriendPanel child at its local origin. Each
 * call makes a new copy and overwrites m_friendInfoPanel.
 */
using UnityEngine;

/// <summary>
/// 好友窗口的好友信息页
/// </summary>
public class FriendInfoHandle : MonoBehaviour
{
	public GameObject m_friendInfoPanel;	//  好友信息页

	//  在好友窗口（FriendPanel）里打开好友信息页
	public void OpenFriendInfoHandle ()
	{
		LoadingResourceType.GetResourceLoad (out m_friendInfoPanel, "Windows/FriendView/FriendInfoPanel", MainScripts.GetAnchor.transform.FindChild ("FriendPanel"), true);
	}
}
