/*
 * Holds the matching-wait window's time and value texts plus a guide-loading object and its text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 匹配等待界面
/// </summary>
public class WndWaitMono : BaseMono
{
    public Text Txt_Time;
    public Text Txt_Value;
    public GameObject Obj_GuideLoading;
    public Text Txt_GuideLoadingValue;
}
