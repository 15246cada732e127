/*
 * Six summary texts; SubPlayerHistoryMono references this component through its historyMono field.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class SubSubPlayerHistoryHistoryMono : BaseMono
{
    public Text Txt_AllCount;
    public Text Txt_AllTime;
    public Text Txt_AllKill;
    public Text Txt_AllDeath;
    public Text Txt_HistoryMaxScore;
    public Text Txt_TopCount;

}
