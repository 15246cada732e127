/*
 * Tips popup widgets: three count texts, a close button and three objects. WndDailyQuestMono holds
 * this component as Obj_BookTips.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndDailyQuestBookTipsMono : BaseMono
{
    public Text Txt_Coin;
    public Text Txt_Hero;
    public Text Txt_Skill;

    public GameObject Btn_Close;
    public GameObject Obj_Hero;
    public GameObject Obj_Skill;
    public GameObject Obj_Bg;
}
