/*
 * Holds an icon image and a name text for a single list entry.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class SubPlayerMainListItemMono : BaseMono
{
    public Image Img_Icon;

    public Text Txt_Name;

}
