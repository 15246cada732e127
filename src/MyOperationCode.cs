namespace IO.Operations
{
    /// <summary>
    /// 协议主操作码（与服务器共用）
    /// </summary>
    public enum MyOperationCode : byte
    {
        MyFunctionClose = 1,
        MyUsers,
        MyCommons,
        MyCurrency,
        MyMails,
        MyItems,
        MyHeros,
        MySkills,
        MyHeroCombatConfig,
        MySummon,
        MyRelations,
        MyLikes,
        MyRanks,
        MyFightRecords,
        MyReports,
        MyChats,
        MyTasks,
        MyDayTask,
        MyTaskReward,
        MyTeam,
        MyBattleTeam,
        MyTeamInvite,
        MyTeamExtend,
        MyRobotOp,
        MyBattleRoom,
        MyBattleResult,
        MyGuid,
    }
}
