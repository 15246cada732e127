/*
 * Holds close and follow buttons, name and rank texts, and two images; WndSearchMono holds it.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndSearchAccurateMono : BaseMono
{
    public GameObject Btn_Close;

    public GameObject Btn_Follow;

    public Text Txt_Name;

    public Text Txt_Rank;

    public Image Img_Icon;

    public Image Img_Rank;


}
