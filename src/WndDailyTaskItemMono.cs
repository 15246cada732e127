/*
 * One task row: current and total count texts, a time text with its holder object, a time slider,
 * get and tips buttons, and two reward icon and count pairs.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndDailyTaskItemMono : BaseMono
{

    public Text Txt_CurCount;
    public Text Txt_AllCount;

    /// <summary>
    /// Obj_TimeText and Txt_Time are separate references, so each has to be assigned on its own.
    /// </summary>
    public GameObject Obj_TimeText;
    public Text Txt_Time;

    public GameObject Obj_GetText;

    public Slider Sld_Time;

    public GameObject Btn_Get;

    public GameObject Obj_AllHadGet;

    public Image Img_ItemIcon;
    public Image Img_Item2Icon;

    public Text Txt_ItemCount;
    public Text Txt_Item2Count;

    public GameObject Btn_TipsShow;
}
