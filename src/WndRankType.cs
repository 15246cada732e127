/// <summary>
/// 排行榜类型
/// </summary>
public enum WndRankType
{
    Rank,
    Point,
    Win,
    Follower,
    Like,
}
