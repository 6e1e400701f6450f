/*
 * Runs a mail window: it loads the panel, sends a list request, draws the shared mail dictionary
 * as pooled rows, and shows the current mail's text, date and attachments. List rows and reward
 * icons are cloned from two template children found in initViewData, reused by index on later
 * redraws, and hidden when spare. curReadId names the mail shown in the detail area, and
 * selectMailList holds the ids ticked for deletion. Read, delete and claim actions send socket
 * messages, and deleteMailReturn and MailExtractReturn apply the server's result to the local
 * dictionary. refreshMailList must run before setExtractBtnState, because it creates the reward
 * pool that setExtractBtnState fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MailPanelHandle : MonoBehaviour 
{
	/// <summary>
	/// Null whenever the panel is closed. Most methods do nothing while it is null, and
	/// OpenMailHandle only loads a panel while it is null.
	/// </summary>
	public GameObject m_MailPanel;
	
	/// <summary>
	/// Vertical step between list rows. Row n is placed n * 74 units below the template row, so the
	/// third row (n = 2) sits 148 units lower.
	/// </summary>
	private const float ITEM_HEIGHT = 74f;
	/// <summary>
	/// Preview length in the list. A 12-character text shows as its first 8 characters plus "...",
	/// 11 characters in all.
	/// </summary>
	private const int MAX_LETTER_NUM = 8;

	/// <summary>
	/// Refers to the socket data's own dictionary, keyed by mail id, so removals made here also
	/// change that shared data.
	/// </summary>
	private Dictionary<int, Mail_Data.MailList_Read.MailItem> mailDic;
	/// <summary>
	/// Mail ids ticked for deletion. SelectMailClickHandle checks Contains before adding, so
	/// toggling never stores an id twice.
	/// </summary>
	private List<int> selectMailList;

	/// <summary>
	/// Scratch value reused by both the list rows and the detail area when converting send times.
	/// </summary>
	private DateTime dateTime;

	/// <summary>
	/// Id of the mail shown in the detail area. It is -1 before the first draw and after closing,
	/// and then refreshMailList picks the first mail it visits.
	/// </summary>
	private int curReadId = -1;

	/// <summary>
	/// Template row, cloned whenever the list pool runs short.
	/// </summary>
	private GameObject mailObj;
	/// <summary>
	/// Template reward icon, cloned whenever the reward pool runs short.
	/// </summary>
	private GameObject rewardObj;

	/// <summary>
	/// Cloned rows reused by index across redraws. Each row is named after its mail id so that
	/// List.Find can locate it.
	/// </summary>
	private List<GameObject> m_ClearList;
	/// <summary>
	/// Cloned reward icons, reused by index the same way as the rows.
	/// </summary>
	private List<GameObject> m_rewardList;
	
	/// <summary>
	/// Reward sprite names indexed by resId - 1, so resId 2 shows iconStrArr[1].
	/// </summary>
	private string[] iconStrArr = {"icon1132", "icon1129" , "icon1130" , "icon1133", "icon1131", "icon1134"};

	/// <summary>
	/// Non-null rewards of the mail last drawn by setExtractBtnState. MailExtractReturn reads it
	/// for its analytics calls.
	/// </summary>
	private List<Mail_Data.MailList_Read.RecourceItem> recourceList;

	private bool isLoadingPanel;	// 面板资源下载中

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	/// <summary>
	/// 打开面板逻辑处理
	/// </summary>
	public void OpenMailHandle () 
	{
		// The list request and the panel load only happen while no panel exists or is downloading,
		// so a second open call is ignored.
		if (m_MailPanel == null && !isLoadingPanel) 
		{
			// In the editor the panel loads at once from local resources. Elsewhere the bundle
			// downloads in a coroutine, and isLoadingPanel blocks a second open until the
			// coroutine clears it.
			if (MainScripts.isEditor) {
				MailPanel_editor ();
			} else {
				isLoadingPanel = true;
				StartCoroutine (MailPanel_Ie ());
			}
			// 列表在 socket 线程读入, 先画完旧列表再请求
			ClientSocketData.mail_Data.mailList_Write.Send ((short)ClientSocketData.MainType.MAIL,
			                                                (short)ClientSocketData.SubType.MAIL.MAIL_LIST_READ,
			                                                ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		}
	}

	/// <summary>
	/// Synchronous load under the anchor's IntelligencePanel child, followed straight away by the
	/// first draw.
	/// </summary>
	void MailPanel_editor () {
		LoadingResourceType.GetResourceLoad (out m_MailPanel, "Windows/Mail/MailPanel", MainScripts.GetAnchor.transform.FindChild ("IntelligencePanel"), true);
		initViewData ();
	}
	
	/// <summary>
	/// Waits for the MailPanel bundle download, instantiates it under IntelligencePanel, clears the
	/// loading flag, then draws.
	/// </summary>
	IEnumerator MailPanel_Ie()
	{
		yield return StartCoroutine (MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DownLoadBundle (string.Empty, "MailPanel", Resource_Type.Resource_Windows));
		m_MailPanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle> ().InstanceObject ("MailPanel", MainScripts.GetAnchor.transform.FindChild ("IntelligencePanel"),Resource_Type.Resource_Windows, true);
		isLoadingPanel = false;

		initViewData ();
	}

	/// <summary>
	/// Resets the panel to an empty state: the select-all tick, claim button and reward area start
	/// hidden and the selection is cleared. Each open therefore begins with nothing ticked before
	/// the list is drawn.
	/// </summary>
	void initViewData () {
		if (m_MailPanel != null) 
		{
			mailObj = m_MailPanel.transform.Find ("contents/MailListPanel/MailItem").gameObject;

			rewardObj = m_MailPanel.transform.Find ("contents/RewardPanel/RewardItem").gameObject;
			
			m_MailPanel.transform.FindChild ("contents/SelectAllBtn/selectIcon").gameObject.SetActive (false);

			m_MailPanel.transform.FindChild ("contents/getBtn").gameObject.SetActive (false);

			m_MailPanel.transform.FindChild ("contents/RewardPanel").gameObject.SetActive (false);

			if (selectMailList == null) 
			{
				selectMailList = new List<int>();
			}

			selectMailList.Clear ();
			
			refreshMailList();
		}
	}



	/// <summary>
	/// 刷新邮件列表
	/// </summary>
	public void refreshMailList () 
	{
		// The dictionary is read again on every call, so each redraw reflects the current socket
		// data. It is assigned even while the panel is closed.
		mailDic = ClientSocketData.mail_Data.mailList_Read.mailDic;

		if (m_MailPanel != null) 
		{
			if (m_ClearList == null) 
			{
				m_ClearList = new List<GameObject>();
			}
			
			if (m_rewardList == null) 
			{
				m_rewardList = new List<GameObject>();
			}
			
			int count = 0;
			
			if (mailDic.Values.Count > 0) 
			{
				GameObject newMailObj = null;

				BaseMailTemplate baseMailTemplate = null;

				// Row n of this loop reuses pool entry n if it exists. Otherwise the template is
				// cloned and placed below the earlier rows.
				foreach (Mail_Data.MailList_Read.MailItem data in mailDic.Values) 
				{
					if (count < m_ClearList.Count) 
					{
						newMailObj = m_ClearList [count];
					} 
					else 
					{
						newMailObj = Instantiate (mailObj) as GameObject;
						newMailObj.transform.parent = mailObj.transform.parent;
						newMailObj.transform.localPosition = new Vector3 (mailObj.transform.localPosition.x, -count * ITEM_HEIGHT + mailObj.transform.localPosition.y, 0);
						newMailObj.transform.localScale = Vector3.one;
						
						m_ClearList.Add (newMailObj);
					}

					// setMailState, SelectMailClickHandle and readNewMailContent all find rows by
					// this name.
					newMailObj.name = data.mailId.ToString();

					baseMailTemplate = MainScripts.GetDataBase.mail[data.baseId];
					
					newMailObj.SetActive (true);

					// If the shown mail is gone, or none was chosen yet, the first mail visited
					// becomes current. Later rows keep that choice because it is then a key.
					// Example: with curReadId at -1 and mails 5 then 9 visited, 5 is picked.
					if (!mailDic.ContainsKey (curReadId)) {
						curReadId = data.mailId;
					}
					
					//设置选中状态
					if (selectMailList.Contains (data.mailId)) 
					{
						// The tick follows selectMailList, so a reused row never keeps a stale
						// tick from a different mail.
						newMailObj.transform.FindChild ("SelectItem/selectIcon").gameObject.SetActive (true);
					} 
					else 
					{
						newMailObj.transform.FindChild ("SelectItem/selectIcon").gameObject.SetActive (false);
					}
					
					//邮件主体点击界面信息
					newMailObj.transform.GetComponent<UIGameButtonMessage>().index = data.mailId;
					
					//选择该邮件按钮点击界面信息
					newMailObj.transform.FindChild("SelectItem").GetComponent<UIGameButtonMessage>().index = data.mailId;
					
					newMailObj.transform.FindChild ("titleStyle").GetComponent<UILabel>().text = baseMailTemplate.m_description;
					
					// Templates of type 2 show the VIP marker on the row.
					bool isVip = (baseMailTemplate.m_type == 2) ? true : false;
					
					newMailObj.transform.FindChild ("isVip").gameObject.SetActive (isVip);
					
					//邮件标题显示是否为vip专属
					
					dateTime = ToolSet.FROM_UNIXTIME (data.sendTime);
					
					newMailObj.transform.FindChild ("timeStyle").GetComponent<UILabel>().text = dateTime.ToString ("yyyy.MM.dd");
					
					// The unread marker shows only when isRead is 1. readNewMailContent sets
					// isRead to 2 and hides the marker.
					if (data.isRead == 1) 
					{
						newMailObj.transform.FindChild ("noSeeIcon").gameObject.SetActive (true);
					} 
					else 
					{
						newMailObj.transform.FindChild ("noSeeIcon").gameObject.SetActive (false);
					}
					
					string temp = baseMailTemplate.m_content;

					temp = ToolSet.GetTextWithNewLine (temp);

					if (data.strLen > 0)
					{
						// The text is formatted before truncation, so the preview holds filled-in
						// values rather than placeholders.
						temp = string.Format (temp, data.contentStr);
					}

					if (temp.Length > MAX_LETTER_NUM)
					{
						temp = temp.Substring (0, MAX_LETTER_NUM) + "...";
					}
					
					//摘要不带附件
					newMailObj.transform.FindChild ("content").GetComponent<UILabel>().text = ToolSet.GetTextWithNewLine (temp);

					count ++;
				}
			}
			
			// Rows beyond this draw's count stay pooled but hidden. Example: five rows and a
			// delete that leaves three keeps rows 3 and 4 inactive.
			if (m_ClearList.Count > count) 
			{
				for (int i = count; i < m_ClearList.Count; i++) 
				{
					GameObject _obj = m_ClearList [i];
					_obj.SetActive (false);
				}
			}
			
			//设置选中的邮件详细信息页面
			refreshMailContent ();
			
			//刷新未读邮件数量
			freshNoSeeNum ();
		}
	}
	
	/// <summary>
	/// 刷新邮件内容
	/// </summary>
	void refreshMailContent () 
	{
		if (m_MailPanel != null) 
		{
			// With no valid current mail, as with an empty dictionary, the else branch blanks the
			// detail area and hides all attachment controls.
			if (mailDic.ContainsKey (curReadId)) 
			{
				setMailState(curReadId, true);

				// Template ids 14 and 15 bypass goodState and show the VIP renew or VIP open
				// button in place of the claim button.
				if(mailDic[curReadId].baseId == 14)
				{
					setExtractBtnState(3);
				}
				else if(mailDic[curReadId].baseId == 15)
				{
					setExtractBtnState(4);
				}
				else{
					//设置领取奖励按钮状态
					setExtractBtnState(mailDic[curReadId].goodState);
				}

				// isRead below 2 means the server has not been told. The read message goes out
				// once, because readNewMailContent then sets isRead to 2.
				if (mailDic[curReadId].isRead < 2) 
				{
					//发送读取消息
					readNewMailContent ();
				}

				BaseMailTemplate baseMailTemplate = MainScripts.GetDataBase.mail[mailDic[curReadId].baseId];
				
				string temp = baseMailTemplate.m_content;
				
				temp = ToolSet.GetTextWithNewLine (temp);

				if (mailDic[curReadId].strLen > 0)
				{
					// The four leading spaces indent the first line of the body.
					m_MailPanel.transform.Find ("contents/contentTxt").GetComponent<UILabel>().text = "    " + string.Format (temp, mailDic[curReadId].contentStr);
				}
				else{
					m_MailPanel.transform.Find ("contents/contentTxt").GetComponent<UILabel>().text = "    " + temp;
				}

				m_MailPanel.transform.Find ("contents/styleTitle").GetComponent<UILabel>().text = baseMailTemplate.m_description;
				
				dateTime = ToolSet.FROM_UNIXTIME (mailDic[curReadId].sendTime);
				
				// The detail area splits date and time into two labels, while the list rows show
				// only a dotted date.
				m_MailPanel.transform.Find ("contents/DataTitle").GetComponent<UILabel>().text = dateTime.ToString ("yyyy-MM-dd");
				m_MailPanel.transform.Find ("contents/TimeTitle").GetComponent<UILabel>().text = dateTime.ToString ("HH:mm:ss");
			} 
			else 
			{
				//设置无该邮件
				m_MailPanel.transform.Find ("contents/DataTitle").GetComponent<UILabel>().text = string.Empty;
				m_MailPanel.transform.Find ("contents/TimeTitle").GetComponent<UILabel>().text = string.Empty;
				
				m_MailPanel.transform.Find ("contents/contentTxt").GetComponent<UILabel>().text = string.Empty;
				
				m_MailPanel.transform.Find ("contents/styleTitle").GetComponent<UILabel>().text = string.Empty;
				
				//设置领取奖励按钮状态
				setExtractBtnState(0);
			}
		}
	}
	
	//发送读取新的邮件内容消息
	void readNewMailContent () 
	{
		if (m_MailPanel != null) 
		{
			// Sends the current mail id, then marks the mail read locally without waiting for a
			// reply.
			ClientSocketData.mail_Data.mailRead_Write.mailId = curReadId;

			ClientSocketData.mail_Data.mailRead_Write.Send ((short)ClientSocketData.MainType.MAIL,
			                                                (short)ClientSocketData.SubType.MAIL.MAIL_READ,
			                                                ClientSocketData.clientTcp_Game.clientTcp.writeCache);

			mailDic[curReadId].isRead = 2;
			
			GameObject _now_obj = m_ClearList.Find ( (GameObject item) => { return item.name == curReadId.ToString();} );

			// Recounts unread mail in the shared data, then refreshes the badges on the two other
			// views and on this panel.
			ClientSocketData.mail_Data.mailList_Read.RefreshNoSeeNum();
			
			MainScripts.GetAnchor.GetComponent<MainViewHandle>().refreshNewsBtnNoSeeMailNum();
			
			MainScripts.GetAnchor.GetComponent<IntelligenceViewHandle>().refreshNewsBtnNoSeeMailNum();
			
			freshNoSeeNum ();
			
			// No row may carry this id, in which case only the counts change.
			if (_now_obj != null) {
				_now_obj.transform.FindChild ("noSeeIcon").gameObject.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// 获取未读邮件数量
	/// </summary>
	void freshNoSeeNum () {
		if (m_MailPanel != null)
		{
			// The badge is hidden when the count is zero or less. Otherwise it shows the count
			// formatted by RegularizationValue.
			if(ClientSocketData.mail_Data.mailList_Read.noSeeNum > 0)
			{
				m_MailPanel.transform.Find ("contents/NoSee").gameObject.SetActive (true);
				
				m_MailPanel.transform.Find ("contents/NoSee/txt").GetComponent<UILabel>().text = ToolSet.RegularizationValue (ClientSocketData.mail_Data.mailList_Read.noSeeNum);
			}
			else{
				m_MailPanel.transform.Find ("contents/NoSee").gameObject.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// 选择邮件查看详细信息
	/// </summary>
	/// <param name="idx">Index.</param>
	void SeeMailClickHandle (int idx) 
	{
		// Clicking the mail already shown does nothing. Otherwise the highlight moves to idx and
		// the detail area redraws for it.
		if (idx != curReadId) 
		{
			setMailState (idx, true);

			curReadId = idx;

			refreshMailContent ();
		}
	}

	/// <summary>
	/// Clears the selectBg highlight on every row except idx, then sets idx's highlight to
	/// isSelect. Rows are matched by name, so an idx with no row only clears the others.
	/// </summary>
	void setMailState (int idx, bool isSelect) 
	{
		if (m_ClearList != null) 
		{
			if (m_ClearList != null) 
			{
				foreach (GameObject _obj in m_ClearList)
				{
					if (_obj.name != idx.ToString()) 
					{
						_obj.transform.FindChild ("bgs/selectBg").gameObject.SetActive (false);
					}
				}
			}

			GameObject nowSelectMail = m_ClearList.Find ( (GameObject item) => { return item.name == idx.ToString();} );

			if (nowSelectMail != null) 
			{
				nowSelectMail.transform.FindChild ("bgs/selectBg").gameObject.SetActive (isSelect);
			}
		}
	}

	
	/// <summary>
	/// 选中该邮件，标记选择
	/// </summary>
	/// <param name="idx">Index.</param>
	void SelectMailClickHandle (int idx) 
	{
		if (m_ClearList != null) 
		{
			// Toggles idx in selectMailList and its tick icon together, so the two stay in step.
			// Ids with no row are ignored.
			GameObject now_obj = m_ClearList.Find ( (GameObject item) => { return item.name == idx.ToString();} );

			if (now_obj != null) 
			{
				if (selectMailList.Contains (idx)) 
				{
					selectMailList.Remove (idx);

					now_obj.transform.FindChild ("SelectItem/selectIcon").gameObject.SetActive (false);
				}
				else{
					selectMailList.Add (idx);

					now_obj.transform.FindChild ("SelectItem/selectIcon").gameObject.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// 删除邮件
	/// </summary>
	void DeleteMailClickHandle () 
	{
		if (m_MailPanel != null) {
			if (selectMailList != null && selectMailList.Count > 0)
			{
				bool isNeedOk = false;

				// A ticked mail with goodState 1 still holds an unclaimed reward, so the player
				// must confirm before the delete is sent. The confirm window calls
				// DeleteMailOkHandle by name.
				foreach (int i in selectMailList)
				{
					if(mailDic[i] != null && mailDic[i].goodState == 1)
					{
						isNeedOk = true;
					}
				}

				if(isNeedOk)
				{
					MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowChooseTipWindow("领取并删除?","DeleteMailOkHandle", TipClickOk_Type.type_none, string.Empty, string.Empty);
				}
				else{
					DeleteMailOkHandle();
				
				}
			}
			else{
				// An empty or missing selection sends nothing and only shows a prompt.
				MainScripts.GetAnchor.GetComponent<NewsHandle>().ShowPrompt("删除邮件","请选择要删除的邮件", TipClickOk_Type.type_none, false);
			}
		}
	}



	/// <summary>
	/// Sends the ticked ids. The list is redrawn only when deleteMailReturn reports success.
	/// </summary>
	void DeleteMailOkHandle () {
		if (selectMailList != null)
		{
			foreach (int i in selectMailList)
			{
				// Each id is written to the log before the request goes out.
				Debug.LogError ("发送删除邮件mailId：" + i);
			}
		}
		else{
			Debug.LogError ("删除列表都没初始化。。。。");
		}

		// The writer gets a copy, so deleteMailReturn removes the ids sent even if the selection
		// changes while the delete is pending.
		ClientSocketData.mail_Data.mailDelete_Write.delList = new List<int> (selectMailList);

		ClientSocketData.mail_Data.mailDelete_Write.Send ((short)ClientSocketData.MainType.MAIL,
		                                                  (short)ClientSocketData.SubType.MAIL.MAIL_DELETE,
		                                                  ClientSocketData.clientTcp_Game.clientTcp.writeCache);
	}



	/// <summary>
	/// 删除邮件回调
	/// </summary>
	public void deleteMailReturn () {
		if (m_MailPanel != null) 
		{
			//删除本地，并刷新邮件列表
			if (ClientSocketData.mail_Data.mailDelete_Read.result == 0)
			{
				// The ids sent are removed only when the server returns result 0. If the delete
				// fails, the selection stays as it is.
				foreach (int i in ClientSocketData.mail_Data.mailDelete_Write.delList)
				{
					// Ids already missing from the local dictionary are skipped.
					if (mailDic.ContainsKey (i)){
						mailDic.Remove (i);
					}
				}
				
				// Ticks are cleared before the redraw so no removed id stays selected.
				// refreshMailList then picks a new current mail if the shown one was deleted.
				selectMailList.Clear ();
				
				refreshMailList ();
				
				// The unread count is recomputed after the deletions, and the badges on the other
				// two views are updated.
				ClientSocketData.mail_Data.mailList_Read.RefreshNoSeeNum();
				
				MainScripts.GetAnchor.GetComponent<MainViewHandle>().refreshNewsBtnNoSeeMailNum();
				
				MainScripts.GetAnchor.GetComponent<IntelligenceViewHandle>().refreshNewsBtnNoSeeMailNum();
			}
		}
	}

	/// <summary>
	/// 请求领取奖励点击处理。
	/// </summary>
	void getMailRewardClickHandle () 
	{
		if (m_MailPanel != null) 
		{
			//发送提取消息
			setExtractBtnState (2);
			
			ClientSocketData.mail_Data.mailExtract_Write.mailId = curReadId;
			
			ClientSocketData.mail_Data.mailExtract_Write.Send ((short)ClientSocketData.MainType.MAIL,
			                                                   (short)ClientSocketData.SubType.MAIL.MAIL_EXTRACT,
			                                                   ClientSocketData.clientTcp_Game.clientTcp.writeCache);
		}
	}
	
	/// <summary>
	/// 领取邮件附带资源回调
	/// </summary>
	public void MailExtractReturn () 
	{
		// On success only the local goodState changes, to 2. The button already shows as claimed
		// from getMailRewardClickHandle.
		if (ClientSocketData.mail_Data.mailExtract_Read.result == 0) 
		{
			if (mailDic.ContainsKey (ClientSocketData.mail_Data.mailExtract_Read.mailId)) {

				mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].goodState = 2;

				// For template id 3, rewards with resId 2 or 5 are reported to Umeng analytics.
				// For template ids 4, 8 and 9 only resId 2 is reported. Amounts come from
				// recourceList, the rewards drawn for the current mail.
				if(mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].baseId == 3)
				{
					foreach(Mail_Data.MailList_Read.RecourceItem recourceItem in recourceList)
					{
						if(recourceItem != null)
						{
							if(recourceItem.resId == 2)
							{
								//来源id(首次流失，30天，邮件，主线任务，支线任务，活动)
								Umeng.GA.Bonus("1113",1,recourceItem.num,Umeng.GA.BonusSource.Source10);
							}
							else if(recourceItem.resId == 5)
							{
								Umeng.GA.Bonus(recourceItem.num,Umeng.GA.BonusSource.Source9);
							}
						}
					}
				}
				else if(mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].baseId == 4 
				        || mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].baseId == 8
				        || mailDic[ClientSocketData.mail_Data.mailExtract_Read.mailId].baseId == 9)
				{
					foreach(Mail_Data.MailList_Read.RecourceItem recourceItem in recourceList)
					{
						if(recourceItem != null && recourceItem.resId == 2)
						{
							//来源id(首次流失，30天，邮件，主线任务，支线任务，活动)
							Umeng.GA.Bonus("1004",1,recourceItem.num,Umeng.GA.BonusSource.Source10);
						}
					}
				}
			} 
		} 
		else
		{
			// 领取失败: 按钮恢复可领取
			refreshMailContent ();
		}
	}
	
	/// <summary>
	/// 设置领取奖励按钮状态
	/// </summary>
	/// <param name="state">State.</param>
	void setExtractBtnState (int state) 
	{
		//设置领取按钮状态
		if(state > 0)
		{
			// States 3 and 4 show only a VIP button, and other positive values show the claim
			// button with the reward strip. A negative state matches no branch and changes
			// nothing.
			if(state == 3)
			{
				m_MailPanel.transform.FindChild ("contents/getBtn").gameObject.SetActive(false);

				m_MailPanel.transform.FindChild ("contents/RewardPanel").gameObject.SetActive(false);

				m_MailPanel.transform.FindChild("contents/VipRenewBtn").gameObject.SetActive(true);

				m_MailPanel.transform.FindChild ("contents/VipOpenBtn").gameObject.SetActive(false);

			}
			else if(state == 4)
			{
				m_MailPanel.transform.FindChild ("contents/getBtn").gameObject.SetActive(false);
				
				m_MailPanel.transform.FindChild ("contents/RewardPanel").gameObject.SetActive(false);

				m_MailPanel.transform.FindChild ("contents/VipOpenBtn").gameObject.SetActive(true);
				
				m_MailPanel.transform.FindChild("contents/VipRenewBtn").gameObject.SetActive(false);
			}
			else{

				m_MailPanel.transform.FindChild ("contents/getBtn").gameObject.SetActive(true);
				
				m_MailPanel.transform.FindChild ("contents/RewardPanel").gameObject.SetActive(true);

				m_MailPanel.transform.FindChild("contents/VipRenewBtn").gameObject.SetActive(false);

				m_MailPanel.transform.FindChild("contents/VipOpenBtn").gameObject.SetActive(false);

				// The reward list is rebuilt from the current mail's items, skipping nulls. This
				// needs curReadId to be a key in mailDic.
				if( recourceList == null)
				{
					recourceList = new List<Mail_Data.MailList_Read.RecourceItem>();
				}
				
				recourceList.Clear();
				
				foreach(Mail_Data.MailList_Read.RecourceItem recourceItem in mailDic[curReadId].recourceList)
				{
					if(recourceItem != null)
					{
						recourceList.Add(recourceItem);
					}
				}

				if(recourceList != null && recourceList.Count > 0)
				{	
					GameObject newRewardObj = null;
				
					int count = 0;
				
					foreach(Mail_Data.MailList_Read.RecourceItem recourceItem in recourceList)
					{
						if(recourceItem != null)
						{
							// Reward n reuses pool entry n, or a clone is placed 140 units right
							// per step. The third icon (count 2) sits 280 units right of the
							// template.
							if(count < m_rewardList.Count)
							{
								newRewardObj = m_rewardList[count];
							}
							else
							{
								newRewardObj = Instantiate(rewardObj) as GameObject;
								
								newRewardObj.transform.parent = rewardObj.transform.parent;
								
								newRewardObj.transform.localPosition = new Vector3(rewardObj.transform.localPosition.x + count * 140, rewardObj.transform.localPosition.y,0);
								
								newRewardObj.transform.localScale = Vector3.one;
								
								m_rewardList.Add(newRewardObj);
							}

							newRewardObj.SetActive(true);

							newRewardObj.transform.FindChild("rewardTxt").GetComponent<UILabel>().text = "X"+ToolSet.RegularizationValue(recourceItem.num);

							if(recourceItem.resId > 0)
							{
								// resId is 1-based, so resId 1 uses iconStrArr[0]. A resId of 0 or
								// less keeps whatever sprite the pooled icon already had.
								newRewardObj.transform.FindChild("icon").GetComponent<UISprite>().spriteName = iconStrArr[recourceItem.resId-1];
							}

							count ++;
						}
					}

					// Spare reward icons from an earlier mail with more rewards are hidden, not
					// destroyed.
					if(m_rewardList.Count > count)
					{
						for(int i=count;i<m_rewardList.Count;i++)
						{
							GameObject _rewardObj = m_rewardList[i];
							
							_rewardObj.SetActive(false);
						}
					}
				
					// The strip background is 259 wide for two or more rewards and 192 for one.
					// With none it keeps its last size.
					if(count > 1)
					{
						m_MailPanel.transform.FindChild("contents/RewardPanel/bg").GetComponent<UISprite>().SetDimensions(259,34);
					}
					else if(count == 1)
					{
						m_MailPanel.transform.FindChild("contents/RewardPanel/bg").GetComponent<UISprite>().SetDimensions(192,34);
					}
				}

				// Only goodState 1 leaves the button clickable. Every other positive state, such
				// as 2 after a claim, shows it disabled.
				if(state == 1)
				{
					//未领取
					m_MailPanel.transform.FindChild ("contents/getBtn").GetComponent<BoxCollider>().enabled = true;
					
					m_MailPanel.transform.FindChild ("contents/getBtn/bg").GetComponent<UISprite>().spriteName = "g_Button1";
					
					m_MailPanel.transform.FindChild ("contents/getBtn/txt").GetComponent<UILabel>().text = " 领 取";
				}
				else {
					//是否领取 1：未领取 2：成功领取 3;未提交附件 4：已领取已删除
					m_MailPanel.transform.FindChild ("contents/getBtn").GetComponent<BoxCollider>().enabled = false;

					m_MailPanel.transform.FindChild ("contents/getBtn/bg").GetComponent<UISprite>().spriteName = "g_Button2";

					m_MailPanel.transform.FindChild ("contents/getBtn/txt").GetComponent<UILabel>().text = "已领取";
				}
			}
		}
		else if(state == 0)
		{
			//没有附件
			m_MailPanel.transform.FindChild ("contents/getBtn").gameObject.SetActive(false);

			m_MailPanel.transform.FindChild ("contents/RewardPanel").gameObject.SetActive(false);

			// The VIP buttons are hidden too, so moving away from a template 14 or 15 mail leaves
			// no VIP button showing.
			m_MailPanel.transform.FindChild("contents/VipRenewBtn").gameObject.SetActive(false);

			m_MailPanel.transform.FindChild("contents/VipOpenBtn").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 全选或取消全选
	/// </summary>
	void SelectAllBtnClickHandle () 
	{
		if (m_MailPanel != null) 
		{
			// The header tick's visibility is the select-all state. If it is visible, this click
			// clears everything; if it is hidden, every mail is selected.
			bool isSelect = m_MailPanel.transform.FindChild ("contents/SelectAllBtn/selectIcon").gameObject.activeSelf;
			
			m_MailPanel.transform.FindChild ("contents/SelectAllBtn/selectIcon").gameObject.SetActive (!isSelect);
			
			if (isSelect) {
				// Ticks change on every pooled row, hidden rows included.
				foreach (GameObject _obj in m_ClearList)
				{
					_obj.transform.FindChild ("SelectItem/selectIcon").gameObject.SetActive (false);
				}
				
				selectMailList.Clear ();
			}
			else{
				
				foreach (GameObject _obj in m_ClearList)
				{
					_obj.transform.FindChild ("SelectItem/selectIcon").gameObject.SetActive (true);
				}
				
				selectMailList.Clear ();
				
				// The selection is refilled from the dictionary's mail ids, not from the rows.
				foreach (Mail_Data.MailList_Read.MailItem mailItem in mailDic.Values)
				{
					selectMailList.Add (mailItem.mailId);
				}
				
				
			}
		}
	}

	/// <summary>
	/// Destroys every pooled clone and then the panel. curReadId is reset so the next open picks
	/// the first mail, and m_MailPanel is nulled so OpenMailHandle can load again.
	/// </summary>
	public void MailPanelCloseBtnClick () {
		
		if (m_ClearList != null)
		{
			foreach(GameObject _obj in m_ClearList)
			{
				Destroy(_obj);
			}
			
			m_ClearList.Clear();
		}
		
		if (m_rewardList != null)
		{
			foreach(GameObject _obj in m_rewardList)
			{
				Destroy (_obj);
			}
			
			m_rewardList.Clear ();
		}
		
		curReadId = -1;
		
		// Pools are emptied first, so no later redraw reuses a destroyed row or icon.
		LoadingResourceType.DestoryObject (m_MailPanel);
		
		m_MailPanel = null;
	}

}
