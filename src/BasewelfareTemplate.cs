/*
 * Holds one welfare row: its name, type and number of uses.
 */
using UnityEngine;
public class BasewelfareTemplate
{
	//福利
	[ColumnMapping("id")]
	public int m_Id;						
	//名称
	[ColumnMapping("name")]
	public string m_name;					
	//类型
	[ColumnMapping("type")]
	public int m_type;						
	//次数
	[ColumnMapping("amount")]
	public int m_amount;					
}
