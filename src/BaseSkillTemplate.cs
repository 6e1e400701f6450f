/*
 * Data holder of 34 ColumnMapping fields and no methods, 14 ints and 20 strings; the columns
 * system through represent are strings here, whereas BaseStaffTemplate maps columns of the same
 * names, such as story, math and engine, to ints, so values from the two cannot be used
 * interchangeably without conversion.
 */
using UnityEngine;
public class BaseSkillTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("grade")]
    public int m_grade;
    [ColumnMapping("lv")]
    public int m_lv;
    [ColumnMapping("icon")]
    public string m_icon;
    [ColumnMapping("tips")]
    public string m_tips;
    [ColumnMapping("target")]
    public int m_target;
    [ColumnMapping("system")]
    public string m_system;
    [ColumnMapping("math")]
    public string m_math;
    [ColumnMapping("story")]
    public string m_story;
    [ColumnMapping("role")]
    public string m_role;
    [ColumnMapping("action")]
    public string m_action;
    [ColumnMapping("effect")]
    public string m_effect;
    /// <summary>
    /// The columns here are stabilization and efficiency, spelled out, while BaseStaffTemplate uses
    /// the shorter stabi and effic.
    /// </summary>
    [ColumnMapping("stabilization")]
    public string m_stabilization;
    [ColumnMapping("efficiency")]
    public string m_efficiency;
    [ColumnMapping("engine")]
    public string m_engine;
    [ColumnMapping("media")]
    public string m_media;
    [ColumnMapping("activity")]
    public string m_activity;
    [ColumnMapping("represent")]
    public string m_represent;
    [ColumnMapping("outburst")]
    public int m_outburst;
    [ColumnMapping("challenge")]
    public int m_challenge;
    [ColumnMapping("theme")]
    public int m_theme;
    [ColumnMapping("gtype")]
    public int m_gtype;
    /// <summary>
    /// fun, picture, stability, fans and research are strings too, while the columns after them,
    /// interview to experience, are ints.
    /// </summary>
    [ColumnMapping("fun")]
    public string m_fun;
    [ColumnMapping("picture")]
    public string m_picture;
    [ColumnMapping("stability")]
    public string m_stability;
    [ColumnMapping("fans")]
    public string m_fans;
    [ColumnMapping("research")]
    public string m_research;
    [ColumnMapping("interview")]
    public int m_interview;
    [ColumnMapping("report")]
    public int m_report;
    [ColumnMapping("insane")]
    public int m_insane;
    [ColumnMapping("channel")]
    public int m_channel;
    [ColumnMapping("experience")]
    public int m_experience;
    
}
