/*
 * Holds references for the skill-selection window's buttons, grid, titles and detail texts, with
 * no logic.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 技能选择列表界面
/// </summary>
public class WndSkillListMono : BaseMono
{
    public GameObject Btn_Close;
    public GameObject Btn_Save;
    public GameObject Grid_Parents;
    /// <summary>
    /// Typed as the row component, so the prefab reference exposes that row's fields directly.
    /// </summary>
    public WndSkillListItemMono Item_Prefabs;
    public GameObject Obj_Title1;
    public GameObject Obj_Title2;
    public GameObject Obj_Title3;
    public Text Txt_Name;
    public Text Txt_Des;
}
