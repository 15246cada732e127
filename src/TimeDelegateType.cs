/// <summary>
/// 计时器类型（MgrTimeDelegate 按编号注销）；取值 1~16，公共计时器从 17 开始编号
/// </summary>
public enum TimeDelegateType
{
    /// <summary>
    /// Numbering starts at 1 explicitly; 0 is no member, so default(TimeDelegateType) names no
    /// timer.
    /// </summary>
    UIChangeScenceRefreshPlayInfo = 1,
    UIHintShow = 2,
    UIChatGridPosUpdate = 3,
    UISetAnim = 4,
    UIWndRewardAnim = 5,
    UIRefreshTeamInviteText = 6,
    UIRewardListShowExchange = 7,
    UIGuidChangeScenceDelay = 8,
    DayTaskDeleteTime = 9,
    TaskCountDownTime = 10,
    /// <summary>
    /// Values 11 to 13 are the last used, leaving 14 to 16 free within the stated range.
    /// </summary>
    GuidRandomTips = 11,
    TeamRandomTips = 12,
    RobotRandomTips = 13,
}
