/*
 * Holds one row of a genre expansion table: type, name, unlock value, opening level, task and cash
 * price.
 */
using UnityEngine;
public class BaseTypeexpandTemplate
{
	//序号
	[ColumnMapping("id")]
	public int m_Id;						
	//类
	[ColumnMapping("type")]
	public int m_type;						
	//名称
	[ColumnMapping("name")]
	public string m_name;					
	//影响值
	[ColumnMapping("unlock")]
	public int m_unlock;					
	//等级
	[ColumnMapping("openlv")]
	public int m_openlv;					
	//任务
	[ColumnMapping("task")]
	public int m_task;						
	//价格
	[ColumnMapping("costcash")]
	public int m_costcash;					
	public int m_portion;
}
