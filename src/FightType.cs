/// <summary>
/// 对局类型；名字即语言表的键
/// </summary>
public enum FightType
{
    SingleFight = 1,
    TeamFight = 2,
    RobotFight = 3,
}
