/*
 * Data holder of 21 ColumnMapping fields, twelve ints and nine strings; short column names such as
 * mwrap, av, gsourt and getg are used as they stand, and each field copies its column name with an
 * m_ prefix.
 */
using UnityEngine;
public class BaseItemTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("subtype")]
    public int m_subtype;
    [ColumnMapping("suit")]
    public int m_suit;
    [ColumnMapping("valuelv")]
    public int m_valuelv;
    [ColumnMapping("rank")]
    public int m_rank;
    [ColumnMapping("relv")]
    public int m_relv;
    [ColumnMapping("mwrap")]
    public int m_mwrap;
    [ColumnMapping("av")]
    public int m_av;
    [ColumnMapping("gbutton")]
    public int m_gbutton;
    [ColumnMapping("gsourt")]
    public string m_gsourt;
    [ColumnMapping("gstaff")]
    public int m_gstaff;
    [ColumnMapping("getg")]
    public string m_getg;
    [ColumnMapping("salep")]
    public int m_salep;
    /// <summary>
    /// baseproperty, cultivate and refine are plain strings, so whatever structure their values
    /// have is not fixed by this class.
    /// </summary>
    [ColumnMapping("baseproperty")]
    public string m_baseproperty;
    [ColumnMapping("cultivate")]
    public string m_cultivate;
    [ColumnMapping("refine")]
    public string m_refine;
    [ColumnMapping("tips1")]
    public string m_tips1;
    [ColumnMapping("tips2")]
    public string m_tips2;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("icon")]
    public string m_icon;
}
