/*
 * One detail entry: two icon images, count and name texts, and four panel and frame objects.
 * WndMailDetailMono holds this as Obj_Prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndMailDetailItemMono : BaseMono
{

    public Image Img_ChipIcon;

    public Image Img_NotChipIcon;

    public Text Txt_Count;

    public Text Txt_Name;

    public GameObject Obj_AllPanel;

    public GameObject Obj_HeroFrame;

    public GameObject Obj_SkillFrame;

    public GameObject Obj_ChipPanel;
}
