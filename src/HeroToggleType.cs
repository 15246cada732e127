/// <summary>
/// 英雄界面的页签
/// </summary>
public enum HeroToggleType
{
    ALL,
}
