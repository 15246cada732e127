/*
 * One relation row: name and rank texts, an icon, and five status objects.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndRelationItemMono : BaseMono
{
    public Text Txt_Name;

    public Text Txt_Rank;

    public GameObject Obj_Follow;
    public GameObject Obj_Follower;
    public GameObject Obj_Both;
    public GameObject Obj_BlackList;
    public GameObject Obj_NewFollower;

    public Image Img_Icon;
}
