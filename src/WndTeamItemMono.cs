/*
 * Holds one team slot's references: background, edit and ready controls, name, level and rank
 * display, room-master marker, model anchor and skill icons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 组队界面的一个队员槽位
/// </summary>
public class WndTeamItemMono : BaseMono
{
    public GameObject bgObj;
    public GameObject editBtn;
    public GameObject isReadyObj;
    public GameObject isReadyCancelObj;
    public Text friendName;
    public Text friendLevel;
    public Text Txt_Rank;
    public Image Img_rank;
    public GameObject Obj_RoomMaster;
    public GameObject Obj_Ready;
    public GameObject Obj_ModelAnchors;
    /// <summary>
    /// There are three skill icon fields, one Image for each skill position.
    /// </summary>
    public Image itemSkill_1;
    public Image itemSkill_2;
    public Image itemSkill_3;
}
