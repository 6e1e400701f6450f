/*
 * Int id plus four string fields, one to four, each tied to a same-named column.
 */
using UnityEngine;

public class BasePvpAwardTemplate
{
    [ColumnMapping("id")]
    public int m_Id;
    [ColumnMapping("one")]
    public string m_one;
	[ColumnMapping("two")]
    public string m_two;
	[ColumnMapping("three")]
    public string m_three;
	[ColumnMapping("four")]
    public string m_four;
}
