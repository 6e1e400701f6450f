/*
 * Runs the boss training panel. Opening loads the panel, picks the Boss from the company's staff
 * and fills the boss head, three training rows and the fund display. The send methods fill shared
 * request objects on ClientSocketData and send them. The replies are read back from the same
 * objects by FosterSuccessHandle and BossUpHandle, which update the staff data, play effects and
 * redraw. Both reply handlers use m_BossFosterPanel, bossStaff and staffList, which are only set
 * during opening, so the panel must be opened first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIBossFosterHandle : MonoBehaviour {
	/// <summary>
	/// Child "BossFoster" of the loaded root. Every later FindChild path is relative to this
	/// object.
	/// </summary>
	public GameObject m_BossFosterPanel;
	/// <summary>
	/// Root instance of the loaded panel. It is reused by later opens while it still exists. It is
	/// destroyed by CloseBossFosterPanel.
	/// </summary>
	public GameObject m_BossFosterObj;
	int bossId;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// If no staff has StaffType.Boss, the staff views are left as they were, but the fund display
	/// is still redrawn. When several staff are bosses, the one found first in dictionary order is
	/// used.
	/// </summary>
	public void OpenBossFoster()
	{
			// In the editor the panel loads synchronously from Resources. Builds download an asset
			// bundle instead, so UpdateResource runs at the end of that coroutine.
			if (MainScripts.isEditor)
			{
				if(m_BossFosterObj == null)
					LoadingResourceType.GetResourceLoad(out m_BossFosterObj,"Windows/StaffView/BossFosterPanel",MainScripts.GetAnchor.transform,true);

				m_BossFosterPanel = m_BossFosterObj.transform.FindChild("BossFoster").gameObject;
				staffList = MainScripts.playDataManage.company.staffList;
				
				foreach( Staff  staff in staffList.Values)
				{
					if(staff.staffType == StaffType.Boss)
					{
						bossStaff = staff;
						break;
					}
				}
				
				if(bossStaff != null)
				{
					UpdateStaffInfo();
					UpdateStaffInfo(m_BossFosterPanel.transform.FindChild("FosterPanel/StaffHead"),bossStaff);
				}
				UpdateResource();
			}
			else
				StartCoroutine(OpenBossFoster_IE());
	}
	
	/// <summary>
	/// Build-time twin of the editor branch. It waits for the bundle download to finish before
	/// instantiating, then runs the same fill steps.
	/// </summary>
	IEnumerator OpenBossFoster_IE()
	{
		if(m_BossFosterObj == null)
		{
			yield return StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle(string.Empty,"BossFosterPanel",Resource_Type.Resource_Windows));
			m_BossFosterObj = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("BossFosterPanel",MainScripts.GetAnchor.transform , Resource_Type.Resource_Windows,true);
		}
		
		m_BossFosterPanel = m_BossFosterObj.transform.FindChild("BossFoster").gameObject;
		staffList = MainScripts.playDataManage.company.staffList;
		
		foreach( Staff  staff in staffList.Values)
		{
			if(staff.staffType == StaffType.Boss)
			{
				bossStaff = staff;
				break;
			}
		}
		
		if(bossStaff != null)
		{
			UpdateStaffInfo();
			UpdateStaffInfo(m_BossFosterPanel.transform.FindChild("FosterPanel/StaffHead"),bossStaff);
		}
		UpdateResource();
	}
	
	
	/// <summary>
	/// Maps grade 2, 3 and 4 to 250, 500 and 750. Grade 0, grade 1 and any other value give 0.
	/// </summary>
	int BossAddVaule(int grade)
	{
		Debug.LogError("grade"+grade);
		int vaule =0;
		switch(grade)
		{
		case 0:
			vaule = 0;
			break;

		case 1:
			vaule = 0;
			break;
		case 2:
			vaule = 250;
			break;
		case 3:
			vaule = 500;
			break;
		case 4:
			vaule = 750;
			break;
		}
		
		Debug.LogError("vaulr"+vaule);
		
		return vaule;
	}
	/// <summary>
	/// Fills a portrait block from a staff template. The icon shows the company's icon, not
	/// anything from the staff.
	/// </summary>
	void UpdateStaffInfo(Transform head , Staff staff)
	{
		Transform staffInfoPanel = head;
		staffInfoPanel.FindChild("head").GetComponent<UISprite>().spriteName = staff.staffTemplate.m_model;
		staffInfoPanel.FindChild("staffName").GetComponent<UILabel>().text = staff.staffTemplate.m_name ;
		staffInfoPanel.FindChild("icon").GetComponent<UISprite>().spriteName = MainScripts.playDataManage.company.companyInfo.m_CompanyIcon.ToString();
		Transform infoPanel = head.FindChild("info");
		int addVaule = 0;
		Debug.Log("staff.grade"+staff.grade);
		// Grade 1 gives 250, grade 2 gives 500 and grade 3 gives 750. Any other grade keeps 0.
		switch(staff.grade)
		{
		case 1:
			addVaule = 250;
			break;
		case 2:
			addVaule = 500;
			break;
		case 3:
			addVaule = 750;
			break;
		}
		// All three ability labels show the same grade-based number.
		for(int i=0 ;i < 3; i++ )
		{
			infoPanel.FindChild("abilty"+i+"/num").GetComponent<UILabel>().text = addVaule.ToString();
		}
		
	 	// From grade 4 up the info block is hidden, so the zero written above is never visible.
	 	if(staff.grade >= 4)
			infoPanel.gameObject.SetActive(false);
		else
			infoPanel.gameObject.SetActive(true);
			
		Transform skillList = staffInfoPanel.FindChild("skillList");
		
	}

	/// <summary>
	/// Found during opening. Every send and redraw below acts on this staff.
	/// </summary>
	Staff bossStaff;
	Dictionary<int ,Staff> staffList ; 
	/// <summary>
	/// Redraws the gold amount, the three training rows and the upgrade button. The upgrade cost it
	/// stores in bossUpCost is what BossUpHandle later reports.
	/// </summary>
	void UpdateStaffInfo()
	{
		UpdateGold();
		
		Transform fosterList = m_BossFosterPanel.transform.FindChild("FosterPanel/FosterList");
		for( int i = 0 ; i < 3 ; i++)
		{
			Transform fosterItem = fosterList.FindChild("FosterItem"+i);
			// Rows map to three consecutive ability values per staff type. For example, a type
			// cast to 2 gives abilities 3, 4 and 5 for FosterItem0 to FosterItem2.
			int index = ((int)(bossStaff.staffType) -1 )*3 + i ;
			UpdateFosterItem(fosterItem,(StaffAbility)index);
		}

		Debug.Log("bossStaff.grade"+bossStaff.grade);
		// At grade 4 or above, the inactive-style button is shown with the max-level text and no
		// cost.
		if (bossStaff.grade >= 4) {
			m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn").gameObject.SetActive(true);
			m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiu").gameObject.SetActive(false);
			m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn/Label").GetComponent<UILabel>().text = "已满级";
		}
		else
		{
			bool state = false;
			int currCompanyLv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
			string labelText = string.Empty;

			Debug.Log("bossStaff.grade"+bossStaff.grade);
			// Grade 1, 2 and 3 need company level 10, 20 and 30 and cost 100, 200 and 300. For
			// example, grade 2 with company level 15 leaves state false, so the button shows the
			// level-20 requirement text.
			switch(bossStaff.grade)
			{
			case 1:
				bossUpCost = 100;
				if(currCompanyLv >= 10)
						state =true;
				else
						labelText = "公司10级才可进修";
				break;
				
			case 2:
				bossUpCost = 200;
				if(currCompanyLv >= 20)
						state =true;
				else
						labelText = "公司20级才可进修";
				break;
				
			case 3:
				bossUpCost = 300;
				if(currCompanyLv >= 30)
						state =true;
				else
						labelText = "公司30级才可进修";
				break;
				
			case 4:
				bossUpCost = 300;
				state = false;
					labelText = "已满级";
				break;
			}
			
			// Only when the level requirement is met is the priced button shown, with the cost
			// written as "X" followed by the number.
			if(state)
			{
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn").gameObject.SetActive(false);
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiu").gameObject.SetActive(true);
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiu/num").GetComponent<UILabel>().text = "X"+ bossUpCost;
			}
			else
			{
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn").gameObject.SetActive(true);
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiu").gameObject.SetActive(false);
				m_BossFosterPanel.transform.FindChild("button/jinxiu/jinxiuBtn/Label").GetComponent<UILabel>().text = labelText;
			}
		}
	}
	/// <summary>
	/// Shows the company fund as text formatted by CommonFunction.ResourceToStr.
	/// </summary>
	void UpdateGold()
	{
		long nowGold =MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
		m_BossFosterPanel.transform.FindChild("vaule/gold/num").GetComponent<UILabel>().text = CommonFunction.ResourceToStr(nowGold);
	}

	/// <summary>
	/// Fills one training row for one ability: the level, the current and next values, the price,
	/// and whether training is offered.
	/// </summary>
	void UpdateFosterItem(Transform FosterItem , StaffAbility staffAbility)
	{
		int abilityLv  = bossStaff.attributeList[staffAbility].lv;
		
		int curCompaLv = MainScripts.playDataManage.company.companyInfo.m_CompanyLevel;
		
		
		FosterItem.FindChild ("Lv").GetComponent<UILabel>().text = abilityLv.ToString() ;
		
		Transform infoPanel = FosterItem.FindChild("info");
		
			float  nowVaule = bossStaff.GetAttributeVaule(staffAbility ,abilityLv ); 
			
			infoPanel.FindChild("name").GetComponent<UILabel>().text = Staff.GetStaffAbilityName(staffAbility);
			// "[000000]" is an NGUI colour tag that draws the current value in black.
			infoPanel.FindChild("nowVaule").GetComponent<UILabel>().text = "[000000]"+ nowVaule;
			
			
			float nextVauel = bossStaff.GetAttributeVaule(staffAbility ,abilityLv+1 );
			infoPanel.FindChild("nextVaule").GetComponent<UILabel>().text = nextVauel.ToString();
			
			// Price is ((level + 1) / 10)^3 × 3 × 15000. Level 4 gives 0.5^3 × 45000 = 5625, and
			// level 9 gives 1 × 45000 = 45000.
			float cost =  Mathf.Pow((float)(abilityLv+1)/10f,3)*3f*15000;
			 	
				FosterItem.FindChild("Button/cost").GetComponent<UILabel>().text =CommonFunction.ResourceToStr((int)cost);
			
			// Training is offered only while the ability level is below the company level. Ability
			// 10 with company level 10 shows DonUp instead of the button.
			if(abilityLv < curCompaLv)
			{
				FosterItem.FindChild("Button").gameObject.SetActive(true);
				FosterItem.FindChild("DonUp").gameObject.SetActive(false);
			}
		else
			{
				FosterItem.FindChild("Button").gameObject.SetActive(false);
				FosterItem.FindChild("DonUp").gameObject.SetActive(true);
			}
	}
	
	/// <summary>
	/// The serial id and foster index must both be set on the shared write object before
	/// Send_StaffFoster_Write. The index is narrowed to short.
	/// </summary>
	void FosterBossHandle_Event(int index )
	{
		ClientSocketData.staffData.staffFoster_Write.m_serialId = bossStaff.m_SerialId;
		ClientSocketData.staffData.staffFoster_Write.m_foster = (short)index;

		ClientSocketData.staffData.staffFoster_Write.Send_StaffFoster_Write(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		
		MainScripts.musicManage.PlayButtonMusic();
	}
	
	/// <summary>
	/// After this Unity destroys the object, so the null check in the next open sees it as null and
	/// loads the panel again.
	/// </summary>
	void CloseBossFosterPanel()
	{
		// 销毁界面 
		LoadingResourceType.DestoryObject(m_BossFosterObj);

	}	
	
	/// <summary>
	/// Handles a training reply. A non-zero result is ignored. Otherwise the level is stored for
	/// whichever staff the reply names.
	/// </summary>
	public void FosterSuccessHandle()
	{
		Staff_Data.StaffFoster_Read fosterData = ClientSocketData.staffData.staffFoster_Read;
		
		if(fosterData.m_result != 0)
			return;
		
		// Dictionary lookup. It throws if the serial id is not in the staffList cached at opening.
		Staff fosterStaff = staffList[fosterData.m_serialId];
		// m_foster is treated as one-based. A value of 1 maps to ability slot 0 and FosterItem0.
		StaffAbility staffAbility = fosterStaff.GetStaffAbilityOfNum(fosterData.m_foster-1);
		
		fosterStaff.attributeList[staffAbility].SetData(fosterData.m_Lv);

		// Value sent to the Umeng analytics call is (m_Lv / 10)^3 × 30000. For example, level 5
		// gives 0.125 × 30000 = 3750. This uses a different factor from the displayed price.
		float cost =  Mathf.Pow((float)(fosterData.m_Lv)/10f,3)*3f*10000;
		Umeng.GA.Use("1015", 1, (int)cost);
		
		// Data for any staff is updated above, but the panel only redraws when the reply is about
		// the boss.
		if(fosterData.m_serialId != bossStaff.m_SerialId)
			return;
		
		Transform fosterItem= m_BossFosterPanel.transform.FindChild("FosterPanel/FosterList/FosterItem"+(fosterData.m_foster-1));

		UpdateFosterItem(fosterItem,staffAbility);
		
		StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1003",fosterItem.FindChild("effect"),true , true ,false));
	
		// Flags 2 and 3 each play their own extra effect. Any other flag plays none.
		switch(fosterData.m_Flag)
		{
			case 2:
			GameObject partner = m_BossFosterPanel.transform.FindChild("baojiEffect").gameObject;		
			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1036_02",partner.transform,true , true ,false));
			break;
			case 3:
			partner = m_BossFosterPanel.transform.FindChild("baojiEffect").gameObject;		
			StartCoroutine(MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1036_03",partner.transform,true , true ,false));
			break;
		}
		
		// Unlock type 1 or 2 shows the theme dialog, and type 3 shows the partner dialog. Other
		// types show nothing.
		if(fosterData.m_deblockingType ==1 || fosterData.m_deblockingType ==2)
		{
			ShowUnlockTheme(fosterData.m_deblockingId);
		}
		
		if(fosterData.m_deblockingType ==3)
		{
			ShowAddFriend();
		}
		
		UpdateResource();
	}
	
	
	/// <summary>
	/// Uses only the first entry of the random friend list. If the list is empty the dialog stays
	/// hidden. The friend id is stored on the dialog's button.
	/// </summary>
	void ShowAddFriend()
	{
		Transform addfriend = m_BossFosterPanel.transform.FindChild("Addfriend");

		Friend_Data.RandomFriendList_Read randomFriend = ClientSocketData.friend_Data.randomFriendList_Read;
		
		if(randomFriend.randomFriendList.Count > 0)
		{
		Friend_Data.FriendInfo friend = randomFriend.randomFriendList[0];
		
		addfriend.FindChild("themeName").GetComponent<UILabel>().text = friend.name;
		addfriend.FindChild("info").GetComponent<UILabel>().text = "你的员工偶然结识了“"
			+ friend.name
				+ "”的一位同仁，并促使两家公司成为了商业伙伴。";
		addfriend.FindChild("Button").GetComponent<UIGameButtonMessage>().index = friend.id;
				addfriend.gameObject.SetActive(true);
		}

	}
	/// <summary>
	/// Sends the add-friend request with the given index, then hides the dialog whatever the
	/// outcome.
	/// </summary>
	void SendAddFriend_Boss(int index)
	{
		ClientSocketData.friend_Data.addFriend_Write.Send(24, 2, index, ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		
		CloseFriend_Boss();
	}
	
	void CloseFriend_Boss()
	{
		Transform addfriend = m_BossFosterPanel.transform.FindChild("Addfriend");
		
		addfriend.gameObject.SetActive(false);
	}
	
	
	
	void UpdateResource()
	{	
		// 清空 			
		Transform fundList = m_BossFosterPanel.transform.FindChild("vaule/gold/fund");
		// Unity's Destroy takes effect at the end of the frame, so the child count and indices
		// stay stable during this loop. Every child except fundNum is removed before the number is
		// redrawn.
		for( int i =0 ; i < fundList.childCount ;i ++)
		{
			GameObject obj =fundList.GetChild(i).gameObject;
			if(obj.name != "fundNum")
				Destroy(obj);
		}
		
		
		Transform fundNum = m_BossFosterPanel.transform.FindChild("vaule/gold/fund/fundNum");
		
		
		long fund = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyFund];
		ToolSet.setTextNumToPicture(fundNum.gameObject, ToolSet.RegularizationValue(fund), 15);
		
		
		Transform fundtext =m_BossFosterPanel.transform.FindChild("vaule/gold/num");
	}
	
	/// <summary>
	/// Shows the unlock dialog for a typeexpand entry. It then keeps rotating the dialog's light
	/// until the dialog is hidden.
	/// </summary>
	void ShowUnlockTheme(int theme)
	{
		Transform unlockTheme = m_BossFosterPanel.transform.FindChild("unlockTheme");
		
		unlockTheme.gameObject.SetActive(true);
		
		BaseTypeexpandTemplate themeTemp = MainScripts.GetDataBase.typeexpand[theme];
		
		// m_type 1 selects the first word in the message, and any other type selects the second.
		string state =themeTemp.m_type ==1 ? "类型" : "主题";
		
		unlockTheme.FindChild("info").GetComponent<UILabel>().text = "    "+bossStaff.m_Name+"灵光一闪，为公司解锁了新"+ state +"：“" + themeTemp.m_name + "”";
		unlockTheme.FindChild("themeName").GetComponent<UILabel>().text = themeTemp.m_name;
		
		StartCoroutine(LightEffect(unlockTheme.FindChild("Show/light") , unlockTheme));
	}
	
	IEnumerator LightEffect(Transform light , Transform partner)
	{
		// Turns the light 3 degrees every 0.03 s, about 100 degrees per second. It stops once the
		// light is gone or partner is no longer active.
		while(light != null && partner.active)
		{
			yield return new WaitForSeconds(0.03f);
			
			light.localEulerAngles-= new Vector3(0,0,3);
		}
		
		
	}
	/// <summary>
	/// Set by UpdateStaffInfo from the boss grade (100, 200 or 300) and reported on a successful
	/// upgrade.
	/// </summary>
	int bossUpCost;
	/// <summary>
	/// Sends the upgrade request for the boss. The reply is processed by BossUpHandle.
	/// </summary>
	void SendBossUp()
	{
		ClientSocketData.staffData.staffBossUp_Write.m_bossaid = bossStaff.m_SerialId;
		ClientSocketData.staffData.staffBossUp_Write.Send(ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}
	
	/// <summary>
	/// The new base id is applied first. The fly animation then runs while the labels still show
	/// the old numbers. Only after it finishes are both views redrawn with the upgraded data.
	/// </summary>
	public IEnumerator BossUpHandle()
	{
		if(ClientSocketData.staffData.staffBossUp_Read.m_result != 0)
			yield break;
		
		Umeng.GA.Buy("2008",1,bossUpCost);
		
		
		bossStaff.SetBaseId(ClientSocketData.staffData.staffBossUp_Read.m_baseId);
		yield return StartCoroutine(VauleMovePlay());
		UpdateStaffInfo();
		UpdateStaffInfo(m_BossFosterPanel.transform.FindChild("FosterPanel/StaffHead"),bossStaff);
	}
	
	/// <summary>
	/// Clones each of the three ability labels and slides each clone to its row's current value
	/// over 0.7 s. Each clone is destroyed after 0.7 s. After the same wait, a glow effect plays on
	/// every row.
	/// </summary>
	IEnumerator VauleMovePlay()
	{
		Transform info = m_BossFosterPanel.transform.FindChild("FosterPanel/StaffHead/info");
		// 确定力量三行属性点数
		for( int i = 0; i <3 ;i++)
		{
			GameObject abilty = info.FindChild("abilty"+i).gameObject;
			GameObject abiltyItem = Object.Instantiate(abilty) as GameObject;
			
			abiltyItem.transform.parent = info;
			abiltyItem.transform.localPosition = abilty.transform.localPosition;
			abiltyItem.transform.localScale = abilty.transform.localScale;
			
			Transform target = m_BossFosterPanel.transform.FindChild("FosterPanel/FosterList/FosterItem"+i +"/info/nowVaule");
			
			// The target's world position is converted into the info block's local space because
			// TweenPosition animates localPosition.
			Vector3 targetPos= abilty.transform.parent.InverseTransformPoint(target.transform.position);
			
			TweenPosition.Begin(abiltyItem , 0.7f,targetPos );
			
			Object.Destroy(abiltyItem,0.7f);
		}
		
		yield return new WaitForSeconds(0.7f);
		
		
		Transform FosterList = m_BossFosterPanel.transform.FindChild("FosterPanel/FosterList");
			for( int i = 0 ; i < 3 ; i++)
			{
				Transform staffFoster = FosterList.FindChild("FosterItem"+i);
				
				// 播放光效
		StartCoroutine( MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().LoadEffect("Effect/Object/","effect1003",staffFoster.FindChild("effect"),true , true ,false));
			}	
	}
}
