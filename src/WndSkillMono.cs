/*
 * Holds the skill window's category tabs, grid object and item prefab.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能界面
/// </summary>
public class WndSkillMono : BaseMono
{
    /// <summary>
    /// Each entry pairs a SkillActiveType with its tab objects.
    /// </summary>
    public List<skillToggleInfo> toggleList;
    public GameObject grid;
    public WndSkillItemMono prefab;
}
