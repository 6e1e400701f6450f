/*
 * Opens the friends window as a panel that scales in, then shows one of its two tabs: a friend
 * list or an invite panel, each owned by another handler on the anchor object. In the editor the
 * panel is loaded from Resources and reused while it exists; otherwise its bundle is downloaded
 * and instanced on every open. Both paths turn on the maskBg overlay and store the requested tab
 * in currentIndex. When the tween finishes, its event calls ChooseFriend, which opens that tab.
 * CloseFriendView turns the mask off and destroys the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendViewHandle : MonoBehaviour {

	public GameObject m_friendView;
	public GameObject m_currentView;

	/// <summary>
	/// Tab to open once the opening tween ends. It is kept in a field because the onFinished
	/// callback takes no arguments.
	/// </summary>
	public int currentIndex;
	
	public void OpenFriendView (int index = 0) {
		if(MainScripts.isEditor){
			MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
			if (m_friendView == null) {
				LoadingResourceType.GetResourceLoad(out m_friendView,"Windows/FriendView/FriendPanel",MainScripts.GetAnchor.transform,true);
			}
			// The fixed name lets InviteFriendHandle find this panel with FindChild("FriendPanel")
			// and parent its own panel under it.
			m_friendView.transform.name = "FriendPanel";

			// The new-message badge is only ever switched on, never off, so a reused panel
			// keeps it showing from an earlier open.
			if(ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount >0){
				m_friendView.transform.FindChild ("NewMassage").gameObject.SetActive(true);
			}

			TweenScale scale = m_friendView.GetComponent<TweenScale>();
			if(scale == null)
			{
				scale = m_friendView.AddComponent<TweenScale>();
			}

			currentIndex = index;
			// Grows the panel to full size over 0.3 seconds; the chosen tab is opened only when
			// this finishes.
			TweenScale.Begin(m_friendView,0.3f,Vector3.one);
			EventDelegate.Add(scale.onFinished,LoadWindowsOnfinished);
		}
		else{
			StartCoroutine ( LoadFriendView(index) );
		}
	}

	/// <summary>
	/// Bundle path of OpenFriendView. The panel can be instanced only after the download coroutine
	/// completes, and then the same badge, tween and tab steps follow.
	/// </summary>
	IEnumerator LoadFriendView(int index){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
		                            DownLoadBundle(string.Empty,"FriendPanel",Resource_Type.Resource_Windows));
		m_friendView = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FriendPanel",MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,isZero:true);
		m_friendView.transform.name = "FriendPanel";
		if(ClientSocketData.friend_Data.addFriend_Read.friendInvitationCount >0){
			m_friendView.transform.FindChild ("NewMassage").gameObject.SetActive(true);
		}
		
		TweenScale scale = m_friendView.GetComponent<TweenScale>();
		if(scale == null)
		{
			scale = m_friendView.AddComponent<TweenScale>();
		}
		currentIndex = index;
		TweenScale.Begin(m_friendView,0.3f,Vector3.one);
		EventDelegate.Add(scale.onFinished,LoadWindowsOnfinished);
	}
	
	void LoadWindowsOnfinished()
	{
		ChooseFriend(currentIndex);
	}
	
	
	void ChooseFriend(int index)
	{
		// The previous tab is hidden by scaling it to zero rather than destroyed, so switching
		// back to it in case 0 or 1 only rescales it.
		if (m_currentView != null) {
			m_currentView.transform.localScale = Vector3.zero;
		}
		
		Debug.Log ("ChooseIntelligence = "+index);
		Transform ChooseButton = m_friendView.transform.FindChild("ChooseButton");

		// The active tab's label gets the light colour and the other label the dark one. An index
		// other than 0 or 1 leaves both labels dark, opens no tab and leaves m_currentView
		// unchanged.
		ChooseButton.FindChild("FriendInfo/name").gameObject.GetComponent<UILabel>().color = index == 0?new Color(234f/255f,246f/255f,253f/255f):new Color(0f/255f,67f/255f,116f/255f);
		ChooseButton.FindChild("InviteFriend/name").gameObject.GetComponent<UILabel>().color =  index == 1?new Color(234f/255f,246f/255f,253f/255f):new Color(0f/255f,67f/255f,116f/255f);
		
		switch (index) {
		//添加或者移除好友界面。
		case 0:
			ChooseButton.FindChild("FriendInfo/FriendInfo").gameObject.GetComponent<UIToggle>().isChecked = true;
			if(MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().m_friendInfoPanel == null){
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().OpenFriendInfoHandle();
			}else{
				MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().m_friendInfoPanel.transform.localScale = Vector3.one;
			}
			m_currentView = MainScripts.GetAnchor.GetComponent<FriendInfoHandle>().m_friendInfoPanel;

			break;
		//邀请码界面。
		case 1:
			ChooseButton.FindChild("InviteFriend/InviteFriend").gameObject.GetComponent<UIToggle>().isChecked = true;
			if(MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().m_inviteFriendPanel == null){
				MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().OpenInviteFriendHandle();
			}else{
				MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().m_inviteFriendPanel.transform.localScale = Vector3.one;
			}
			m_currentView = MainScripts.GetAnchor.GetComponent<InviteFriendHandle>().m_inviteFriendPanel;
			break;
		}		
	}

	/// <summary>
	/// Turns off the mask set on open, plays the close sound and destroys the panel.
	/// </summary>
	void CloseFriendView()
	{
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
		//声音管理
		MainScripts.musicManage.PlaySingleMusic("music1003");
		LoadingResourceType.DestoryObject(m_friendView);
	}
	
}
