namespace IO.Operations
{
    /// <summary>
    /// 协议子操作码（与服务器共用）；255 留给序列号
    /// </summary>
    public enum MySubOperationCode : byte
    {
        GetList = 1,
        AddItem,
        UpdateItem,
        DeleteItem,
        AddReward,
        GetMyUsersItemInfo,
        UpdateRoleNameInfo,
        UpdateRoleIcon,
        GetCurUserCurrency,
        UpdateEightDaySign,
        GetServerTime,
        GetCommmonValue,
        GetRankList,
        GetPointRankList,
        GetWinRankList,
        GetFollowerRankList,
        GetLikeRankList,
        CancelTeamWait,
    }
}
