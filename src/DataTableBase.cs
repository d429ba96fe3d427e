using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Base of the data tables. Table T loads Resources/Data/T.txt once: tab-separated, a header line
/// of column names, then one row per id (the first column). A list in a cell is split by '|'. Asking
/// for an id that is not in the table throws.
/// </summary>
public class DataTableBase<T> : SingletonBase<T> where T : new()
{
    private Dictionary<string, int> columns = new Dictionary<string, int>();
    private Dictionary<int, string[]> rows = new Dictionary<int, string[]>();

    protected DataTableBase()
    {
        TextAsset asset = (TextAsset)Resources.Load("Data/" + typeof(T).Name);
        string[] lines = asset.text.Split('\n');
        string[] header = lines[0].TrimEnd('\r').Split('\t');
        for (int i = 0; i < header.Length; i++)
        {
            columns[header[i]] = i;
        }
        for (int i = 1; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Length == 0)
            {
                continue;
            }
            string[] cells = line.Split('\t');
            rows[int.Parse(cells[0])] = cells;
        }
    }

    /// <summary>
    /// The number of rows.
    /// </summary>
    public int GetDataRow()
    {
        return rows.Count;
    }

    protected string GetString(int id, string column)
    {
        return rows[id][columns[column]];
    }

    protected int GetInt(int id, string column)
    {
        return int.Parse(GetString(id, column));
    }

    protected float GetFloat(int id, string column)
    {
        return float.Parse(GetString(id, column), CultureInfo.InvariantCulture);
    }

    protected string[] GetStrings(int id, string column)
    {
        return GetString(id, column).Split('|');
    }

    protected int[] GetInts(int id, string column)
    {
        string[] cells = GetStrings(id, column);
        int[] values = new int[cells.Length];
        for (int i = 0; i < cells.Length; i++)
        {
            values[i] = int.Parse(cells[i]);
        }
        return values;
    }
}
