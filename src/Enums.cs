// 全局枚举与常量

/// <summary>
/// 统计事件: 成员名经 ToString() 即为上报的事件名
/// </summary>
public enum ThirdPartEventType
{
    first_start_loading,
    start_loading,
    first_enter_game,
    enter_game,
    finishstage,
    getlevel,
    guide_step1,
    guide_step2,
    guide_step3,
    guide_step4,
    guide_step5,
    guide_step6,
    guide_step7,
    guide_step8,
}

/// <summary>
/// 内购商品
/// </summary>
public enum PayItemType
{
    Invail = 0,     //无效
    Coin30,
    Coin180,
    Coin420,
    Coin960,
    Coin2250,
    Coin5700,
    GameVip,
}

/// <summary>
/// 代币加成类型，取值即 EquipmentInfo 表的 equip_type
/// </summary>
public enum TokenCoinType
{
    Profit = 1,     //收益加成
    Discount = 2,   //购买折扣
}

public enum TokenCoinState
{
    Lock,           //未解锁
    Current,        //可激活
    Activated,      //已激活
}

public enum LocalAreaType
{
    China,
    Other,
}

/// <summary>
/// 合成区生成枪的来源
/// </summary>
public enum CreateGunType
{
    NormalDragOut,  //拖出
    ShopBuy,        //商店购买
    FreeGuns,       //免费掉落
    UFOFreeGuns,    //UFO奖励
    OneKeyBuy,      //一键购买
}

/// <summary>
/// 拖拽结束的结果，以 int 传给 MergeGunMgr.DragEndCallBack: 1 表示合并成功
/// </summary>
public enum DragEndState
{
    LOCATION = 0,   //交换位置
    DELETE = 1,     //合并升级，被拖的枪删除
    Max,            //移到空位
    LevelUp,        //OnDragEndHit: 合并升级
    SwitchPos,      //OnDragEndHit: 交换位置
    Delete,         //OnDragEndHit: 移到空位
}

/// <summary>
/// 特效: 成员名即 Prefab/Effects 下的预设名
/// </summary>
public enum ObjType
{
    gun_baoxiang,
    gun_compose,
    gun_drop,
}

/// <summary>
/// 取值即 wife 表的 type
/// </summary>
public enum WifeType
{
    Unknown = 0,    //任意
    Ugly = 1,
    Beauty = 2,
    LowWife = Ugly,
    HighWife = Beauty,
}

/// <summary>
/// 取值即 child 表的 type
/// </summary>
public enum ChildType
{
    Unknown = 0,    //任意
    BOY = 1,
    GIRL = 2,
}

public enum EditorMode
{
    LayoutTpl,      //模板编辑
    Stage,          //关卡编辑
}

public enum LayoutSrcType
{
    Config,         //按模板布局
    Random,         //随机布局
}

public enum MoneyType
{
    Money,
    Diamond,
}

/// <summary>
/// 加成类型，与 PlayerData.GetTotalBuffValue 的参数一致: 1 为折扣
/// </summary>
public enum BUFF_TYPE
{
    GET_AWARD_DECREASE = 1,
}

public class FuncParser
{
    public enum Magic
    {
        shop_pirce_ratio = 1,   //购买价格折扣，同 BUFF_TYPE.GET_AWARD_DECREASE
    }
}

/// <summary>
/// 合成界面的引导步骤，与 PlayerData.guideStep 比较 (见 GuideMgr 的步骤表)
/// </summary>
public enum GuideSetp
{
    buy_one_key_succ = 5,   //点击按钮购买新角色
    click_into_game = 8,    //快去答题吧
}

/// <summary>
/// 成语格子状态 (WordData.state)
/// </summary>
public static class GameWordCellState
{
    public const int DEF = -1;      //无数据
    public const int BLANK = 0;     //待填
    public const int NORMAL = 1;    //题面给出的字
    public const int EMPTY = 2;     //已填且正确
    public const int FILLED = 3;    //已填但错误
    public const int PASS = 4;      //成语完成，锁定
}

/// <summary>
/// 答题界面的引导步骤 (PlayerData.guideStep)
/// </summary>
public static class GuideStep
{
    public const int CLICK_WORD_BTN = 1;    //点击“山”字补全成语
    public const int SHOW_WORD_ZONE = 2;    //点击已填字可以将其撤回
    public const int CLICK_WORD_BTN1 = 2;   //撤回后重新选字
}

public enum OpenMode
{
    Normal,
    CloseGameMain,  //打开时关闭主界面
}

namespace Common
{
    /// <summary>
    /// 编辑器答案区读取的 WordData.state: FILLED 的字已在格中，不生成备选字
    /// </summary>
    public static class CheckState
    {
        public const int BLANK = 0;
        public const int FILLED = 1;
    }
}
