/// <summary>
/// 货币类型（与服务器共用；活动积分即奖励中的物品 3）
/// </summary>
public enum EnumCurrency
{
    ActivityScore = 3,
}
