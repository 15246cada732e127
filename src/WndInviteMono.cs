/*
 * Holds the received-invite window's four button objects and the text and image fields that
 * describe the requesting user, with no logic.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 收到邀请界面
/// </summary>
public class WndInviteMono : BaseMono
{
    public GameObject closeBtn;
    public GameObject ignoreBtn;
    public GameObject acceptBtn;
    public GameObject rejectBtn;
    public Text reqUserName;
    public Image reqUserIcon;
    public Text reqUserLevel;
    public Text reqRoomType;
    public Text reqReloation;
}
