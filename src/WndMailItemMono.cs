/*
 * One mail row: three texts and two status objects; WndMailMono holds it as Obj_MailItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndMailItemMono : BaseMono
{

    public Text Txt_Sender;

    public Text Txt_Title;

    public Text Txt_Time;

    public GameObject Obj_NewMail;

    public GameObject Obj_HadReadMail;
}
