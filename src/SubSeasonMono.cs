/*
 * Holds a name text, a ranking text and an icon for one entry.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class SubSeasonMono : BaseMono
{

    public Text Txt_Name;

    public Text Txt_Ranking;

    public Image Img_Icon;
}
