/*
 * Holds references for kill-combo displays: WndComboItemMono for one killer and victim entry with
 * per-count objects, WndComboMono for the four-kill and super panels.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WndComboItemMono : BaseMono
{
    public Text Txt_Killer;

    public Text Txt_Victim;

    public List<GameObject> Obj_Times;
}

public class WndComboMono : BaseMono
{
    public GameObject Obj_FourPanel;
    public GameObject Obj_SuperPanel;
    public Text Txt_FourKiller;
    public Text Txt_FourKilled;
    public Text Txt_SuperKiller;
    public Text Txt_SuperKilled;

    public List<GameObject> killCountList;

}
