/*
 * Holds back and report buttons, a toggle list and an input field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WndReportMono : BaseMono
{

    public GameObject Btn_Back;

    public List<Toggle> Tog_List;

    public InputField Ipt_Other;

    public GameObject Btn_Report;
}
