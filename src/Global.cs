/*
 * Holds static references to the player data, scene manager and pool helper, plus the chosen UI
 * language and font. Init must run before the other members are used: it copies the references,
 * keeps the screen from sleeping, and maps the system language to Chinese, French, Russian or
 * English. GetLanguageText and the SetText extension both choose a language column of the language
 * config from curLanguage.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Global
{
    public static PlayerData gPlayerData;
    public static SceneMgr gSceneMgr;
    public static PoolHelper gPoolMgr;
    private static SystemLanguage curLanguage;
    private static Font CurFont;
    public static void Init()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        gPlayerData = GameRoot.Inst.gPlayerData;
        gSceneMgr = SceneMgr.Inst;
        gPoolMgr = PoolHelper.Inst;
        var curr = Application.systemLanguage;
        // All three Chinese variants collapse to Chinese with the zh font; French, Russian and
        // every other language load the en font.
        if (curr == SystemLanguage.Chinese || curr == SystemLanguage.ChineseSimplified || curr == SystemLanguage.ChineseTraditional)
        {
            curLanguage = SystemLanguage.Chinese;
            CurFont = Resources.Load("Font/zhFonts", typeof(Font)) as Font;
        }
        else if (curr == SystemLanguage.French)
        {
            curLanguage = SystemLanguage.French;
            CurFont = Resources.Load("Font/enFonts", typeof(Font)) as Font;
        }
        else if (curr == SystemLanguage.Russian)
        {
            curLanguage = SystemLanguage.Russian;
            CurFont = Resources.Load("Font/enFonts", typeof(Font)) as Font;
        }
        else
        {
            curLanguage = SystemLanguage.English;
            CurFont = Resources.Load("Font/enFonts", typeof(Font)) as Font;
        }
    }

    /// <summary>
    /// Only Chinese reads the Chinese column, and every other language reads English.
    /// </summary>
    public static string GetLanguageText(string key)
    {
        if (curLanguage == SystemLanguage.Chinese)
        {
            return Config.languageConfig.getInstace().getCell(key).Chinese;
        }
        else
        {

            return Config.languageConfig.getInstace().getCell(key).English;
        }
    }
    public static void SetText(this Text text, string key, string formatStr = null, bool needReadLanCfg = true)
    {
        // Falls back to showing the key itself when the lookup is disabled or the cell is missing.
        var rString = key;
        var cell = Config.languageConfig.getInstace().getCell(key);
        if (needReadLanCfg && cell != null)
        {
            if (curLanguage == SystemLanguage.Chinese)
            {
                rString = cell.Chinese;
            }
            else if (curLanguage == SystemLanguage.Russian)
            {
                rString = cell.English;
            }
            else if (curLanguage == SystemLanguage.English)
            {
                rString = cell.English;
            }
            else if (curLanguage == SystemLanguage.French)
            {
                rString = cell.English;
            }
        }
        // formatStr fills the {0} slot; for example, "Gold: {0}" with "50" shows "Gold: 50".
        if (formatStr != null)
        {
            text.text = string.Format(rString, formatStr);
        }
        else
        {
            text.text = rString;
        }
    }

}
