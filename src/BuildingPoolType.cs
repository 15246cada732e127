/*
 * Four indexes, 0 to 3, with LENGTH 4 giving their count.
 */
using UnityEngine;
public enum BuildingPoolType
{
	BEAN_1 = 0,
	BEAN_2 = 1,
	BEAN_3 = 2,
	EXPAdd = 3,
	LENGTH = 4
}
