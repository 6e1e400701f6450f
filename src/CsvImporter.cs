using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
/// <summary>
/// Reads a design table (UTF-8): a header row of column names, then one row per entry, cells split
/// by the ASCII comma. Each cell goes into the field whose ColumnMapping names its column; lists
/// inside a cell use the full-width comma '，' and are left to the templates. Blank lines are skipped.
/// </summary>
public class CsvImporter
{
    public static T[] Parser<T>(byte[] bytes)
    {
        string text = Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        List<T> rows = new List<T>();
        FieldInfo[] fields = null;
        foreach (string line in text.Split('\n'))
        {
            if (line.Trim().Length == 0)
                continue;
            string[] cells = line.TrimEnd('\r').Split(',');
            if (fields == null)
            {
                // 表头: 第i列对应的字段, 没有对应字段的列为null
                fields = new FieldInfo[cells.Length];
                foreach (FieldInfo field in typeof(T).GetFields())
                {
                    ColumnMappingAttribute mapping = (ColumnMappingAttribute)Attribute.GetCustomAttribute(field, typeof(ColumnMappingAttribute));
                    if (mapping != null)
                    {
                        int index = Array.FindIndex(cells, c => c.Trim() == mapping.columnName);
                        if (index >= 0)
                            fields[index] = field;
                    }
                }
                continue;
            }
            // BaseRewardTemplate is a MonoBehaviour: created as a bare instance, as the other rows are
            T row = (T)Activator.CreateInstance(typeof(T), true);
            for (int i = 0; i < fields.Length && i < cells.Length; i++)
            {
                // an empty number cell keeps the field's default
                if (fields[i] != null && (cells[i].Trim().Length > 0 || fields[i].FieldType == typeof(string)))
                    fields[i].SetValue(row, Convert.ChangeType(cells[i], fields[i].FieldType, CultureInfo.InvariantCulture));
            }
            rows.Add(row);
        }
        return rows.ToArray();
    }
}
