/// <summary>
/// 好友界面的页签
/// </summary>
public enum WndRelationType
{
    FOLLOW,
    FOLLOWER,
    BLACKLIST,
    SEARCH,
}
