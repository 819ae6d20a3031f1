/*
 * Holds two shared instances, common and uiEvent, whose public delegate fields act as the game's
 * broadcast channels between systems. Because they are plain fields, any code can raise or
 * overwrite them: a listener that registers with = drops all other listeners, including the empty
 * default. Fields given no initializer start as null and raise an exception if invoked without a
 * check.
 */
using System;
using UnityEngine;
using Game;

/// <summary>
/// 全局事件。成员是公开的委托字段(不是 event): 监听方用 = 或 += 注册，触发方直接调用。
/// 有触发方不判空就调用的字段，初始为空操作委托。
/// </summary>
public static class GameEvents
{
    /// <summary> 金币变化: 原金币, 变化量(减少为负), 是否播放动画 </summary>
    public delegate void MoneyChangeDelegate(MoneyData oldMoney, MoneyData changeMoney, bool isPlayAnim = true);

    /// <summary>
    /// Readonly fixes the two containers, but their delegate fields stay writable by any code.
    /// </summary>
    public static readonly CommonEvent common = new CommonEvent();
    public static readonly UIEvent uiEvent = new UIEvent();

    public class CommonEvent
    {
        public Action NextFrameExecute;             //下一帧执行一次，执行前清空
        public Action LateUpdateExecute;            //LateUpdate 执行一次，执行前清空
        public Action<float> UpdateEvent;           //每帧，参数 deltaTime
        /// <summary>
        /// Starts null, so raising it needs a null check.
        /// </summary>
        public Action NextStage;
    }

    public class UIEvent
    {
        #region 货币、红点、计时
        /// <summary>
        /// Initialized to an empty delegate so raising it with no listeners does nothing.
        /// </summary>
        public MoneyChangeDelegate RefreshOwnMoneyText = delegate { };
        public Action<string> RefreshDiamondText = delegate { };
        public Action<string> RefreshOwnCoinText = delegate { };
        public Action<string> RefreshEarningsText = delegate { };   //每秒收益
        public Action RefreshPhysicalText = delegate { };
        /// <summary>
        /// Starts null, unlike most neighbours, so raising it needs a null check.
        /// </summary>
        public Action RefreshCoinShop;
        public Action<MoneyData> GetAllGunEarnings = delegate { };  //参数: 每秒收益
        public Action<int> RefreshBuyGunBtn = delegate { };         //参数: 性价比最高的枪 id
        public Action RefreshSpeedTime = delegate { };
        public Action<bool> GlodRinEffect = delegate { };
        /// <summary>
        /// This field and the next start null and need a null check before raising.
        /// </summary>
        public Action UFOBonusTime;
        public Action ShowUFOBonusTime;
        public Action RefreshMissionRedDot = delegate { };
        public Action RefreshSpinDot = delegate { };
        public Action RefreshLoginDot = delegate { };
        public Action RefreshLvExp = delegate { };
        public Action PlayVideoComplete = delegate { };
        /// <summary>
        /// Starts null, so raising it needs a null check.
        /// </summary>
        public Action RefreshCurGun;
        #endregion

        #region 合成区
        /// <summary> 生成枪: 枪 id, 来源, 回调(合成区已满时为 null) </summary>
        public Action<int, CreateGunType, Action<GunItem>> CreateGun = delegate { };
        public Action RefreshGunList = delegate { };
        public Action<int> unLockGuns = delegate { };
        public Action<int> RefreshFreeGetGun = delegate { };
        public Action<int> DragCreateGun = delegate { };
        public Action BeginDragGun = delegate { };
        public Action EndDragGun = delegate { };
        public Action CombinationGun = delegate { };
        public Action<GunItem> DestoryGun = delegate { };
        public Action<bool> DragOnDustbin = delegate { };
        /// <summary>
        /// Starts null, so raising it needs a null check.
        /// </summary>
        public Action<string, Vector3> PlayEarningsTextUp;          //收益文字, 枪的本地坐标
        /// <summary> 合成引导手指: 起点, 终点, 起点偏移, 终点偏移 </summary>
        public Action<GameObject, GameObject, Vector2, Vector2> BeignMainGuide = delegate { };
        public Action EndMainGuide = delegate { };
        public Action<int> StartGame = delegate { };                //参数: 关卡
        #endregion

        #region 成语答题
        public Action initGameCells = delegate { };
        public Action<int> initWordCells = delegate { };
        public Action<int> initAnswerCells = delegate { };
        public Action resetWordCells = delegate { };
        public Action resetAnswerCells = delegate { };
        public Action<CellUnit> setWordCellFocus = delegate { };
        /// <summary>
        /// Starts null, unlike the other focus members.
        /// </summary>
        public Action<int> setWordCellFocusIndex;
        /// <summary>
        /// With several listeners added by +=, the caller receives only the last listener's return
        /// value; with none, the default returns false.
        /// </summary>
        public Func<WordData, bool> setCurWordCellAnswer = delegate { return false; };
        public Action<AnswerCellUnit, Action<bool>> setCurWordCellAnswerWithCell = delegate { };
        public Action<WordData, Action> autoSetNextFocusCell = delegate { };
        public Action autoMakeIdiomAnswer = delegate { };
        public Func<bool> checkStageIsClear = delegate { return false; };
        /// <summary>
        /// With no listener the default returns -1, the same value as no focus.
        /// </summary>
        public Func<int> getMatrixCurFocusIndex = delegate { return -1; };  //-1 表示没有焦点
        /// <summary>
        /// With no listener the caller gets null rather than stage data.
        /// </summary>
        public Func<StageData> copyCurStageData = delegate { return null; };
        /// <summary>
        /// Starts null, unlike the cell-based variant below it.
        /// </summary>
        public Action<string> restoreAnswerCell;
        public Action<CellUnit, Action<bool>, bool> restoreAnswerCellWithCell = delegate { };   //格子, 回调, 是否播放动画
        public Action<string> doFakeClickItem = delegate { };
        public Action<GameObject, GameObject, string, Action> PlayCellMoveAni = delegate { };  //起点, 终点, 字, 完成回调
        /// <summary>
        /// Starts null, so raising it needs a null check.
        /// </summary>
        public Action<float, Vector3> PlayHurtAni;
        #endregion

        #region 编辑器、婚育等界面
        public Action<EditorPreviewItem> clickTplPreviewLayout = delegate { };
        public Action<EditorPreviewItem> clickStagePreviewLayout = delegate { };
        public Action reselectWife = delegate { };
        public Action updateBirthQuestion = delegate { };
        public Action updateJudgeQuestion = delegate { };
        public Action updateChildList = delegate { };
        public Action updateMarryWifeList = delegate { };
        public Action updateMainMenuBtnStates = delegate { };
        #endregion
    }
}
