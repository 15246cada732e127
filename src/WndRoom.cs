/*
 * Team room window: it shows a friend or recent-opponent list to invite from, the room's member
 * slots and a room chat. For the room owner it also shows fight and add-robot buttons. Opening it
 * blocks server connection, requests the friend list and subscribes to two broadcasts that rebuild
 * the friend list and the member slots; closing unsubscribes them. Friend rows are kept by user id
 * and reused, and chat rows are capped at ten and recycled oldest first. Starting a fight needs
 * every member ready, and the room is created with the other human members as expected users.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using IO.Operations;
using UnityEngine.UI;

public class WndRoom : BaseWndSingleton<WndRoom, WndRoomMono>
{
    private List<SubWndRoomItem> itemList;
    List<SubWndChatItem> MyChatList;

    /// <summary>
    /// Friend rows keyed by user id; rows are never removed, only hidden, so a row lingers while
    /// its user is absent from the current list.
    /// </summary>
    Dictionary<int, SubWndTeamFriendItem> _m_lTeamFriendItemDic = new Dictionary<int, SubWndTeamFriendItem>();

    /// <summary>
    /// Selects which list the friend panel shows; each toggle sets it and rebuilds the panel.
    /// </summary>
    teamToggleType _currTeamToggleType;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        MyChatList = new List<SubWndChatItem>();
        _m_lTeamFriendItemDic = new Dictionary<int, SubWndTeamFriendItem>();
        itemList = new List<SubWndRoomItem>();
        CommonFunction.SetButtonClick(mono.backBtn, OnBackClick);
        CommonFunction.SetButtonClick(mono.sendBtn, OnChatSendClick);
        CommonFunction.SetButtonClick(mono.fightBtn, OnFightClick);
        CommonFunction.SetButtonClick(mono.btnAddRobot_1, OnAddRobot);
        CommonFunction.SetButtonClick(mono.btnAddRobot_2, OnAddRobot);
        CommonFunction.SetButtonClick(mono.btnAddRobot_3, OnAddRobot);
        _currTeamToggleType = teamToggleType.FRIEND;
        // Null toggles, or toggles without an object, get no click handler.
        foreach (teamToggleInfo _toggle in mono.toggleList)
        {
            if (_toggle == null || _toggle.teamObj == null)
            {
                continue;
            }
            CommonFunction.SetButtonClick(_toggle.teamObj, _go =>
            {
                _currTeamToggleType = _toggle.teamType;
                RefreshInfo();
            });
        }

    }
    public override void OnOpen()
    {
        base.OnOpen();
        //在组队时  禁止连接服务器
        BaseMgrSingleton<MgrTeam>.Instance.SetIsCanConnect(false);
        //获取好友信息  一开始就要 我战斗过的人要一进来就要数据
        BaseMgrSingleton<MgrTeam>.Instance.ReqTeamGetFriends();


        // Both handlers are removed again in OnClose.
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshTeamFriendInfo, RefreshInfo);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshTeamItemInfo, RefreshTeamListInfo);
    }

    public override void OnClose()
    {
        base.OnClose();
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshTeamFriendInfo);
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshTeamItemInfo);
    }

    void OnAddRobot(GameObject obj) {
        // The robot slot is taken from the button's object name; any other name does nothing.
        switch (obj.name) {
            case "btnAddRobot_1":
                BaseMgrSingleton<MgrRobot>.Instance.ReqAddRobotToTeam(1);
                break;
            case "btnAddRobot_2":
                BaseMgrSingleton<MgrRobot>.Instance.ReqAddRobotToTeam(2);
                break;
            case "btnAddRobot_3":
                BaseMgrSingleton<MgrRobot>.Instance.ReqAddRobotToTeam(3);
                break;
        }
    }

    void OnBackClick(GameObject obj)
    {
        // Leaving asks for the room to be removed before the window closes.
        BaseMgrSingleton<MgrTeam>.Instance.ReqTeamRemoveRoom();
        OnClose();
    }

    void OnChatSendClick(GameObject obj)
    {
        string sendContent = mono.chatInput.text;
        // Empty input only logs an error and sends nothing.
        if (string.IsNullOrEmpty(sendContent))
        {
            Debug.LogError("发送内容不允许为空！！！");
            return;
        }

        mono.chatInput.text = string.Empty;

        BaseMgrSingleton<MgrChat>.Instance.SendChatInfo(sendContent,SendType.Room);
    }

    void OnFightClick(GameObject obj)
    {
        var _curRank = BaseRefDataSingleton<RefRankList>.Instance.GetCurRank(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking);
        if (_curRank == null)
        {
            return;
        }

        if (BaseMgrSingleton<MgrTeam>.Instance.teamList.Count == 0)
        {
            return;
        }

        bool _isCanFight = true;
        //准备状态有变动的
        foreach (var _item in BaseMgrSingleton<MgrTeam>.Instance.teamList)
        {
            // One unready member, the owner's own entry included, blocks the start and shows a
            // hint.
            if (!_item.IsReady)
            {
                _isCanFight = false;
                break;
            }
        }
        if (!_isCanFight)
        {
            DebugGame.LogError("组队成员内还有成员没有开始准备！");
            CommonFunction.ShowHit("CanNotAllReady");
            return;
        }

        BaseMgrSingleton<MgrTeam>.Instance.SetCurrBattleType((int)FightType.TeamFight);
        string userStr = string.Empty;
        // Builds a comma-joined id list of the other human members, leaving out the local player
        // and robots; e.g. self 7, member 8 and a robot give "8,".
        foreach (TeamItemInfo _item in BaseMgrSingleton<MgrTeam>.Instance.teamList)
        {
            if (_item.userId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
            {
                continue;
            }
            if (_item.IsRobot)
            {
                continue;
            }
            userStr += _item.userId.ToString() + ",";
        }
        string matchName = "room_" + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id + "_" + BaseMgrSingleton<MgrTeam>.Instance.GenerateTimeStamp();

        // With no other humans the room is created with null users, as in the robot match.
        if (string.IsNullOrEmpty(userStr))
        {
            LaunchManager.instance.CreatedRoomWithMyOptions(matchName, "RankLevel", _curRank.levelRank, null);
        }
        else
        {
            // Drops the trailing comma so Split yields no empty entry: "8,9," becomes "8,9", then
            // {"8","9"}.
            userStr = userStr.Substring(0, userStr.Length - 1);
            string[] users = userStr.Split(',');
            LaunchManager.instance.CreatedRoomWithMyOptions(matchName, "RankLevel", _curRank.levelRank, users);
        }

    }

    private void RefreshInfo(params object[] _obj)
    {
        // The friend list is rebuilt only while LaunchManager.nowLevel is 0; otherwise broadcasts
        // and toggle clicks leave it as is.
        if(LaunchManager.nowLevel == 0)
            SetTeamFriendList();
    }

    #region Chat
    public void OnRefreshChatList(ChatInfo info)
    {
        // Messages that arrive while the window is hidden are dropped, not queued.
        if (!IsShow)
        {
            return;
        }
        
        // Up to ten rows are created; after that the oldest row at index 0 is reset, moved to the
        // end and refilled, so the eleventh message reuses the first message's row.
        if (MyChatList.Count < 10)
        {
            SubWndChatItem _subwnd = new SubWndChatItem();
            GameObject _chatObj = CommonFunction.GetItemWnd(mono.chatGrid.gameObject, mono.chatPrefab.gameObject);
            _subwnd.Init(_chatObj);
            _subwnd.SetData(info);
            _subwnd.Show();
            MyChatList.Add(_subwnd);
           
        }
        else
        {
            SubWndChatItem _sub = MyChatList[0];
            CommonFunction.ResetItemWnd(mono.chatGrid.gameObject, _sub.baseWnd);
            MyChatList.Remove(_sub);
            MyChatList.Add(_sub);
            _sub.SetData(info);
            _sub.Show();
           

        }
        // ChatGridPosUpdate runs after a 0.2 delay registered under a fixed timer type.
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIChatGridPosUpdate, ChatGridPosUpdate, 0.2f, false);
    }


    public void ChatGridPosUpdate()
    {
        mono.Obj_ChatScrollbar.value = 0.0f;
    }
    #endregion

    #region Friend
    //列表
    private void SetTeamFriendList()
    {
        // Starts empty, so a toggle type other than the two cases shows no rows; otherwise the
        // manager's dictionary is used directly.
        Dictionary<int, TeamFriendInfo> _tmpTeamFriendList = new Dictionary<int, TeamFriendInfo>();
        switch (_currTeamToggleType)
        {
            case teamToggleType.FRIEND:
                _tmpTeamFriendList = BaseMgrSingleton<MgrTeam>.Instance.list;
                break;
            case teamToggleType.LATELY:
                _tmpTeamFriendList = BaseMgrSingleton<MgrBattleTeam>.Instance.battleTeamList;
                break;
        }

        // Every row is hidden first and only users in the selected list are shown again; rows
        // whose mono equals null are skipped.
        foreach (var _item in _m_lTeamFriendItemDic)
        {
            if (!_item.Value.mono.Equals(null))
            {
                CommonFunction.SetObjActive(_item.Value.mono.gameObject, false);
            }
        }
        if (_tmpTeamFriendList != null && _tmpTeamFriendList.Count > 0)
        {
            foreach (KeyValuePair<int, TeamFriendInfo> _item in _tmpTeamFriendList)
            {
                TeamFriendInfo _info = _item.Value;
                if (_info != null)
                {
                    // A new user gets a fresh row that is stored, initialised and filled; a known
                    // user reuses its row.
                    if (!_m_lTeamFriendItemDic.ContainsKey(_info.userId))
                    {
                        GameObject _obj = CommonFunction.GetItemWnd(mono.friendGrid.gameObject, mono.friendPrefab.gameObject);
                        _obj.SetActive(true);
                        SubWndTeamFriendItem _sub = new SubWndTeamFriendItem();
                        _m_lTeamFriendItemDic.Add(_info.userId, _sub);
                        _sub.Init(_obj);
                        _sub.SetData(_info);
                    }
                    else
                    {
                        // Rows whose mono equals null stay in the dictionary but are neither shown
                        // nor updated.
                        if (!_m_lTeamFriendItemDic[_info.userId].mono.Equals(null))
                        {
                            CommonFunction.SetObjActive(_m_lTeamFriendItemDic[_info.userId].mono.gameObject, true);
                            _m_lTeamFriendItemDic[_info.userId].SetData(_info);
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region Team
    private void RefreshTeamListInfo(params object[] _obj)
    {
        SetTeamItemList();
    }

    //列表
    public void SetTeamItemList()
    {
        // Owner-only buttons are hidden first and shown again only when the first team entry's
        // roomId equals the local user id, so teamList needs at least one entry here.
        CommonFunction.SetObjActive(mono.fightBtn, false);
        CommonFunction.SetObjActive(mono.btnAddRobot_1, false);
        CommonFunction.SetObjActive(mono.btnAddRobot_2, false);
        CommonFunction.SetObjActive(mono.btnAddRobot_3, false);
        //GM 判断自己是否为房主  房主显示开始按钮 机器人按钮
        if (BaseMgrSingleton<MgrTeam>.Instance.teamList[0].roomId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
        {
            CommonFunction.SetObjActive(mono.fightBtn, true);
            CommonFunction.SetObjActive(mono.btnAddRobot_1, true);
            CommonFunction.SetObjActive(mono.btnAddRobot_2, true);
            CommonFunction.SetObjActive(mono.btnAddRobot_3, true);
        }
        // One slot controller per RoomItemInfo in the window's list, built on first use and
        // refreshed on every later call.
        for (int i = 0; i < mono.itemList.Count; i++)
        {

            RoomItemInfo _info = mono.itemList[i];
            int count = itemList.Count;
            if (i > count - 1)
            {
                SubWndRoomItem _sub = new SubWndRoomItem();
                _sub.Init(_info.itemMono.gameObject);
                _sub.SetData(_info);
                itemList.Add(_sub);
            }
            else
            {
                itemList[i].SetData(_info);
            }
        }
    }
    #endregion
}
