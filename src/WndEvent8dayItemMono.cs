/*
 * One event entry: title and description texts, an icon, a piece image, and objects for the mask,
 * toggle, panels, hero and skill.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndEvent8dayItemMono : BaseMono
{

    public Text Txt_Title;
    public Text Txt_Discription;
    public GameObject Obj_Mask;
    public GameObject Obj_Toggle;
    public GameObject Obj_AllPanel;
    public Image Img_Icon;
    public GameObject Obj_Hero;
    public GameObject Obj_Skill;
    public GameObject Obj_PiecePanel;
    public Image Img_Piece;
}
