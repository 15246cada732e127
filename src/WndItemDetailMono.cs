/*
 * Holds name and description texts and an icon image.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndItemDetailMono : BaseMono
{
    public Text Txt_Name;
    public Image Img_Icon;
    public Text Txt_Des;
}
