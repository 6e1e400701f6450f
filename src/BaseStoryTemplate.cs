/*
 * Holds one row of a story dialogue table: the story and step it belongs to, plus the speaker's
 * name, image, image side and line.
 */
using UnityEngine;
public class BaseStoryTemplate
{
	//ID
	[ColumnMapping("id")]
	public int m_Id;						
	//剧情ID
	[ColumnMapping("storyid")]
	public int m_storyid;					
	//剧情步骤
	[ColumnMapping("step")]
	public int m_step;						
	//角色名称
	[ColumnMapping("name")]
	public string m_name;					
	//图片
	[ColumnMapping("resource")]
	public string m_resource;				
	//图片位置
	[ColumnMapping("side")]
	public int m_side;						
	//台词
	[ColumnMapping("talk")]
	public string m_talk;					
}
