/*
 * Holds one row of a task table. It covers chapter, grade, type, theme, play mode and parameter,
 * and fan gain. It also holds display strings, cash, experience and diamond rewards, and energy
 * cost. Its links point to a story, a teaching sequence and an interface.
 */
using UnityEngine;
/// <summary>
/// The storyid and teachid columns share their names with fields of BaseStoryTemplate and
/// BaseTeachTemplate.
/// </summary>
public class BaseTaskTemplate
{
	//ID
	[ColumnMapping("id")]
	public int m_Id;						
	//任务章节
	[ColumnMapping("section")]
	public int m_section;					
	//任务等级
	[ColumnMapping("grade")]
	public int m_grade;						
	//任务类型
	[ColumnMapping("type")]
	public int m_type;						
	//任务对象
	[ColumnMapping("theme")]
	public int m_theme;						
	//任务玩法
	[ColumnMapping("gametype")]
	public int m_gametype;					
	//任务参数
	[ColumnMapping("parameter")]
	public int m_parameter;					
	//粉丝数增长
	[ColumnMapping("add")]
	public int m_add;						
	//任务图标
	[ColumnMapping("taskicon")]
	public string m_taskicon;				
	//任务称呼
	[ColumnMapping("role")]
	public string m_role;					
	//任务演出
	[ColumnMapping("performance")]
	public string m_performance;			
	//目标描述
	[ColumnMapping("targetdes")]
	public string m_targetdes;				
	//目标引导
	[ColumnMapping("tooltip")]
	public string m_tooltip;				
	//铜币奖励
	[ColumnMapping("rewardcash")]
	public int m_rewardcash;				
	//经验奖励
	[ColumnMapping("rewardexp")]
	public int m_rewardexp;					
	//钻石奖励
	[ColumnMapping("rewarddiamond")]
	public int m_rewarddiamond;				
	//能量消耗
	[ColumnMapping("power")]
	public int m_power;						
	//剧情
	[ColumnMapping("storyid")]
	public int m_storyid;					
	//教学
	[ColumnMapping("teachid")]
	public int m_teachid;					
	//界面跳转
	[ColumnMapping("interface")]
	public int m_interface;					
}
