using System;
/// <summary>
/// Names the table column whose cells CsvImporter puts into the field.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ColumnMappingAttribute : Attribute
{
    public string columnName;

    public ColumnMappingAttribute(string columnName)
    {
        this.columnName = columnName;
    }
}
