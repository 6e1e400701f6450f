/*
 * Only some fields carry ColumnMapping; m_type1, m_type2, m_theme1 to m_theme3, m_portion,
 * m_profit and m_isBuy have no column tag beside them.
 */
using System;
using UnityEngine;
public class BaseChanelTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("name")]
    public string m_name;
    [ColumnMapping("icon")]
    public string m_icon;
    [ColumnMapping("type")]
    public string m_type;
    public int m_type1;
    public int m_type2;
    public int m_theme1;
    public int m_theme2;
    public int m_theme3;
    [ColumnMapping("theme")]
    public string m_theme;
    [ColumnMapping("sales")]
    public int m_sales;
    [ColumnMapping("costcash")]
    public int m_costcash;
    [ColumnMapping("usecost")]
    public int m_usecost;
    /// <summary>
    /// Int16 holds -32768 to 32767 and m_isBuy, a byte, 0 to 255, narrower ranges than the int
    /// fields.
    /// </summary>
    public Int16 m_portion;
    public Int16 m_profit;
    public byte m_isBuy;
}
