/*
 * Keeps the widgets of a profile panel: an icon, name, signature and ID texts, three count texts,
 * a rank icon and name, two gender objects, and many button objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubPlayerMainMono : BaseMono
{
    public Image icon;

    public Text Txt_Name;

    public Text Txt_Signature;

    public Text Txt_ID;

    /// <summary>
    /// Every button on this panel is held as a GameObject reference, not as a Button component.
    /// </summary>
    public GameObject Btn_LikeList;

    public GameObject Btn_LikeBtn;

    public Text Txt_FollowCount;

    public Text Txt_FollowerCount;

    public Text Txt_LikeCount;

    public GameObject Btn_Edit;

    public GameObject Btn_Follow;

    public GameObject Btn_Black;

    public GameObject Btn_CancelFollow;

    public GameObject Btn_CancelBlack;

    public GameObject Btn_Like;

    public GameObject Btn_Switch;

    public GameObject Btn_Lock;

    public GameObject Obj_Male;

    public GameObject Obj_Female;

    public Image Img_RankIcon;

    public Text Txt_RankName;

}
