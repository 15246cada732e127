/// <summary>
/// 协议 JSON 的键名
/// </summary>
public static class CommonProtocolKey
{
    /// <summary>
    /// Each value spells its own field's name, so renaming a field leaves the key text unchanged,
    /// while editing a string changes the key itself.
    /// </summary>
    public const string UserId = "UserId";
    public const string IsCurPlayer = "IsCurPlayer";
    public const string OtherUserId = "OtherUserId";
    public const string Relation = "Relation";
    public const string RankType = "RankType";
    public const string SkillId = "SkillId";
    public const string ErrorCode = "ErrorCode";
    public const string CurrencyType = "CurrencyType";
    public const string UseType = "UseType";
    public const string CompoundIdList = "CompoundIdList";
    public const string TeamId = "TeamId";
    public const string HeroId = "HeroId";
    /// <summary>
    /// Three keys, one for each skill slot, numbered One, Two and Three.
    /// </summary>
    public const string SkillOneId = "SkillOneId";
    public const string SkillTwoId = "SkillTwoId";
    public const string SkillThreeId = "SkillThreeId";
    public const string Id = "Id";
}
