/*
 * Maps a type ID to a name and a model image name.
 */
using UnityEngine;
public class BaseTypemodelTemplate
{
	//类
	[ColumnMapping("id")]
	public int m_Id;						
	//名称
	[ColumnMapping("name")]
	public string m_name;					
	//图片
	[ColumnMapping("model")]
	public string m_model;					
}
