/*
 * One buff table row: its effect type, name, icon and effect names.
 */
using UnityEngine;

[System.Serializable]
public class RefSkillBuff
{
    public int id;
    public SkillEffectType buffType;
    public string buffName;
    public string buffIcon;
    public string buffEffect;
}
