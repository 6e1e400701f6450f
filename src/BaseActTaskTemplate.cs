/*
 * Data holder with no methods: every field names its column through ColumnMapping, and all are
 * ints except m_description, so the level, value and reward columns must hold whole numbers.
 */
using UnityEngine;
public class BaseActTaskTemplate
{
    [ColumnMapping("id")]
    public int m_Id;

    [ColumnMapping("level")]
    public int m_level;
    [ColumnMapping("description")]
    public string m_description;
    [ColumnMapping("type")]
    public int m_type;
    [ColumnMapping("value")]
    public int m_value;

    [ColumnMapping("money")]
    public int m_money;

    [ColumnMapping("diamond")]
    public int m_diamond;

    [ColumnMapping("energy")]
    public int m_energy;

    [ColumnMapping("maxvalue")]
    public int m_maxvalue;

    [ColumnMapping("cumulative")]
    public int m_cumulative;
}
