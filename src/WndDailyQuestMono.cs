/*
 * Daily quest window: close, open and disable buttons, a slider with a reference object, box
 * score, time and name texts, one row component of each item type, and two tips popups.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WndDailyQuestMono : BaseMono
{

    public GameObject Btn_Close;

    public GridLayoutGroup Obj_Grid;

    public Slider Sld_Slider;

    public GameObject Btn_Open;

    public GameObject Btn_Disable;

    public GameObject Obj_SilderReference;

    public GameObject Btn_Tips;

    public Text Txt_CurBoxScore;
    public Text Txt_TagetBoxScore;
    public Text Txt_Time;
    public Text Txt_BoxName;

    /// <summary>
    /// Obj_Item and Obj_DayTaskMono use different row types, declared in WndDailyQuestItemMono.cs
    /// and WndDailyTaskItemMono.cs.
    /// </summary>
    public WndDailyQuestItemMono Obj_Item;

    public WndDailyTaskItemMono Obj_DayTaskMono;

    public WndDailyQuestGiftTipsMono Obj_GiftTips;

    public WndDailyQuestBookTipsMono Obj_BookTips;

    public List<GameObject> Obj_BookIconList;
}
