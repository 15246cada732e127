/*
 * References a rank panel's texts and icon, its navigation, rule and reward buttons with their two
 * panels, a circle image and several star object lists.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class SubPlayerRankMono : BaseMono
{
    public Image icon;

    public Text Txt_Name;

    public Text Txt_Gold;

    public Text Txt_Diamond;

    public Text Txt_ProtectScore;

    public Text Txt_EnableProtectScore;

    public Text Txt_RankRule;

    public Text Txt_Des;

    public Text Txt_MinRank;

    public Text Txt_MaxRank;

    public GameObject Btn_Point;

    public GameObject Btn_Left;

    public GameObject Btn_Right;

    public GameObject Btn_Rule;

    public GameObject Btn_Reward;

    public GameObject Panel_Rule;

    public GameObject Panel_Reward;

    public GameObject Obj_CurRank;

    public Image Img_CirCle;

    /// <summary>
    /// Obj_Star is a list of its own, apart from the four numbered star lists below.
    /// </summary>
    public System.Collections.Generic.List<GameObject> 	Obj_Star;

    /// <summary>
    /// Four parallel lists, with names ending in 3 through 6; their lengths come from whatever is
    /// assigned, since no code here checks them.
    /// </summary>
    public System.Collections.Generic.List<GameObject> Obj_Star3List;
    public System.Collections.Generic.List<GameObject> Obj_Star4List;
    public System.Collections.Generic.List<GameObject> Obj_Star5List;
    public System.Collections.Generic.List<GameObject> Obj_Star6List;

}
