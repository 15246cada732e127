/// <summary>
/// 代码中直接引用的技能 id
/// </summary>
public static class Commond
{
    /// <summary>
    /// Each value equals the number in its name. Skills 1001 and 1003 are also the ones whose hit
    /// effects the placeholders build as areas carrying a SkillSystem and its trigger.
    /// </summary>
    public const int SKILL_ID_1001 = 1001;
    public const int SKILL_ID_1002 = 1002;
    public const int SKILL_ID_1003 = 1003;
    public const int SKILL_ID_1005 = 1005;
    public const int SKILL_ID_2001 = 2001;
    public const int SKILL_ID_2003 = 2003;
    public const int SKILL_ID_2008 = 2008;
    public const int SKILL_ID_3001 = 3001;
    public const int SKILL_ID_3002 = 3002;
    public const int SKILL_ID_4003 = 4003;
    public const int SKILL_ID_4004 = 4004;
    public const int SKILL_ID_4007 = 4007;
    public const int SKILL_ID_4008 = 4008;
    public const int SKILL_ID_6001 = 6001;
    public const int SKILL_ID_6004 = 6004;
}
