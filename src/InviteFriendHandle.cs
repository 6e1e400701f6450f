/*
 * Runs the invite tab inside the friends window. It shows the player's invite code, ten reward
 * rows for invited friends, a one-time panel for entering someone else's code, and a help panel.
 * Opening loads the panel and a row template, and UpdateInviteFriendView then builds the rows from
 * ClientSocketData.friend_Data. A click on a reward chest sends a request and stores the clicked
 * object in itemBg and m_clickObj. GetRewardCallback and InputInviteCodeCallback later read the
 * server's reply and update the chest, the resources and a local flag kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class InviteFriendHandle : MonoBehaviour {
	/// <summary>
	/// Public because FriendViewHandle checks it to decide between opening this tab and rescaling
	/// the panel that already exists.
	/// </summary>
	public GameObject m_inviteFriendPanel;

	GameObject m_getRewardsPanel;
	GameObject m_friendPanelInfoPanel;
	GameObject m_friendHelpPanel;

	/// <summary>
	/// Row template that UpdateInviteFriendView clones ten times; it must be set before that call.
	/// </summary>
	GameObject item;

	/// <summary>
	/// Chest background clicked last in GetRewards. GetRewardCallback animates it when the reply
	/// arrives.
	/// </summary>
	GameObject itemBg;
	GameObject m_clickObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenInviteFriendHandle()
	{
		// The mask is turned on even when the panel already exists; in that case nothing else
		// happens here.
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(true);
		if (m_inviteFriendPanel == null) {
			if(MainScripts.isEditor){
				// Parented under the FriendPanel object named by FriendViewHandle, so that panel
				// must already exist.
				LoadingResourceType.GetResourceLoad(out m_inviteFriendPanel,"Windows/FriendView/InviteFriendPanel"
				                                    ,MainScripts.GetAnchor.transform.FindChild("FriendPanel"),true);
				item = Resources.Load("Windows/FriendView/RewardsItem") as GameObject;
				UpdateInviteFriendView();
			}else{
				StartCoroutine(LoadFriendPanel(1));
			}
		}
	}


	IEnumerator LoadEffect(int temp){
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
		                            DownLoadBundle("Effect/Object/","effect1040_02",Resource_Type.Resource_Effect));
	}

	/// <summary>
	/// Downloads all four bundles one after another before instancing anything. FriendHelpPanel and
	/// GetRewardsPanel are fetched here so that FriendPanelInfo and UpdateInviteFriendView can
	/// instance them later without waiting.
	/// </summary>
	IEnumerator LoadFriendPanel(int temp){
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"FriendHelpPanel",Resource_Type.Resource_Windows));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"GetRewardsPanel",Resource_Type.Resource_Windows));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"InviteFriendPanel",Resource_Type.Resource_Windows));
		yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"RewardsItem",Resource_Type.Resource_Windows));
		m_inviteFriendPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("InviteFriendPanel",MainScripts.GetAnchor.transform.FindChild("FriendPanel"),Resource_Type.Resource_Windows,isZero:true);
		// The row template is instanced with no parent and kept only as a source for Instantiate.
		item = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("RewardsItem",null,Resource_Type.Resource_Windows,isZero:true);
		UpdateInviteFriendView();
	}

	public void UpdateInviteFriendView()
	{
		//首先判断是否领取过奖励。
		if (!haveGetRewards()) {
			Debug.Log ("haveNoGetRewards");
			if(m_getRewardsPanel == null){
				if(MainScripts.isEditor){
					LoadingResourceType.GetResourceLoad(out m_getRewardsPanel,"Windows/FriendView/GetRewardsPanel"
					                                    ,MainScripts.GetAnchor.transform,isZero:true);
					// Entry 6 of the invitation table supplies the diamond and money amounts on
					// this panel. Both are formatted by RegularizationValue and drawn as number
					// images.
					TweenScale scale = m_getRewardsPanel.GetComponent<TweenScale>();

					
					//钻石
					ToolSet.setTextNumToPicture(m_getRewardsPanel.transform.FindChild("Rewards1/num/Num").gameObject
					                            ,ToolSet.RegularizationValue(MainScripts.GetDataBase.invitation[6].m_diamond),25);
					//金币
					ToolSet.setTextNumToPicture(m_getRewardsPanel.transform.FindChild("Rewards2/num/Num").gameObject
					                            ,ToolSet.RegularizationValue(MainScripts.GetDataBase.invitation[6].m_money),25);
					
					if(scale == null)
					{
						m_getRewardsPanel.AddComponent<TweenScale>();
					}
					TweenScale.Begin(m_getRewardsPanel,0.3f,Vector3.one);
				}else{
					m_getRewardsPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("GetRewardsPanel"
					                                                                                            ,MainScripts.GetAnchor.transform
					                                                                                            ,Resource_Type.Resource_Windows
					                                                                                            ,isZero:true);
				
					// Set to zero so the tween below grows the panel from nothing to full size
					// over 0.3 seconds, as in the editor branch.
					m_getRewardsPanel.transform.localScale = Vector3.zero;
					//钻石
					ToolSet.setTextNumToPicture(m_getRewardsPanel.transform.FindChild("Rewards1/num/Num").gameObject
					                            ,ToolSet.RegularizationValue(MainScripts.GetDataBase.invitation[6].m_diamond),25);
					//金币
					ToolSet.setTextNumToPicture(m_getRewardsPanel.transform.FindChild("Rewards2/num/Num").gameObject
					                            ,ToolSet.RegularizationValue(MainScripts.GetDataBase.invitation[6].m_money),25);
					
					TweenScale scale = m_getRewardsPanel.GetComponent<TweenScale>();
					if(scale == null)
					{
						m_getRewardsPanel.AddComponent<TweenScale>();
					}
					TweenScale.Begin(m_getRewardsPanel,0.3f,Vector3.one);
				}
			}
		}
		
		m_inviteFriendPanel.transform.FindChild("inviteCode").gameObject.GetComponent<UILabel>().text = ClientSocketData.friend_Data.inviteCode_Read.inviteCode.ToString();
		
		// Always builds ten rows, however long the invite list is. Row i sits at y = -95*i - 220,
		// so row 0 is at -220 and row 3 at -505. Each row is named by its index so click handlers
		// can recover it with Convert.ToInt32.
		for (int i = 0; i < 10; i++) {
			GameObject temp = GameObject.Instantiate(item) as GameObject;
			temp.transform.parent = m_inviteFriendPanel.transform.FindChild("ItemListPanel");
			temp.transform.localPosition = new Vector3(13.5f-0,i*-95-220,0);
			temp.transform.localScale = Vector3.one;
			temp.transform.name = i.ToString();
			
			// Rows beyond the invite list become placeholders with an empty bar, a question-mark
			// name and every chest collider turned off.
			if(i < ClientSocketData.friend_Data.inviteCode_Read.inviteList.Count){
				Friend_Data.InviteInfo info = ClientSocketData.friend_Data.inviteCode_Read.inviteList[i];

				temp.transform.FindChild("FriendName").gameObject.GetComponent<UILabel>().text = info.name;
				temp.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = info.icon.ToString();
				// Status 1 gives an empty bar and each step after it adds a quarter: status 3
				// fills it to 0.5 and status 5 fills it completely.
				temp.transform.FindChild("activeprogress/plan").gameObject.GetComponent<UISprite>().fillAmount = (info.status -1) * 0.25f;

				// Each row has five chests, Rewards1 to Rewards5, so info.statuList must hold at
				// least five entries.
				for (int j = 0; j< 5; j++) {
					Transform rewards = temp.transform.FindChild("Rewards" + (j+1));
					Debug.Log("info.statuList[j].statu =" + info.statuList[j].statu );
					// Chest state 0 disables the bg collider. State 1 shows the ready circle and
					// rocks bg between 355 and 5 degrees on a 0.3 second ping-pong. State 2
					// switches bg to its _open sprite and turns off both colliders.
					switch(info.statuList[j].statu){
					case 0:
						rewards.FindChild("bg").gameObject.GetComponent<BoxCollider>().enabled = false;
						break;
					case 1:
						rewards.FindChild("circle").gameObject.SetActive(true);
						TweenRotation TR = rewards.FindChild("bg").gameObject.GetComponent<TweenRotation>();
						TR.from = new Vector3(0,0,355);
						TR.to  = new Vector3(0,0 , 5);
						TR.style = UITweener.Style.PingPong;
						TR.duration = 0.3f;
						TR.Play(true);
						break;
					case 2:
						rewards.FindChild("bg").gameObject.GetComponent<UISprite>().spriteName += "_open";
						rewards.FindChild("bg").gameObject.GetComponent<BoxCollider>().enabled = false;
						rewards.gameObject.GetComponent<BoxCollider>().enabled = false;
						break;
					}
					
					// The condition text for chest j comes from _invitation[j], while the amounts
					// shown on press come from invitation[j+1].
					rewards.FindChild("contidion").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase._invitation[j].m_descprition;
					Debug.Log("MainScripts.GetDataBase._invitation[j].m_descprition =" + MainScripts.GetDataBase._invitation[j].m_descprition);
				}
			}else{
				temp.transform.FindChild("activeprogress/plan").gameObject.GetComponent<UISprite>().fillAmount = 0;
				temp.transform.FindChild("FriendName").gameObject.GetComponent<UILabel>().text = "?????";
				for (int j = 0; j< 5; j++) {
					Transform rewards = temp.transform.FindChild("Rewards" + (j+1));
					rewards.FindChild("bg").gameObject.GetComponent<BoxCollider>().enabled = false;
					rewards.FindChild("contidion").gameObject.GetComponent<UILabel>().text = MainScripts.GetDataBase._invitation[j].m_descprition;
				}
			}
		}
		
		//刷新UIScrollView的滑动区域。
		m_inviteFriendPanel.transform.FindChild("ItemListPanel").gameObject.GetComponent<UIScrollView>().ResetPosition();
		
		//领取过奖品之后，设置隐藏。 
		if (ClientSocketData.friend_Data.inviteCode_Read.isInput == 1 && m_getRewardsPanel != null) {
			// Once the server reports that a code was entered (isInput 1), the first-time panel is
			// hidden even if the local flag still reads 0.
			m_getRewardsPanel.SetActive(false);			
		}

	}

	void PressAtRewards(GameObject obj)
	{
		// The chest's world position is converted into the invite panel's local space so the
		// RewardsInfo popup can be placed beside it.
		Vector3 worldTemp = obj.transform.TransformPoint(Vector3.zero);

		Vector3 temp = m_inviteFriendPanel.transform.InverseTransformPoint(worldTemp);

		// The parent is the row named by its index; i is only logged here.
		int i = Convert.ToInt32( obj.transform.parent.name );
		Debug.Log ("select at " + i );

		int j = obj.GetComponent<UIGameButtonMessage>().index;
		Debug.Log("select detail at" + j);

		Debug.Log ("PressAtRewards");

		// Chest index j maps to table entry j+1, so the first chest (j = 0) shows invitation[1].
		int diamond =  MainScripts.GetDataBase.invitation[j+1].m_diamond;
		int money =  MainScripts.GetDataBase.invitation[j+1].m_money;

		m_inviteFriendPanel.transform.FindChild ("RewardsInfo/Rewards1/num").gameObject.GetComponent<UILabel> ().text = "X" + ToolSet.RegularizationValue( diamond);
		m_inviteFriendPanel.transform.FindChild ("RewardsInfo/Rewards2/num").gameObject.GetComponent<UILabel> ().text = "X" + ToolSet.RegularizationValue( money);
		
		m_inviteFriendPanel.transform.FindChild ("RewardsInfo").localScale = Vector3.one;
		// The popup sits 5 units left of the chest and 80 above it. RealeaseAtRewards hides it
		// again by scaling it to zero.
		m_inviteFriendPanel.transform.FindChild ("RewardsInfo").localPosition = new Vector3 (temp.x - 5, temp.y + 80);

	}

	void RealeaseAtRewards(GameObject obj)
	{
		m_inviteFriendPanel.transform.FindChild ("RewardsInfo").localScale = Vector3.zero;

	}

	void GetRewards(GameObject obj){
		itemBg = obj;
		Debug.Log ("GetRewards");
		Debug.Log ("obj =" + obj.transform.name);

		//获得哪一个向哪位好友发送信息
		int i = Convert.ToInt32( obj.transform.parent.parent.name );
		//领取第几个奖励
		int j = obj.GetComponent<UIGameButtonMessage>().index;

		// obj is a chest's bg: its parent is RewardsN and its grandparent is the row named by its
		// index. i picks the invited friend and j picks the chest, and their ids are sent with the
		// fixed values 24 and 8.
		ClientSocketData.friend_Data.getReward_Write.
		Send(24,
		     8,
		     ClientSocketData.friend_Data.inviteCode_Read.inviteList[i].id,
		     ClientSocketData.friend_Data.inviteCode_Read.inviteList[i].statuList[j].id,
		     ClientSocketData.clientTcp_Game.clientTcp.writeCache);

		Debug.Log("ClientSocketData.friend_Data.inviteCode_Read.inviteList[i].id =" + ClientSocketData.friend_Data.inviteCode_Read.inviteList[i].id);
		Debug.Log("ClientSocketData.friend_Data.inviteCode_Read.inviteList[i].statuList[j].id = " + ClientSocketData.friend_Data.inviteCode_Read.inviteList[i].statuList[j].id);

		m_clickObj = obj;
	}

	public void GetRewardCallback()
	{
		Debug.Log("ClientSocketData.friend_Data.getReward_Read.result =" + ClientSocketData.friend_Data.getReward_Read.result);
		// Only result 0 changes anything, and itemBg must still be the chest from the matching
		// GetRewards call.
		if (ClientSocketData.friend_Data.getReward_Read.result == 0) {

			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().
			               LoadEffect("Effect/Object/","effect1040_01",itemBg.transform.parent.FindChild("openEffect"),true,true,false));
			
			// Hides the ready circle, stops the rocking started for state 1 and switches to the
			// _open sprite, so the chest matches how state 2 is drawn.
			itemBg.transform.parent.FindChild("circle").gameObject.SetActive(false);
			
			itemBg.GetComponent<TweenRotation>().enabled = false;

			itemBg.GetComponent<UISprite>().spriteName += "_open";
			
			StartCoroutine(SetResourcePiao());

			// The analytics bonus calls run only for a positive reward id that has a table entry,
			// and only for amounts above zero.
			if(ClientSocketData.friend_Data.getReward_Read.id > 0 &&
			   MainScripts.GetDataBase.invitation[ClientSocketData.friend_Data.getReward_Read.id] != null){
				int diamond =  MainScripts.GetDataBase.invitation[ClientSocketData.friend_Data.getReward_Read.id].m_diamond;
				int money =  MainScripts.GetDataBase.invitation[ClientSocketData.friend_Data.getReward_Read.id].m_money;
				if(diamond > 0){
					Umeng.GA.Bonus(diamond,Umeng.GA.BonusSource.Source6);
				}
				if(money > 0){
					Umeng.GA.Bonus("1007",1,money,Umeng.GA.BonusSource.Source10);
				}
			}
		}
	}

	/// <summary>
	/// Places the reward icons at the clicked chest and sends the diamond and money icons along
	/// curves. After one second it refreshes the main view's resource display and hides the icons.
	/// </summary>
	IEnumerator SetResourcePiao(){
		m_inviteFriendPanel.transform.FindChild ("piao").gameObject.SetActive(true);
		
		
		m_inviteFriendPanel.transform.FindChild ("piao").transform.position  = m_clickObj.transform.position;
		MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_inviteFriendPanel.transform.FindChild ("piao/Rewards1").gameObject,m_inviteFriendPanel,4);
		MainScripts.GetScencRoot.GetComponent<ScencShow>().SetCurvePos(m_inviteFriendPanel.transform.FindChild ("piao/Rewards2").gameObject,m_inviteFriendPanel,1);
		yield return new WaitForSeconds(1);
		MainScripts.GetAnchor.GetComponent<MainViewHandle>().UpdateResourceInfo();
		m_inviteFriendPanel.transform.FindChild ("piao").gameObject.SetActive(false);
	}

	void CloseInviteFriendPanel(){
		MainScripts.GetAnchor.transform.FindChild("MainPane/maskBg").gameObject.SetActive(false);
		//声音管理
		MainScripts.musicManage.PlaySingleMusic("music1003");
		LoadingResourceType.DestoryObject(m_inviteFriendPanel);
	}

	/// <summary>
	/// Reads the per-player key haveGetRewards plus playerId. A missing key is created with 0 and
	/// counts as not yet rewarded; InputInviteCodeCallback sets it to 1 on success.
	/// </summary>
	bool haveGetRewards(){
		if (PlayerPrefs.HasKey ("haveGetRewards" + MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId)) {
			if(PlayerPrefs.GetInt("haveGetRewards" + MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId) == 1){
				return true;
			}else{
				return false;
			}
		}else{
			PlayerPrefs.SetInt("haveGetRewards" + MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId,0);
			return false;
		}
	}

	void GetRewardNext(){
		LoadingResourceType.DestoryObject(m_getRewardsPanel);
	}

	/// <summary>
	/// Accepts only a non-empty string of digits that fits in an int.
	/// </summary>
	void GetReward(){
		// Examples: 12a fails the digit loop, an empty string fails the length check, and
		// 99999999999 passes both but fails TryParse. All three show the same error prompt.
		string cd =  m_getRewardsPanel.transform.FindChild("Input/Label").gameObject.GetComponent<UILabel>().text;
		Debug.Log("cd =" + cd);

		bool isNumber = true;
		for (int i = 0; i < cd.Length; i++) {
			if( !Char.IsDigit( cd[i] ) ){
				isNumber = false;
				break;
			}
		}

		if(cd.Length == 0){
			isNumber = false;
		}
	
		int inputCD;
		if(!isNumber || !int.TryParse(cd, out inputCD)){
			MainScripts.GetAnchor.GetComponent<NewsHandle>().
			ShowPrompt ("邀请码输入有误",
			            "邀请码输入有误"
			            ,TipClickOk_Type.type_none,false);
			return;
		}

		// Sends the parsed code with the fixed values 24 and 9; InputInviteCodeCallback handles
		// the reply.
		ClientSocketData.friend_Data.inputInvite_Write.
		Send(24,9,inputCD,ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}

	void OpenInvitePanel(){
		MainScripts.GetAnchor.GetComponent<Share>().OpenShareView(Share.ShareType.InviteFriend);
	}

	void FriendPanelInfo(){
		// The invite panel is hidden by scaling it to zero rather than destroyed, so
		// CloseFriendHelpPanel can show it again.
		m_inviteFriendPanel.transform.localScale = Vector3.zero;
		if (m_friendHelpPanel == null) {
			if(MainScripts.isEditor){
				LoadingResourceType.GetResourceLoad(out m_friendHelpPanel,"Windows/FriendView/FriendHelpPanel",MainScripts.GetAnchor.transform,true);
			}else{
				m_friendHelpPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("FriendHelpPanel"
				                                                                                            ,MainScripts.GetAnchor.transform
				                                                                                            ,Resource_Type.Resource_Windows
				                                                                                            ,isZero:true);
			}
		}
	}

	void CloseFriendHelpPanel(){
		LoadingResourceType.DestoryObject(m_friendHelpPanel);
		m_inviteFriendPanel.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Result 0 shows a success message, sets the local flag so the first-time panel is not offered
	/// again, and destroys that panel after one second. Result 1 shows an error prompt, and other
	/// results do nothing.
	/// </summary>
	public void InputInviteCodeCallback(){
		Debug.Log ("ClientSocketData.friend_Data.inputInvite_Read.result = " + ClientSocketData.friend_Data.inputInvite_Read.result);
		if (ClientSocketData.friend_Data.inputInvite_Read.result == 0) {
			StartCoroutine(
				MainScripts.GetAnchor.GetComponent<NewsHandle>().CreateWindWorlds("成功领取奖励",true));
			PlayerPrefs.SetInt("haveGetRewards" + MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId,1);

			Invoke("DestoryGetRewardsPanel",1);
		}
		if(ClientSocketData.friend_Data.inputInvite_Read.result ==1){
			MainScripts.GetAnchor.GetComponent<NewsHandle>()
				.ShowPrompt( "邀请码不存在!",
		            "邀请码不存在!"
				            ,TipClickOk_Type.type_none,false);
		}
	}

	/// <summary>
	/// Called by name through Invoke in InputInviteCodeCallback, so renaming it stops that delayed
	/// call from finding it.
	/// </summary>
	void DestoryGetRewardsPanel(){
		LoadingResourceType.DestoryObject(m_getRewardsPanel);
	}

	void CloseInviteFriendPanelMessage(){
		m_inviteFriendPanel.transform.FindChild("messagePanel").localScale = Vector3.zero;
	}

}
