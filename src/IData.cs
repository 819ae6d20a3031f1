/*
 * Base class that loads a comma-separated text resource into a hashtable keyed by column header
 * and row ID; subclasses read values through GetProperty.
 */
using System;
using UnityEngine;

public class IData
{
     protected System.Collections.Hashtable DataTable;
     private int DataRow; 

     protected void InitData(string fileName)
    {
        DataTable = new System.Collections.Hashtable();
        TextAsset binAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;

        // Rows are split on carriage return only. The first row holds the column headers, and
        // column 0 of every other row holds the row ID, so header ID,SpriteName with row 3,a
        // stores key SpriteName_3 with value a.
        string[] Lines = binAsset.text.Split('\r');

        // 按行
        string[][] GridLines = new string[Lines.Length][];
        for (int i = 0; i < Lines.Length; i++)
        {
            GridLines[i] = Lines[i].Split(',');
        }

        //行数, 即物品数量
        int iRow = GridLines.Length;
        //列数   物品的条目数     
        int iCol = GridLines[0].Length;     

        DataRow = iRow - 1;

        for (int id = 1; id < iRow; id++)
        {
            // Blank rows are skipped and not counted in DataRow, the count of data rows.
            if (GridLines[id][0] == "\n" || GridLines[id][0] == "")
            {
                DataRow--;
                continue;
            }

            // 有多少个Data[x]
            string rowId = GridLines[id][0].Trim();     //这个是记录物品的ID
            for (int i = 1; i < iCol; i++)
            {
                // The row ID was trimmed of the newline left after the split. Hashtable.Add throws
                // if the same header and ID pair appears twice.
                DataTable.Add(GridLines[0][i] + "_" + rowId, GridLines[id][i]);
            }
        }
    }


    public int GetDataRow()
    {
        return DataRow;
    }

    protected virtual string GetProperty(string name, int id)
    {
        return GetProperty(name, id.ToString());
    }
    protected virtual string GetProperty(string name, string id)
    {
        string key = name + "_" + id;
        // A missing column or ID yields an empty string rather than null.
        if (DataTable.ContainsKey(key))
        {
            return DataTable[key].ToString();
        }
        else
        {
            return string.Empty;
        }
    }
    public void JustInit()
    {

    }
}
