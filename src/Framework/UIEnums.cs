/// <summary>
/// 界面类型: Fixed 常驻界面，PopUp 弹出界面 (都按显示先后叠放，后显示的在上)。
/// </summary>
public enum UIType
{
    Fixed,
    PopUp,
}

/// <summary>
/// 界面开关方式: DoNothing 直接显示/隐藏，DoTween 打开时由小弹到原大，关闭时缩小后再隐藏。
/// </summary>
public enum UIMode
{
    DoNothing,
    DoTween,
}

/// <summary>
/// 界面背后的遮挡方式 (现只有 None)。
/// </summary>
public enum UICollider
{
    None,
}

/// <summary>
/// 顶栏: AddTop 的界面带一条顶部货币栏 (UIMoneyGroup)，随界面显示和隐藏。
/// </summary>
public enum UITopMode
{
    None,
    AddTop,
}
