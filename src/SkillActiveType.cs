/// <summary>
/// 主动技能分类（技能表 SkillActiveType 列的名字）；NONE 为全部
/// </summary>
public enum SkillActiveType
{
    NONE = 0,
    ATTACK = 1,
    CONTROL = 2,
    DEFENSE = 3,
    MOVE = 4,
}
