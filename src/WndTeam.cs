/*
 * Drives the team lobby: on open it requests the friend and recent-teammate lists, then rebuilds
 * the friend panel and the member slots whenever MgrBroadCast fires UIRefreshTeamFriendInfo or
 * UIRefreshTeamItemInfo. Those handlers are registered in OnOpen and removed in OnClose. Member
 * slots, friend entries and chat lines are wrapper objects created once and reused on later
 * refreshes. The fight button starts ranked matchmaking through LaunchManager only when every
 * member in MgrTeam.teamList is ready, and it passes the other members' ids as expected users.
 * Chat lines arriving through OnRefreshChatList are kept to a rolling window of ten, and the
 * invite button runs a ten-second countdown before it can be pressed again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ExitGames.Client.Photon;
using System.Runtime.InteropServices;


public class WndTeam : BaseWndSingleton<WndTeam, WndTeamMono>
{
    /// <summary>
    /// Wrappers bound by index to the fixed slots in mono.teamList; SetTeamItemList grows this list
    /// lazily and never shrinks it, hiding the extra wrappers instead.
    /// </summary>
    List<SubWndTeamItem> teamItemList;
    /// <summary>
    /// Invite cooldown length in seconds, counted down once per second by UIRefreshTeamInviteText.
    /// </summary>
    int delayInviteTime = 10;
    /// <summary>
    /// Seconds left on the invite cooldown; 0 means the invite button is live, and any other value
    /// keeps the disabled button shown.
    /// </summary>
    int curDelayInviteTime;
    /// <summary>
    /// Selects which source SetTeamFriendList shows: FRIEND reads MgrTeam.list and LATELY reads
    /// MgrBattleTeam.battleTeamList.
    /// </summary>
    teamToggleType _currTeamToggleType;

    /// <summary>
    /// Chat line wrappers in oldest-to-newest order, capped at ten by OnRefreshChatList.
    /// </summary>
    List<SubWndChatItem> MyChatList;
    /// <summary>
    /// Friend entries keyed by userId, so a refresh reuses the entry for a known user instead of
    /// instantiating another.
    /// </summary>
    Dictionary<int, SubWndTeamFriendItem> _m_lTeamFriendItemDic = new Dictionary<int, SubWndTeamFriendItem>();

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        MyChatList = new List<SubWndChatItem>();
        _m_lTeamFriendItemDic = new Dictionary<int, SubWndTeamFriendItem>();
        teamItemList = new List<SubWndTeamItem>();

        CommonFunction.SetButtonClick(mono.backBtn,OnBackClick);
        CommonFunction.SetButtonClick(mono.sendBtn,OnChatSendClick);
        CommonFunction.SetButtonClick(mono.fightBtn, OnFightClick);
        CommonFunction.SetButtonClick(mono.Btn_Invite, OnInviteClick);

        _currTeamToggleType = teamToggleType.FRIEND;
        CommonFunction.SetObjActive(mono.Btn_InviteDisable, false);
        // Each toggle switches the friend source and redraws at once; null toggles and toggles
        // without a clickable object are skipped.
        foreach (teamToggleInfo _toggle in mono.toggleList)
        {
            if(_toggle == null || _toggle.teamObj == null)continue;
            CommonFunction.SetButtonClick(_toggle.teamObj,(GameObject _go)=>{
                _currTeamToggleType = _toggle.teamType;
                RefreshInfo();
            });
        }
    }


    public override void OnOpen()
    {
        base.OnOpen();
        SetInfo();
        // Registered here and removed in OnClose, so each open of the window is paired with one
        // removal.
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshTeamFriendInfo, RefreshInfo);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshTeamItemInfo, RefreshTeamListInfo);
    }
    public override void OnClose()
    {
        base.OnClose();
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshTeamFriendInfo);
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshTeamItemInfo);
    }

    public void SetInfo()
    {
        // Requests both friend sources, then sets the invite buttons from the cooldown, so
        // reopening mid-countdown still shows the disabled button.
        MgrTeam.Instance.SetIsCanConnect(false);
        MgrTeam.Instance.ReqTeamGetFriends();
        MgrBattleTeam.Instance.ReqGetBattleTeamFriends();
        CommonFunction.SetObjActive(mono.Btn_Invite, curDelayInviteTime == 0);
        CommonFunction.SetObjActive(mono.Btn_InviteDisable, curDelayInviteTime != 0);
    }

    private void OnBackClick(GameObject obj)
    {
        // Once the battle has started the back button does nothing; otherwise the player leaves
        // the team room before the window closes.
        if(MgrTeam.Instance.GetIsBattleStart())return;
        MgrTeam.Instance.ReqTeamRemoveRoom();
        OnClose();
    }

    private void OnChatSendClick(GameObject obj)
    {
        string chatStr = mono.chatInput.text;
        if(string.IsNullOrEmpty(chatStr))
        {
            Debug.LogError("发送内容不允许为空！！！");
            return;
        }
        // Empty input is rejected with a log only; otherwise the field is cleared before sending,
        // and the text goes out on the room channel.
        mono.chatInput.text = string.Empty;
        MgrChat.Instance.SendChatInfo(chatStr, IO.Operations.SendType.Room);
    }

    private void OnFightClick(GameObject obj)
    {
        // Matchmaking needs a rank entry for the player's ranking, a non-empty team and every
        // member ready; a single unready member shows the CanNotAllReady hint and stops it.
        RefRank _rankInfo = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking);
        if (_rankInfo == null) return;
        if (MgrTeam.Instance.teamList.Count == 0) return;
        bool _isReady = true;
        foreach (TeamItemInfo _info in MgrTeam.Instance.teamList)
        {
            if(!_info.IsReady)
            {
                _isReady = false;
                break;
            }
        }
        if(!_isReady)
        {
            DebugGame.LogError("组队成员内还有成员没有开始准备！");
            CommonFunction.ShowHit("CanNotAllReady");
            return;
        }
        // Battle type 1 is stored before joining; a player alone in the team joins with no
        // expected users.
        MgrTeam.Instance.SetCurrBattleType((int)FightType.SingleFight);
        if(MgrTeam.Instance.teamList.Count == 1)
        {
            //如果组队里只有自己，则单独开启匹配
            LaunchManager.instance.JoinRoomWithMyOptions("RankLevel", _rankInfo.levelRank, null);
        }else
        {
            //如果非自己还有队友；则按照条件重新进入
            string userIds = string.Empty;
            // Teammate ids other than the local user are joined with commas and the last comma is
            // stripped. For members 10 (self), 22 and 35 this yields "22,35", which is split into
            // the expected users "22" and "35".
            foreach (TeamItemInfo _info in MgrTeam.Instance.teamList)
            {
                if(_info.userId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)continue;
                userIds = userIds + _info.userId.ToString() + ",";
            }
            userIds = userIds.Substring(0,userIds.Length - 1);
            string[] expectedUsers = userIds.Split(',');
            LaunchManager.instance.JoinRoomWithMyOptions("RankLevel", _rankInfo.levelRank, expectedUsers);
        }
    }

    private void OnInviteClick(GameObject obj)
    {
        // Clicks during the cooldown are ignored. The label shows 10, the repeating one-second
        // timer is registered, and curDelayInviteTime is set to 10; the timer fires later, so its
        // first tick already sees that value.
        if (curDelayInviteTime == 0)
        {
            CommonFunction.SetObjActive(mono.Btn_Invite, false);
            CommonFunction.SetObjActive(mono.Btn_InviteDisable, true);
            MgrTeam.Instance.ReqTeamInvitePlayer(2);//组队邀请队友
            CommonFunction.SetText(mono.Txt_Invite, delayInviteTime.ToString());
            TxtInviteUpdate();
			curDelayInviteTime = delayInviteTime;
        }
    }

    private void OnCancelClick(GameObject obj)
    {
    }

    void TxtInviteUpdate()
    {
        MgrTimeDelegate.Instance.OnReginTimeDelegate(TimeDelegateType.UIRefreshTeamInviteText, UIRefreshTeamInviteText, 1, true);
    }


    /// <summary>
    /// Called each second, it shows 9, 8 and so on. On the tick where the count reaches 0 the live
    /// invite button returns, so OnInviteClick accepts clicks again about ten seconds after the
    /// invite.
    /// </summary>
    void UIRefreshTeamInviteText()
    {
        curDelayInviteTime --;
        if (curDelayInviteTime <= 0)
        {
            MgrTimeDelegate.Instance.OnUnReginTimeDelegate(TimeDelegateType.UIRefreshTeamInviteText);
            CommonFunction.SetObjActive(mono.Btn_Invite, true);
            CommonFunction.SetObjActive(mono.Btn_InviteDisable, false);
        }
        else
        {
            CommonFunction.SetText(mono.Txt_Invite, curDelayInviteTime.ToString());
        }
    }

    /// <summary>
    /// Creates a ranked room named from the local user id and MgrTeam's timestamp, for example
    /// "room_1001_&lt;timestamp&gt;". Other members are listed as expected users the same way as in
    /// OnFightClick, and nothing happens without a rank entry or with an empty team.
    /// </summary>
    public void OnCreateRoom()
    {
        RefRank _rankInfo = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking);
        if (_rankInfo == null) return;
        if (MgrTeam.Instance.teamList.Count == 0) return;
        string roomName = "room_" + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id.ToString() + "_" + MgrTeam.Instance.GenerateTimeStamp();
        if (MgrTeam.Instance.teamList.Count == 1)
        {
            LaunchManager.instance.CreatedRoomWithMyOptions(roomName, "RankLevel", _rankInfo.levelRank, null);
        }
        else
        {
            string userIds = string.Empty;
            foreach (TeamItemInfo _info in MgrTeam.Instance.teamList)
            {
                if (_info.userId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id) continue;
                userIds = userIds + _info.userId.ToString() + ",";
            }
            userIds = userIds.Substring(0, userIds.Length - 1);
            string[] expectedUsers = userIds.Split(',');
            LaunchManager.instance.CreatedRoomWithMyOptions(roomName, "RankLevel", _rankInfo.levelRank, expectedUsers);
        }
    }

    /// <summary>
    /// Only a value of 3 does anything: it hides the background of every member slot, and other
    /// values are ignored.
    /// </summary>
    public void OnUpdateWaitTime(int _time)
    {
        if (_time == 3)
        {
            foreach (WndTeamItemMono _mono in mono.teamList)
            {
                CommonFunction.SetObjActive(_mono.bgObj, false);
            }
        }
    }

    /// <summary>
    /// Shared by the toggle clicks and the UIRefreshTeamFriendInfo event; the friend list is only
    /// rebuilt while LaunchManager.nowLevel is 0.
    /// </summary>
    void RefreshInfo(params object[] _obj)
    {
        if (LaunchManager.nowLevel == 0) SetTeamFriendList();
    }

    public void OnRefreshChatList(ChatInfo info)
    {
        // Ignored while the window is hidden. Below ten lines a new row is instantiated; at ten
        // the oldest wrapper at index 0 is moved to the end and rewritten, so the eleventh message
        // reuses the first row.
        if (!IsShow) return;
        GameObject itemWnd;
        if (MyChatList.Count < 10)
        {
            SubWndChatItem _item = new SubWndChatItem();
            itemWnd = CommonFunction.GetItemWnd(mono.chatGrid.gameObject, mono.chatPrefab.gameObject);
            _item.Init(itemWnd);
            _item.SetData(info);
            _item.Show();
            MyChatList.Add(_item);
        }
        else
        {
            SubWndChatItem _item = MyChatList[0];
            itemWnd = CommonFunction.ResetItemWnd(mono.chatGrid.gameObject, _item.baseWnd);
            MyChatList.Remove(_item);
            MyChatList.Add(_item);
            _item.SetData(info);
            _item.Show();
        }
        // A one-shot 0.2 s timer then calls ChatGridPosUpdate.
        MgrTimeDelegate.Instance.OnReginTimeDelegate(TimeDelegateType.UIChatGridPosUpdate, ChatGridPosUpdate, 0.2f, false);
    }

    public void OnUpdateTeamReadyHide()
    {
        foreach (SubWndTeamItem _item in teamItemList)
        {
            _item.SetInfoReadyVisible();
        }
    }

    /// <summary>
    /// Sets the chat scrollbar to 0 once the delay scheduled by OnRefreshChatList has passed.
    /// </summary>
    public void ChatGridPosUpdate()
    {
        mono.Obj_ChatScrollbar.value = 0;
    } 

    void SetTeamFriendList()
    {
        // Does nothing when the battle type is 3. A toggle value other than FRIEND or LATELY keeps
        // the empty dictionary.
        if (MgrTeam.Instance.GetCurrBattleType() == (int)FightType.RobotFight) return;
        Dictionary<int, TeamFriendInfo> _dicInfo = new Dictionary<int, TeamFriendInfo>();
        switch (_currTeamToggleType)
        {
            case teamToggleType.FRIEND:
                _dicInfo = MgrTeam.Instance.list;
                break;
            case teamToggleType.LATELY:
                _dicInfo = MgrBattleTeam.Instance.battleTeamList;
                break;
        }
       
        // Every existing entry is hidden first, skipping entries whose view object Unity reports
        // as destroyed. Users missing from the new data therefore stay hidden, and an empty source
        // leaves the panel blank.
        foreach (KeyValuePair<int, SubWndTeamFriendItem> _pair in _m_lTeamFriendItemDic)
        {
            if (!_pair.Value.mono.Equals(null))
            {
                CommonFunction.SetObjActive(_pair.Value.mono.gameObject,false);
            }
        }
      
        if (_dicInfo == null || _dicInfo.Count <= 0) return;

        foreach (KeyValuePair<int,TeamFriendInfo> _info in _dicInfo)
        {
            TeamFriendInfo _member = _info.Value;
            if (_member != null)
            {
                // The first time a userId appears, an entry is instantiated and registered; a
                // known userId has its entry reactivated and its data rewritten.
                if (!_m_lTeamFriendItemDic.ContainsKey(_member.userId))
                {
                    GameObject itemWnd = CommonFunction.GetItemWnd(mono.friendGrid.gameObject,mono.friendPrefab.gameObject);
                    itemWnd.SetActive(true);
                    SubWndTeamFriendItem currItem = new SubWndTeamFriendItem();
                    _m_lTeamFriendItemDic.Add(_member.userId, currItem);
                    currItem.Init(itemWnd);
                    currItem.SetData(_member);
                }else
                {
                    CommonFunction.SetObjActive(_m_lTeamFriendItemDic[_member.userId].mono.gameObject, true);
                    _m_lTeamFriendItemDic[_member.userId].SetData(_member);
                }
            }
        }
    }

    void RefreshTeamListInfo(params object[] _obj)
    {
        SetTeamItemList();
    }

    public void SetTeamItemList()
    {
        // A null or empty team list leaves the slots as they were.
        if (MgrTeam.Instance.teamList != null && MgrTeam.Instance.teamList.Count > 0)
        {
            // The fight button and all slots start hidden. Slot i is then bound to team entry i,
            // with its wrapper created on first use, so mono.teamList must hold at least as many
            // slots as there are team entries.
            CommonFunction.SetObjActive(mono.fightBtn,false);
            foreach (WndTeamItemMono _mono in mono.teamList)
            {
                CommonFunction.SetObjActive(_mono.gameObject,false);
            }
            int count = MgrTeam.Instance.teamList.Count;
            int existCount = teamItemList.Count;
            for (int i = 0; i < count; i++)
            {
                if (i > existCount - 1)
                {
                    SubWndTeamItem _item = new SubWndTeamItem();
                  
                        _item.Init(mono.teamList[i].gameObject);
                   
                    _item.SetData(MgrTeam.Instance.teamList[i]);
                    teamItemList.Add(_item);
                }
                else
                {
                    teamItemList[i].SetData(MgrTeam.Instance.teamList[i]);
                }
                // The fight button reappears only if some entry's roomId equals the local user id.
                if (MgrTeam.Instance.teamList[i].roomId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
                {
                    CommonFunction.SetObjActive(mono.fightBtn,true);
                }
                teamItemList[i].Show();
            }
            // Wrappers left over from a larger earlier team are hidden.
            for (int i = count; i < existCount; i++)
            {
                teamItemList[i].Hide();
            }
        }
    }

    public void ShowModel(bool _isShow)
    {
        for (int i = 0; i < teamItemList.Count; i++)
        {
            teamItemList[i].ShowModel(_isShow);
        }
    }

    /// <summary>
    /// Refreshes skill info only on the slot whose user id matches the local user.
    /// </summary>
    public void SetPlayerSkillInfo()
    {
        for (int i = 0; i < teamItemList.Count; i++)
        {
            if (teamItemList[i].GetUserId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
            {
                teamItemList[i].SetSkillInfo();
            }
        }
    }


}
