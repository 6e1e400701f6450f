/*
 * Data holder of ColumnMapping fields only; open, cd, killcd, sustain, cost and goal are ints,
 * while name, target, the playernum and getrate columns, change, des and icon are strings.
 */
using UnityEngine;

public class  BasePvpSkillTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
	[ColumnMapping("target")]
    public string m_target;
    [ColumnMapping("open")]
    public int m_open;
    [ColumnMapping("cd")]
    public int m_cd;
	[ColumnMapping("killcd")]
    public int m_killcd;
	[ColumnMapping("sustain")]
    public int m_sustain;
	[ColumnMapping("cost")]
    public int m_cost;
	/// <summary>
	/// Column names run playernum, then playersnum, playersnum2 and playersnum3, with getrate,
	/// getrate1 and getrate2 between them; each field copies its column's spelling.
	/// </summary>
	[ColumnMapping("playernum")]
    public string m_playernum;
    [ColumnMapping("getrate")]
    public string m_getrate;	
	[ColumnMapping("playersnum")]
    public string m_playersnum;
	[ColumnMapping("getrate1")]
    public string m_getrate1;
	[ColumnMapping("playersnum2")]
    public string m_playersnum2;
	[ColumnMapping("getrate2")]
    public string m_getrate2;
	[ColumnMapping("playersnum3")]
    public string m_playersnum3;
	[ColumnMapping("change")]
    public string m_change;
	[ColumnMapping("des")]
    public string m_des;
	[ColumnMapping("icon")]
    public string m_icon;
	[ColumnMapping("goal")]
    public int m_goal;
}
