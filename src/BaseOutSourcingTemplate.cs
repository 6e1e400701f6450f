/*
 * Data holder with text company, description, resource and parameter columns and int cash, diamond
 * and power columns, each tied by ColumnMapping.
 */
using UnityEngine;
public class BaseOutSourcingTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("company")]
    public string m_company;
    [ColumnMapping("description")]
    public string m_description;
    [ColumnMapping("resource")]
    public string m_resource;
    [ColumnMapping("parameter")]
    public string m_parameter;
    [ColumnMapping("cash")]
    public int m_cash;
    [ColumnMapping("diamond")]
    public int m_diamond;
    [ColumnMapping("power")]
    public int m_power;
}
