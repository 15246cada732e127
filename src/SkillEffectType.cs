/// <summary>
/// 技能附加效果类型（buff 表 BuffType 列与技能信息表 SkillBuffEffectList 的名字）
/// </summary>
public enum SkillEffectType
{
    NONE = 0,
    Deceleration,
    Silent,
}
