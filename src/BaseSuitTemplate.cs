/*
 * Holds one row of a clothing table: type, level, probability and fan influence as integers, with
 * parameter, cost, music and descriptions kept as raw strings.
 */
using UnityEngine;
/// <summary>
/// No code in this class splits the string columns into numbers.
/// </summary>
public class BaseSuitTemplate
{
	//类型ID
	[ColumnMapping("id")]
	public int m_Id;						
	//服饰类型
	[ColumnMapping("type")]
	public int m_type;						
	//等级
	[ColumnMapping("lv")]
	public int m_lv;						
	//可能概率
	[ColumnMapping("probability")]
	public int m_probability;				
	//粉丝影响值
	[ColumnMapping("influence")]
	public int m_influence;					
	//属性
	[ColumnMapping("parameter")]
	public string m_parameter;				
	//制造成本
	[ColumnMapping("cost")]
	public string m_cost;					
	//音乐
	[ColumnMapping("music")]
	public string m_music;					
	//铺货影响类型
	[ColumnMapping("attributechange")]
	public int m_attributechange;			
	//描述
	[ColumnMapping("des")]
	public string m_des;					
	//升级特效
	[ColumnMapping("nextdes")]
	public string m_nextdes;				
}
