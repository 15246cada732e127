/// <summary>
/// Keys for MgrBroadCast registrations; the values follow declaration order from 0, so inserting a
/// member mid-list renumbers every later key.
/// </summary>
public enum BroadCastType
{
    UIRefreshButton,//刷新界面上方标题按钮
    RefreshPlayerMoney,//玩家货币变化通知
    UIRefreshPlayerInfo,//玩家信息发生变化
    UIRefreshChatInfo,//聊天界面内容发生变化
    UIRefreshMailInfo,//邮件通知
    UIRefreshMailDetailInfo,//单条邮件信息通知
    UIRefreshRelationInfo,//好友通知
    UIRefreshHeroInfo,//英雄通知
    UIRefreshSkillInfo,//技能通知
    UIRefreshTeamFriendInfo,//队伍好友通知
    UIRefreshTeamItemInfo,//队伍队友
    UIRefreshPlayerNameInfo,
    UIRefreshTransMaskAlpha,//切换场景使用的场景遮罩
    UIRefreshSummomCurrency,//召唤之前货币刷新
}
