namespace IO.Operations
{
    /// <summary>
    /// 英雄类型（英雄表 HeroType 列的名字）
    /// </summary>
    public enum HeroType
    {
        Warrior,
        Mage,
        Assassin,
    }
}
