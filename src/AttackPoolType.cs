/*
 * Consecutive values 0 to 11, one per skill id in the names; MAX is 12, the member count, which
 * can size arrays indexed by this enum.
 */
using UnityEngine;

public enum AttackPoolType
{
	ATK_SKILL_ID_4001 = 0,
	ATK_SKILL_ID_2001 = 1,
	ATK_SKILL_ID_1001 = 2,
	ATK_SKILL_ID_6002 = 3,
	ATK_SKILL_ID_6005 = 4,
	ATK_SKILL_ID_6003 = 5,
	ATK_SKILL_ID_4002 = 6,
	ATK_SKILL_ID_3003 = 7,
	ATK_SKILL_ID_4004 = 8,
	ATK_SKILL_ID_6006 = 9,
	ATK_SKILL_ID_6007 = 10,
	ATK_SKILL_ID_2004 = 11,
	MAX = 12,
}
