/// <summary>
/// 子弹池类型，按 WeaponPool.weaponGoList 的顺序；MAX 为个数。
/// 列表注释中的 1017 即技能 4004（AttackPoolType 第 8 格同为 4004 的 1017 特效），1006 为回旋镖 2003 所用（代码放出的技能中唯一没有自己槽位的）；
/// 4003 的子弹是其特效 Skill_4003_Cast 那一格，与 4002 同为空预制体的那一格记作 SKILL_ID_4003_1
/// </summary>
public enum WeaponPoolType
{
    SKILL_ID_2001,
    SKILL_ID_1001,
    SKILL_ID_1005,
    SKILL_ID_3001,
    SKILL_ID_4002,
    SKILL_ID_4003_1,
    SKILL_ID_1002,
    SKILL_ID_2003,
    SKILL_ID_4006,
    SKILL_ID_4005,
    SKILL_ID_4004,
    SKILL_ID_3002,
    SKILL_ID_4003,
    SKILL_ID_3005,
    SKILL_ID_2002,
    SKILL_ID_1003,
    SKILL_ID_4007,
    SKILL_ID_6010,
    SKILL_ID_6004,
    SKILL_ID_6008,
    SKILL_ID_6009,
    SKILL_ID_6001,
    SKILL_ID_1004,
    SKILL_ID_2008,
    SKILL_ID_4008,
    SKILL_ID_1007,
    MAX,
}
