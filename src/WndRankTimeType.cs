/// <summary>
/// 排行榜周期：0 日，1 周，2 总
/// </summary>
public enum WndRankTimeType
{
    Daily,
    Weekly,
    All,
}
