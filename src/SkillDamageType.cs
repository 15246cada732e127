/// <summary>
/// 技能伤害方式
/// </summary>
public enum SkillDamageType
{
    /// <summary>
    /// Members take implicit values from zero in declaration order, so reordering them changes
    /// their numbers.
    /// </summary>
    Skill_Bullet,
    Skill_Once,
    Skill_Bounce,
    Skill_Trace,
    Skill_AreaContinueHit,
}
