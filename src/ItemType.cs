namespace IO.Operations
{
    /// <summary>
    /// 物品类型（物品表 ItemType 列的名字）
    /// </summary>
    public enum ItemType
    {
        Hero,
        Skill,
        SkillChip,
        Currency,
    }
}
