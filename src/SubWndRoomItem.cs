/*
 * Draws one seat of a team room and handles taps on it. SetData keeps only the team and seat ids,
 * then looks up the current occupant in MgrTeam and shows either an empty placeholder or the
 * occupant's name, hero icon and skill icons. The two click handlers look the occupant up again at
 * tap time instead of relying on what was drawn. Tapping a filled seat removes a robot or opens
 * hero editing for the local user's own seat, and tapping an empty seat asks MgrTeam to move into
 * it.
 */
using IO.Operations;
using UnityEngine;
using UnityEngine.UI;

public class SubWndRoomItem : BaseSubWndItem<WndRoomItemMono>
{
    private RoomItemInfo _itemInfo;

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        // The player panel and the whole item get separate handlers. Each handler re-checks
        // occupancy, so a tap on the wrong kind of seat does nothing.
        CommonFunction.SetButtonClick(mono.playerItem, OnClickEdit);
        CommonFunction.SetButtonClick(_baseWnd, OnClickEmpty);
    }

    public void SetData(RoomItemInfo _info)
    {
        _itemInfo = _info;
        // The occupant is read fresh on every call, so the view follows MgrTeam's current data
        // rather than anything cached here.
        TeamItemInfo _curInfo = BaseMgrSingleton<MgrTeam>.Instance.GetTeamItemInfoById(_info.teamId, _info.itemId);

        // 隐藏
        CommonFunction.SetObjActive(mono.emptyIcon, false);
        CommonFunction.SetObjActive(mono.emptyTxt, false);
        CommonFunction.SetObjActive(mono.playerItem, false);

        // All parts were hidden just above, so only one of the two layouts below ends up visible
        // even when this item is redrawn for a different seat.
        if (_curInfo == null)
        {
            // 显示空
            CommonFunction.SetObjActive(mono.emptyIcon, true);
            CommonFunction.SetObjActive(mono.emptyTxt, true);
        }
        else
        {
            // 显示信息
            CommonFunction.SetObjActive(mono.playerItem, true);
            CommonFunction.SetText(mono.playerName, _curInfo.roleName);

            // Robots get no skill slots, so all four skill icons are hidden when IsRobot is true,
            // including the one set from the hero below.
            CommonFunction.SetObjActive(mono.playerSkill_1.gameObject, !_curInfo.IsRobot);
            CommonFunction.SetObjActive(mono.playerSkill_2.gameObject, !_curInfo.IsRobot);
            CommonFunction.SetObjActive(mono.playerSkill_3.gameObject, !_curInfo.IsRobot);
            CommonFunction.SetObjActive(mono.playerSkill_tf.gameObject, !_curInfo.IsRobot);

            // Ids are held as strings and parsed with int.Parse. When an id is null its icon is
            // not set on this call, so it keeps whatever the item showed before.
            if (_curInfo.heroId != null)
                CommonFunction.SetIcon(mono.playerIcon,
                    BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(int.Parse(_curInfo.heroId)).heroIcon);
            if (_curInfo.skillId1 != null)
                CommonFunction.SetIcon(mono.playerSkill_1,
                    BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(int.Parse(_curInfo.skillId1)).skillIcon);
            if (_curInfo.skillId2 != null)
                CommonFunction.SetIcon(mono.playerSkill_2,
                    BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(int.Parse(_curInfo.skillId2)).skillIcon);
            if (_curInfo.skillId3 != null)
                CommonFunction.SetIcon(mono.playerSkill_3,
                    BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(int.Parse(_curInfo.skillId3)).skillIcon);

            // The fourth icon comes from the hero's own heroSkillId, not from the occupant's
            // chosen skills. It is set only when both the hero and that skill are found.
            RefHero _refHero = _curInfo.heroId != null
                ? BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(int.Parse(_curInfo.heroId))
                : null;
            if (_refHero != null)
            {
                RefSkill _refSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_refHero.heroSkillId);
                if (_refSkill != null)
                {
                    CommonFunction.SetIcon(mono.playerSkill_tf, _refSkill.skillIcon);
                }
            }
        }
    }

    /// <summary>
    /// For a robot, any tap sends a removal request through MgrRobot. For a human, hero editing
    /// opens only when the seat's userId matches the logged-in user.
    /// </summary>
    void OnClickEdit(GameObject obj)
    {
        TeamItemInfo _curInfo = BaseMgrSingleton<MgrTeam>.Instance.GetTeamItemInfoById(_itemInfo.teamId, _itemInfo.itemId);
        if (_curInfo == null)
            return;

        if (_curInfo.IsRobot)
        {
            BaseMgrSingleton<MgrRobot>.Instance.ReqDelRobotToTeam(_curInfo.userId);
            return;
        }

        //只能编辑自己的数据
        if (_curInfo.userId != BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
            return;

        BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.OnOpen();
        BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.SetInfo();
    }

    /// <summary>
    /// A tap on an empty seat sends the team and seat ids as a position request. It is skipped if
    /// the seat has been filled by the time of the tap.
    /// </summary>
    void OnClickEmpty(GameObject obj)
    {
        TeamItemInfo _curInfo = BaseMgrSingleton<MgrTeam>.Instance.GetTeamItemInfoById(_itemInfo.teamId, _itemInfo.itemId);
        if (_curInfo != null)
            return;
        BaseMgrSingleton<MgrTeam>.Instance.ReqSendPositionInfoToRoom(_itemInfo.teamId, _itemInfo.itemId);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// 释放子界面
    /// </summary>
    public override void Discard()
    {
        base.Discard();
    }
}
