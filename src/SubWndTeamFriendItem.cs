/*
 * Shows one friend row in the team invite list, with name, icon, ranking number and a status
 * label, plus an invite button only for online players. Clicking invite sends a team invite
 * request, hides the button and starts a one-second repeating timer that counts down from
 * delayInviteTime, showing the seconds left until the button comes back. SetData runs again on
 * every refresh. It keeps a running countdown while the row still shows the same user. It cancels
 * the countdown and resets the button when the row switches to another user or the player is no
 * longer online.
 */
using UnityEngine;
using IO.Operations;
using DG.Tweening;
using Photon;

public class SubWndTeamFriendItem : BaseSubWndItem<WndTeamFriendItemMono>
{
	public int GetUserId { get { return _userId; } }

    private int _userId;
    private TeamFriendInfo _itemInfo;
    /// <summary>
    /// Seconds left on the invite cooldown; zero means no invite is pending and the button may be
    /// shown.
    /// </summary>
    private int curDelayInviteTime = 0;
    /// <summary>
    /// Handle returned when the countdown timer is registered, passed back to unregister it.
    /// </summary>
    private int inviteTimeType;
    //邀请延迟时间
    private int delayInviteTime = 10;

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.inviteBtn, OnClickInvite);
    }
    public void SetData(TeamFriendInfo _info)
    {
        // Compared before _userId is overwritten; a new row starts with _userId 0, so its first
        // call counts as another user unless the incoming id is also 0.
        bool isOtherUser = (_userId != _info.userId);  //其他人发生变化，需要重新刷新
        _itemInfo = _info;
        _userId = _info.userId;
        CommonFunction.SetText(mono.friendName, _info.roleName);
        CommonFunction.SetIcon(mono.friendIcon, _info.roleIcon);
        CommonFunction.SetText(mono.friendLevel, _info.playerRanking.ToString());
        string statusText = string.Empty;
        // A status outside these four cases leaves the label empty.
        switch ((PlayerStatus)_info.playerStatus)
        {
            case PlayerStatus.OffLine:
                statusText = "离线";
                break;
            case PlayerStatus.OnLine:
                statusText = "在线";
                break;
            case PlayerStatus.OnBattle:
                statusText = "战斗中";
                break;
            case PlayerStatus.OnTeam:
                statusText = "组队中";
                break;
        }
        CommonFunction.SetText(mono.friendStatus, statusText);

        switch ((PlayerStatus)_info.playerStatus)
        {
            case PlayerStatus.OffLine:
            case PlayerStatus.OnBattle:
            case PlayerStatus.OnTeam:
                CommonFunction.SetObjActive(mono.inviteBtn, false);
                CommonFunction.SetObjActive(mono.Obj_Invited, false);
                // Unregistering stops a running countdown, so it cannot later re-show the invite
                // button for a player who is no longer online.
                BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(inviteTimeType);
                curDelayInviteTime = 0;
                break;
            case PlayerStatus.OnLine:
                if (isOtherUser)
                {
                    BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(inviteTimeType);
                    curDelayInviteTime = 0;
                    CommonFunction.SetObjActive(mono.inviteBtn, true);
                    CommonFunction.SetObjActive(mono.Obj_Invited, false);
                }
                else {
                    // Same user, still online: a pending countdown keeps the button hidden and the
                    // invited marker visible until it reaches zero.
                    CommonFunction.SetObjActive(mono.inviteBtn, curDelayInviteTime == 0);
                    CommonFunction.SetObjActive(mono.Obj_Invited, curDelayInviteTime != 0);
                }
                break;
        }
    }

    public override void Show()
    {
        base.Show();
    }
    public override void Hide()
    {
        base.Hide();
    }
    public override void Discard()
    {
        base.Discard();
    }
    void OnClickInvite(GameObject obj)
    {
        // Ignored while a countdown runs, so repeated clicks send one invite per cooldown.
        if (curDelayInviteTime == 0)
        {
            CommonFunction.SetObjActive(mono.inviteBtn, false);
            CommonFunction.SetObjActive(mono.Obj_Invited, true);
            BaseMgrSingleton<MgrTeam>.Instance.ReqTeamInvitePlayer(_itemInfo.userId.ToString(), 1);
            // The label starts at the full delay, e.g. 10, before the first tick.
            CommonFunction.SetText(mono.Txt_Invited, delayInviteTime.ToString());
            TxtInviteUpdate();
            curDelayInviteTime = delayInviteTime;
        }
    }

    void TxtInviteUpdate()
    {
        // Registers UIRefreshTeamInviteText as a repeating one-second timer; the returned handle
        // replaces any earlier one in inviteTimeType.
        inviteTimeType = BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginCommonTimeDelegate(UIRefreshTeamInviteText, 1d, true);
    }

    void UIRefreshTeamInviteText()
    {
        // Each tick decrements first: starting from 10 the label shows 9 down to 1, and the tenth
        // tick reaches 0, restores the button and unregisters the timer.
        curDelayInviteTime--;
        if (curDelayInviteTime <= 0)
        {
            CommonFunction.SetObjActive(mono.inviteBtn, true);
            CommonFunction.SetObjActive(mono.Obj_Invited, false);
            BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(inviteTimeType);
        }
        else
        {
            CommonFunction.SetObjActive(mono.Obj_Invited, true);
            CommonFunction.SetText(mono.Txt_Invited, curDelayInviteTime.ToString());
        }
    }
}
