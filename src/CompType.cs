/// <summary>
/// 合成类型：1 英雄，2 技能
/// </summary>
public enum CompType
{
    Hero = 1,
    Skill = 2,
}
