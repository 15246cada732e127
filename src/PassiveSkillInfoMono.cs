/*
 * Holds the icon image and description text of one passive skill entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class PassiveSkillInfoMono : BaseMono
{
    public Image Img_Icon;
    public Text Txt_Des;
}
