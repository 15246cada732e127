/// <summary>
/// 奖励来源：英雄/技能召唤，单抽/十连
/// </summary>
public enum SummonType
{
    HERO_SUMMON = 1,
    SKILL_SUMMON = 2,
    ONE_CLICK = 3,
    TEN_CLICK = 4,
}
