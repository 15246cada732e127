/*
 * One result row: name and rank texts, two images and a select button.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndSearchVagueItemMono : BaseMono
{
    public Text Txt_Name;

    public Text Txt_Rank;

    public Image Img_Icon;

    public Image Img_Rank;

    public GameObject Btn_select;

}
