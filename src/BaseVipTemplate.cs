/*
 * Holds one VIP text row: a short description plus separate non-VIP and VIP texts.
 */
using UnityEngine;
public class BaseVipTemplate
{
	//VIP描述
	[ColumnMapping("id")]
	public int m_Id;						
	//精简
	[ColumnMapping("description")]
	public string m_description;			
	//非vip
	[ColumnMapping("pri_description")]
	public string m_pri_description;		
	//vip
	[ColumnMapping("vip_description")]
	public string m_vip_description;		
}
