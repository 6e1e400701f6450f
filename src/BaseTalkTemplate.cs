/*
 * Holds one talk row: a scene number with its question and praise text.
 */
using UnityEngine;
public class BaseTalkTemplate
{
	//ID
	[ColumnMapping("id")]
	public int m_Id;						
	//场景
	[ColumnMapping("scene")]
	public int m_scene;						
	//提问
	[ColumnMapping("ask")]
	public string m_ask;					
	//赞扬
	[ColumnMapping("answer")]
	public string m_answer;					
}
