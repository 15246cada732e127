/*
 * One rank row, made of five texts and two images.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndRankItemMono : BaseMono
{

    public Text Txt_Number;

    public Image Img_Icon;

    public Text  Txt_Name;

    public Text Txt_Increase;

    public Text Txt_All;

    public Text Txt_Rank;

    public Image Img_RankIcon;
}
