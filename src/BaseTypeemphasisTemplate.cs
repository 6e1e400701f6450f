/*
 * Holds one row of a genre emphasis table: three rank values, a type and theme, and four
 * requirement strings that countListHandle turns into integer lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseTypeemphasisTemplate
{
	//ID
	[ColumnMapping("id")]
	public int m_Id;						
	//1级推荐
	[ColumnMapping("rank1")]
	public int m_rank1;						
	//2级推荐
	[ColumnMapping("rank2")]
	public int m_rank2;						
	//3级推荐
	[ColumnMapping("rank3")]
	public int m_rank3;						
	//类型
	[ColumnMapping("type")]
	public int m_type;						
	//题材
	[ColumnMapping("theme")]
	public int m_theme;						
	//策划要求
	[ColumnMapping("scheme")]
	public string m_scheme;					
	//美工要求
	[ColumnMapping("art")]
	public string m_art;					
	//流程开发
	[ColumnMapping("procedure")]
	public string m_procedure;				
	//推广部门
	[ColumnMapping("popularize")]
	public string m_popularize;				
	//游戏效果
	[ColumnMapping("game")]
	public string m_game;					
	/// <summary>
	/// These four lists have no column mapping and stay null until countListHandle fills each with
	/// exactly three integers.
	/// </summary>
	public List<int> schemeList;
	public List<int> artList;
	public List<int> procedureList;
	public List<int> popularizeList;
	/// <summary>
	/// Safe to call repeatedly in the sense that each list is created on first use and cleared
	/// before refilling, so values never pile up across calls.
	/// </summary>
	public void countListHandle()
	{
		if(schemeList == null)
		{
			schemeList = new List<int>();
		}
		schemeList.Clear();
		
		if(artList == null)
		{
			artList = new List<int>();
		}
		artList.Clear();

		if(procedureList == null)
		{
			procedureList = new List<int>();
		}
		procedureList.Clear();
		
		if(popularizeList == null)
		{
			popularizeList = new List<int>();
		}
		popularizeList.Clear();
		
		string[] temps = null;
		
		// Drops the first and last characters and splits on the full-width comma, so "[4，5，6]"
		// gives 4, 5, 6. A null or too-short string, fewer than three parts, or a non-integer part
		// throws; extra parts are ignored.
		temps = m_scheme.Substring(1, m_scheme.Length-2).Split('，');
		schemeList.Add(int.Parse(temps[0]));
		schemeList.Add(int.Parse(temps[1]));
		schemeList.Add(int.Parse(temps[2]));
		temps = m_art.Substring(1, m_art.Length-2).Split('，');
		artList.Add(int.Parse(temps[0]));
		artList.Add(int.Parse(temps[1]));
		artList.Add(int.Parse(temps[2]));
		temps = m_procedure.Substring(1, m_procedure.Length-2).Split('，');
		procedureList.Add(int.Parse(temps[0]));
		procedureList.Add(int.Parse(temps[1]));
		procedureList.Add(int.Parse(temps[2]));
		temps = m_popularize.Substring(1, m_popularize.Length-2).Split('，');
		popularizeList.Add(int.Parse(temps[0]));
		popularizeList.Add(int.Parse(temps[1]));
		popularizeList.Add(int.Parse(temps[2]));
	}
}
