/*
 * Fills one chat row from a ChatInfo and wires its taps. SetData stores the message and the sender
 * name, and the two click handlers read them later: tapping the row accepts a team invite, and
 * tapping the icon fetches and shows the sender's profile. Init must run before SetData, because
 * both of them use mono.
 */
using UnityEngine;

public class SubWndChatItem : BaseSubWndItem<WndChatItemMono> {
    private string RoleName;
    private ChatInfo info;

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);

        CommonFunction.SetButtonClick(mono.gameObject, _onClick);

    }
    public void SetData(ChatInfo _info)
    {
        info = _info;
        RoleName = _info.sendName;
        CommonFunction.SetText(mono.Tex_Name, _info.sendName);
        CommonFunction.SetText(mono.Tex_Content, _info.sendMsg);
        // Invite messages ignore sendMsg and show the localized BattleInvite text instead.
        if (_info.sendType == IO.Operations.SendType.Invite)
        {
            CommonFunction.SetText(mono.Tex_Content, BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("BattleInvite"));
        }
        if (mono.Tex_Rank != null)
            CommonFunction.SetText(mono.Tex_Rank, CommonFunction.GetRankShowDes(_info.sendLvl));
        if (mono.Img_Icon != null)
        {
            CommonFunction.SetIcon(mono.Img_Icon, _info.userIcon);
            CommonFunction.SetButtonClick(mono.Img_Icon.gameObject, OnShowPlayerInfo);
        }
        // Exactly one of the two sex markers is shown, and any value other than Women shows the
        // male one.
        CommonFunction.SetObjActive( mono.Obj_Man, _info.userSex != IO.Operations.UserSexType.Women);
        CommonFunction.SetObjActive(mono.Obj_Women, _info.userSex == IO.Operations.UserSexType.Women);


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

    private void OnShowPlayerInfo(GameObject obj)
    {
        BaseMgrSingleton<MgrUser>.Instance.RequestUserInfo(RoleName, () =>
        {
            BaseWndSingleton<WndPlayer, WndPlayerMono>.Instance.SetInfo(BaseMgrSingleton<MgrUser>.Instance.curSearchUserInfo);
        }
        );
    }

    private void _onClick(GameObject obj)
    {
        // Only invite rows react to a tap; ordinary messages ignore it.
        if (info.sendType != IO.Operations.SendType.Invite) return;
        BaseMgrSingleton<MgrTeam>.Instance.ResTeamInviteTo(1, info.InviteUserId, info.InviteRoomId, info.InviteRoomType);
    }
}
