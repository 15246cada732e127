/// <summary>
/// 随机提示的显示场合
/// </summary>
public enum RandomTipsShowType
{
    Guid,
    Team,
    Robot,
}
