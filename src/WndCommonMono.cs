/*
 * Shared header widgets: name, rank, currency and rank-number texts, an icon, a toggle list, three
 * buttons and three dot objects.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WndCommonMono : BaseMono
{
    public Text Txt_Name;
    public Text Txt_Rank;
    public Text Txt_Crystal;
    public Text Txt_Gold;
    public Text Txt_RankNumber;
    public Image Img_Icon;
    public List<Toggle> toggleList;
    public GameObject Btn_Player;
    public GameObject Btn_Diamond;
    public GameObject Btn_Gold;
    /// <summary>
    /// The three dot objects are separate fields with no list grouping them, so each one is
    /// assigned on its own.
    /// </summary>
    public GameObject heroDotObj;
    public GameObject skillDotObj;
    public GameObject summonDotObj;
}
