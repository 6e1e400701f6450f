/*
 * Shows an invite panel for sharing and records which achievement or feature is being shared. The
 * panel is created on the first OpenShareView call and destroyed by CloseShareView. ShareResult
 * turns a status string into a printed success or failure message. Sina and WeChat share entry
 * points are declared as native functions from the statically linked "__Internal" library.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

//利用社区，分享
public class Share : MonoBehaviour {

	public enum ShareType
	{
		InviteFriend ,//邀请好友
		SeniorStaff , //招聘大师级员工
		GoldStaff , //招聘黄金级员工
		PlatinicStaff , //招聘白金级员工
		HalfMillionSalas ,//50w 资产
		OneMillionSalas , //100w 资产
		FiveMillionSalas , //500w 资产
		TenMillionSalas, //1000w 资产
		Competetion , //达到3位数扫地
		PlatinicGame , //达到4位数扫地
		ChefGame , //达到5位数扫地
		GodGame , //达到6位数扫地
		Queue,//队列
		Rank//排行
		
	}

	#region  外部引用
	//从Object-C引用
	[DllImport("__Internal",EntryPoint="_SinaShare")]
	private static extern void _SinaShare(string description);
	
	//从Object-C引用  
	[DllImport("__Internal",EntryPoint="_WeChatShare")]
	private static extern void _WeChatShare(string title,string description,string url);

	#endregion

	#region 变量

	private GameObject m_invitePanel;

	private ShareType shareType;

	#endregion 变量

	#region 开发入口

	void Start () {
	}
	
	#region 显示分享面板
	public void OpenShareView(ShareType type)
	{
		// The panel is loaded only while the field is null, so a repeated open reuses the existing
		// panel and only updates shareType.
		if(m_invitePanel == null)
		{
			//加载分享页面
			if(MainScripts.isEditor)
			{
				LoadingResourceType.GetResourceLoad(out m_invitePanel,"Windows/FriendView/invitePanel",MainScripts.GetAnchor.transform,true);
			}
			else
			{
				m_invitePanel = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().InstanceObject("invitePanel",
				                                MainScripts.GetAnchor.transform,Resource_Type.Resource_Windows,true);
			}
		}
		// This is set on every call, so the last type requested wins even when the panel already
		// existed.
		shareType = type;
	}
	#endregion 显示分享面板

	#region 调用分享
	//调用新浪分享
	private void SinaShare()
	{
		
	}
	//调用微信分享
	private void WeChatShare()
	{
		
	}

	#endregion
	#region 关闭页面
	private void CloseShareView()
	{
		LoadingResourceType.DestoryObject(m_invitePanel);
	}
	#endregion 关闭页面

	#region 分享回调
	private void ShareResult(string status)
	{
		// Only "1" and "0" are recognised; any other status, including null, prints nothing.
		if(status == "1")
		{//分享失败
			print ("share fail :");
		}
		else if(status == "0")
		{//分享成功
			print ("share succuss :");
		}

	}
	#endregion 分享回调
	#endregion 开发入口
}
