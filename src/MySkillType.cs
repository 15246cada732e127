namespace IO.Operations
{
    /// <summary>
    /// 技能类型（技能表 SkillType 列的名字）
    /// </summary>
    public enum MySkillType
    {
        ACTIVE,
        PASSIVE,
        HERO,
        DEFAULT,
    }
}
