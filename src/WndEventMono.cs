/*
 * Event window: a transform text, a back button, tab toggles, an exchange field and two sub-panel
 * components, one for eight days and one for sharing.
 */
using UnityEngine;
using 	UnityEngine.UI;
using System.Collections.Generic;

public class WndEventMono : BaseMono
{
    public Text Txt_Transform;

    public GameObject Btn_Back;

    public List<Toggle> Tog_List;

    public Input Ipt_Exchange;

    public WndEvent8dayMono EightDayMono;

    public WndEventShareMono ShareMono;
}
