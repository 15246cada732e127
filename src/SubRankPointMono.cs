/*
 * Holds four texts for one row: number, name, increase and time.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class SubRankPointMono : BaseMono
{
    public Text Txt_Number;
    public Text Txt_Name;
    public Text Txt_Increase;
    public Text Txt_Time;

}
