/*
 * Serializable tab entry that ties a SkillActiveType category to its content and toggle objects.
 */
using UnityEngine;

/// <summary>
/// 技能界面的分类页签
/// </summary>
[System.Serializable]
public class skillToggleInfo
{
    public SkillActiveType skillType;
    public GameObject skillObj;
    public GameObject toggleObj;
    public GameObject toggleImg;
}
