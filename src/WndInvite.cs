/*
 * Popup for an incoming team invitation, showing the sender, their ranking, the kind of room and
 * where the invite came from. SetData stores the sender id, room id and room type. The accept and
 * reject buttons send these back to the team manager, with a first argument of 1 or 0, and then
 * close. Close and ignore just close without replying. SetData must run before an answer button is
 * used, or the reply carries the default zeros.
 */
using UnityEngine;

public class WndInvite : BaseWndSingleton<WndInvite, WndInviteMono>
{
    private int __userId;
    private int __roomId;
    private int __roomType;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.closeBtn, OnBackClick);
        CommonFunction.SetButtonClick(mono.ignoreBtn, OnIgnoreClick);
        CommonFunction.SetButtonClick(mono.acceptBtn, OnAcceptClick);
        CommonFunction.SetButtonClick(mono.rejectBtn, OnRejectClick);
    }
    public override void OnOpen()
    {
        base.OnOpen();
    }
    public override void OnClose()
    {
        base.OnClose();
    }

    void OnBackClick(GameObject obj)
    {
        OnClose();
    }
    void OnIgnoreClick(GameObject obj)
    {
        OnClose();
    }
    public void SetData(int _userId, string _roleName, string _roleIcon, int _playerRanking, int _inviteType, int _roomId, int _roomType)
    {
        // These three fields are read only by the accept and reject handlers.
        __userId = _userId;
        __roomId = _roomId;
        __roomType = _roomType;
        CommonFunction.SetText(mono.reqUserName, _roleName);
        CommonFunction.SetIcon(mono.reqUserIcon, _roleIcon);
        CommonFunction.SetText(mono.reqUserLevel, _playerRanking.ToString());
        // Room types other than these three leave the previous label text.
        switch (_roomType)
        {
            case (int)FightType.SingleFight:
                CommonFunction.SetText(mono.reqRoomType,"打排位");
                break;
            case (int)FightType.TeamFight:
                CommonFunction.SetText(mono.reqRoomType, "开房间");
                break;
            case (int)FightType.RobotFight:
                CommonFunction.SetText(mono.reqRoomType, "虐电脑");
                break;
        }
        // Invite types 1, 2 and 3 pick the source label; other values leave the previous text.
        switch (_inviteType)
        {
            case 1:
                CommonFunction.SetText(mono.reqReloation, "来自好友");
                break;
            case 2:
                CommonFunction.SetText(mono.reqReloation, "来自最近战斗");
                break;
            case 3:
                CommonFunction.SetText(mono.reqReloation, "来自世界");
                break;
        }
    }
    void OnAcceptClick(GameObject obj)
    {
        BaseMgrSingleton<MgrTeam>.Instance.ResTeamInviteTo(1, __userId, __roomId, __roomType);
        OnClose();
    }
    void OnRejectClick(GameObject obj)
    {
        BaseMgrSingleton<MgrTeam>.Instance.ResTeamInviteTo(0, __userId, __roomId, __roomType);
        OnClose();
    }
}
