/*
 * Data holder of 19 ColumnMapping fields and no methods; eleven are ints, while name, parameter2,
 * parametertype, cost, resource, icon, description and music are strings, so those columns may
 * carry free text.
 */
using UnityEngine;
public class BaseIncidentTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("judgetime")]
    public int m_judgetime;
    [ColumnMapping("showtime")]
    public int m_showtime;
    [ColumnMapping("condition")]
    public int m_condition;
    [ColumnMapping("parameter1")]
    public int m_parameter1;
    [ColumnMapping("probability")]
    public int m_probability;
    [ColumnMapping("influence")]
    public int m_influence;
    /// <summary>
    /// Unlike parameter1, an int, parameter2 is a string, as is parametertype beside it.
    /// </summary>
    [ColumnMapping("parameter2")]
    public string m_parameter2;
    [ColumnMapping("parametertype")]
    public string m_parametertype;

    [ColumnMapping("operation")]
    public int m_operation;

    /// <summary>
    /// cost is a string here, while the cost columns in other templates of this set map to ints.
    /// </summary>
    [ColumnMapping("cost")]
    public string m_cost;

    [ColumnMapping("once")]
    public int m_once;
    
    [ColumnMapping("resource")]
    public string  m_resource;
    
    [ColumnMapping("icon")]
    public string m_icon;
    
    [ColumnMapping("description")]
    public string m_description;

    [ColumnMapping("music")]
    public string m_music;

    [ColumnMapping("banner")]
    public int m_banner;
    
}
