/*
 * Holds references for one friend row in the team or room window, including its invite button and
 * invited-state display.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 组队/房间界面的一个好友
/// </summary>
public class WndTeamFriendItemMono : BaseMono
{
    public Text friendName;
    public Image friendIcon;
    public Text friendLevel;
    public Text friendStatus;
    public GameObject inviteBtn;
    public GameObject Obj_Invited;
    public Text Txt_Invited;
}
