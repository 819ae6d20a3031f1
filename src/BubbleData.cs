/*
 * Lazily built singleton that loads the Data/BubbleData table through IData and looks up a row's
 * sprite name and single score by numeric ID; Refresh reloads the same resource.
 */
using UnityEngine;

public class BubbleData : IData
{
    private static BubbleData _instance;
    public static BubbleData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new BubbleData();
                dataName = "Data/BubbleData";
                _instance.InitData(dataName);
            }

            return _instance;
        }
    }
    static string dataName = "";
    public void Refresh()
    {
        this.InitData(dataName);
    }
    public string GetSpriteName(int id)
    {
        return this.GetProperty("SpriteName", id);
    }
    public int GetSingleScore(int id)
    {
        // int.Parse throws when the ID or column is absent, because GetProperty then returns an
        // empty string.
        return int.Parse(this.GetProperty("SingleScore", id));
    }
}
