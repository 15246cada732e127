/*
 * One quest row: a description, current and max count texts, a slider, two icon-and-count pairs,
 * and get, refresh and tips buttons with mask objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndDailyQuestItemMono : BaseMono
{
    public Text Txt_Des;
    public Text Txt_CurCount;
    public Text Txt_MaxCount;

    public GameObject Obj_GetText;

    public GameObject Btn_Get;
    public GameObject Btn_Refresh;

    public GameObject Obj_Mask;

    public Slider Sld_Slider;

    /// <summary>
    /// There are two image fields and two count texts; this code does not link any image to a
    /// count.
    /// </summary>
    public Image Img_ItemIcon;
    public Image Img_Item2Icon;

    public Text Txt_ItemCount;
    public Text Txt_Item2Count;

    public GameObject Btn_TipsShow;

}
