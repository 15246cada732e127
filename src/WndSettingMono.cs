/*
 * Settings window: six named toggles, a back button, tab toggles with an object list, and report
 * widgets.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WndSettingMono : BaseMono
{
    public Toggle Tog_Music;

    public Toggle Tog_MusicBg;

    public Toggle Tog_OperationFix;

    public Toggle Tog_OperationMove;

    public Toggle Tog_Fps;

    public Toggle Tog_Ping;

    public GameObject Btn_Back;

    /// <summary>
    /// Tog_Tab and Obj_List are separate lists; nothing here keeps their lengths equal.
    /// </summary>
    public List<Toggle> Tog_Tab;

    public List<GameObject> Obj_List;

    /// <summary>
    /// These last three fields repeat the Tog_List, Ipt_Other and Btn_Report of WndReportMono.
    /// </summary>
    public List<Toggle> Tog_List;

    public InputField Ipt_Other;

    public GameObject Btn_Report;
}
