/// <summary>
/// Holds tuning values as static fields for merging, energy, slots, movement and UFO bonuses.
/// Merge_Total_Num is computed once when the type initializes, so with the defaults it is 4 × 3 =
/// 12. Changing Merge_MaxCol or Merge_MaxRow later does not update it. GetUFOBonusTime scales a
/// 60-second base by 1.05 for each lock level above 1 of the player's highest locked gun.
/// </summary>
public class GameDefine
{
    public static int Merge_MaxCol = 4;
    public static int Merge_MaxRow = 3;
    public static int Merge_Total_Num = Merge_MaxCol * Merge_MaxRow;
    public static int MaxEnergyValue = 10;
    public static int AddEnergyOnce = 4;
    public static bool DisplayPlayerLvUp = false;
    public static int IntervalTime = 900;
    public static int SlotCost = 1;
    public static int SlotActItemNum = 30;
    public static int SlotActionTime = 5;
    public static float UnitAnimateInterval = 0.1f;
    public static int MoveCellSpeed = 3000;
    public static bool EnableDiamondShop = false;
    public static int ShowUFOBounsTime = 30;
    static float UFOBonusTime = 60.0f;
    static float UFOBonusTimeMultiple = 1.05f;
    public static float GetUFOBonusTime
    {
        get
        {
            var cell = Config.gunConfig.getInstace().getCell(Global.gPlayerData.iMaxLockedGunId);
            if (cell == null)
                cell = Config.gunConfig.getInstace().getCell(Config.gunConfig.getInstace().RowNum);
            // For example, locklv 3 gives 60 × 1.05² = 66.15 seconds.
            return UFOBonusTime * UnityEngine.Mathf.Pow(UFOBonusTimeMultiple, (float)(cell.locklv - 1));
        }
    }
    public static int UFODiamond = 3;
}
