/// <summary>
/// 组队界面好友来源页签
/// </summary>
public enum teamToggleType
{
    FRIEND,
    LATELY,
}
