/*
 * Icon, count text, close button and object list; WndDailyQuestMono holds this as Obj_GiftTips.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WndDailyQuestGiftTipsMono : BaseMono
{

    public Image Img_Icon;
    public Text Txt_Count;

    public GameObject Btn_Close;

    public List<GameObject> List_Obj;

}
