/*
 * Holds one skill-list row's toggle, name, icon and two status marker objects, with no behavior.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能选择列表的一项
/// </summary>
public class WndSkillListItemMono : BaseMono
{
    public GameObject Obj_Tog;
    public Text Txt_Name;
    public Image Img_Icon;
    public GameObject Obj_HadGet;
    public GameObject Obj_HadWorking;
}
