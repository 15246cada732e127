/*
 * Has the same fields as WndHeroEditMono, with matching names, types and order, plus btnFight.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndRobotMatchMono : BaseMono
{
    public GameObject Btn_Close;

    public Text Txt_Name;

    public Text Txt_Des;

    public Image Img_SkillIcon1;

    public Image Img_SkillIcon2;

    public Image Img_SkillIcon3;

    public GameObject Btn_Skill1;

    public GameObject Btn_Skill2;

    public GameObject Btn_Skill3;

    public GridLayoutGroup Grid_HeroList;

    public WndHeroItemMono Obj_HeroPrefabs;

    public GameObject Obj_MoblePos;

    public float ModelScale;

    /// <summary>
    /// btnFight is the only field that WndHeroEditMono lacks.
    /// </summary>
    public GameObject btnFight;

    public Image Img_SkillSelf;

    public Text Txt_SkillSelfName;

    public Text Txt_SkillSelfDes;
}
