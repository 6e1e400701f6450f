/*
 * Holds one step of a teaching sequence: speech type and timing, dialogue, arrow settings, and the
 * names of UI elements to show, click, wait for or close.
 */
using UnityEngine;
/// <summary>
/// Rows with the same teachid are told apart by step. m_delay is the only float column and, per its
/// own comment, counts seconds before the next step.
/// </summary>
public class BaseTeachTemplate
{
	//ID
	[ColumnMapping("id")]
	public int m_Id;						
	//教学ID
	[ColumnMapping("teachid")]
	public int m_teachid;					
	//教学步骤
	[ColumnMapping("step")]
	public int m_step;						
	//说话类型
	[ColumnMapping("type")]
	public int m_type;						
	//说话时机
	[ColumnMapping("opportunity")]
	public int m_opportunity;				
	//台词
	[ColumnMapping("dialogue")]
	public string m_dialogue;				
	//说话框移动
	[ColumnMapping("talkMove")]
	public int m_talkMove;					
	//小黄人发声
	[ColumnMapping("shutup")]
	public int m_shutup;					
	//箭头朝向
	[ColumnMapping("arrd")]
	public int m_arrd;						
	//箭头选中
	[ColumnMapping("arrw")]
	public string m_arrw;					
	//界面元素出现?
	[ColumnMapping("ShowObj")]
	public string m_ShowObj;				
	//界面元素
	[ColumnMapping("click")]
	public string m_click;					
	//框
	[ColumnMapping("way")]
	public string m_way;					
	//等待的名称
	[ColumnMapping("sendObj")]
	public string m_sendObj;				
	//关闭的界面
	[ColumnMapping("closeObj")]
	public string m_closeObj;				
	//延迟时间.事件执行后过几秒钟进入下步
	[ColumnMapping("delay")]
	public float m_delay;					
	//强引导是否出现
	[ColumnMapping("parameter")]
	public int m_parameter;					
	//战斗演示效果
	[ColumnMapping("effect")]
	public string m_effect;					
	//位置选择
	[ColumnMapping("position")]
	public string m_position;				
}
