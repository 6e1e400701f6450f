/*
 * Data holder of 36 ColumnMapping fields and no methods: 26 ints and 10 strings. The columns story
 * through represent are ints here, while BaseSkillTemplate maps columns of the same names to
 * strings.
 */
using UnityEngine;
public class BaseStaffTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("title")]
    public string m_title;
    [ColumnMapping("model")]
    public string m_model;
    [ColumnMapping("head")]
    public string m_head;
    [ColumnMapping("source")]
    public int m_source;
    [ColumnMapping("grade")]
    public int m_grade;
    [ColumnMapping("character")]
    public string m_character;
    [ColumnMapping("master")]
    public int m_master;
    [ColumnMapping("type")]
    public int m_type;//职位
    /// <summary>
    /// The column initialexp maps to m_Initialexp, capitalised unlike the other fields.
    /// </summary>
    [ColumnMapping("initialexp")]
    public int m_Initialexp;
    /// <summary>
    /// lvone, lvtwo and lvthree are three separate int columns, not an array.
    /// </summary>
    [ColumnMapping("lvone")]
    public int m_lvone;
    [ColumnMapping("lvtwo")]
    public int m_lvtwo;
    [ColumnMapping("lvthree")]
    public int m_lvthree;
    [ColumnMapping("charm")]
    public int m_charm;
    [ColumnMapping("temp")]
    public int m_temp;
    [ColumnMapping("wisdom")]
    public int m_wisdom;
    [ColumnMapping("story")]
    public int m_story;
    [ColumnMapping("math")]
    public int m_math;
    [ColumnMapping("system")]
    public int m_system;
    [ColumnMapping("role")]
    public int m_role;
    [ColumnMapping("action")]
    public int m_action;
    [ColumnMapping("effect")]
    public int m_effect;
    [ColumnMapping("stabi")]//稳定性
    public int m_stabi;
    [ColumnMapping("effic")]//效率
    public int m_effic;
    [ColumnMapping("engine")]//引擎
    public int m_engine;
    [ColumnMapping("media")]//报道
    public int m_media;
    [ColumnMapping("activity")]//活跃度
    public int m_activity;
    [ColumnMapping("represent")]//代表性
    public int m_represent;
    [ColumnMapping("talk")]
    public string m_talk;
    [ColumnMapping("intro")]
    public string m_intro;
    [ColumnMapping("phrase")]
    public string m_phrase;
    /// <summary>
    /// skillnum and addprice are strings, unlike price which is an int, so their text is left as is
    /// by this class.
    /// </summary>
    [ColumnMapping("skillnum")]
    public string m_skillnum; 
    [ColumnMapping("resourcetype")]
    public int m_resourcetype;
    [ColumnMapping("price")]
    public int m_price;
    [ColumnMapping("addprice")]
    public string m_addprice;
}
