/// <summary>
/// 好友在线状态
/// </summary>
public enum PlayerStatus
{
    OffLine = 0,
    OnLine = 1,
    OnTeam = 3,
    OnBattle = 5,
}
