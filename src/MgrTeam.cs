/*
 * Holds the client's team-room state and sends or handles the team, invite and battle-room
 * messages. Request methods build a JsonValue and send it through BaseProtocolRequest. Result
 * handlers fill teamList and teamDic (members of the current room, with roomId and roomType) and
 * list (friends with their status) from server data, then open the matching window or send a
 * broadcast. GetTeamItemListResult also loads the local player's hero and skills into
 * MgrHeroCombatConfig, which OnSynchroData later copies into LaunchManager's chosen hero and skill
 * list. Battle room names pass through UserInfo.LastBattleRoomName: the sender stores and sends
 * one, and other members store it and join that room. TeamFriendInfo and TeamItemInfo are records
 * that can overwrite their fields from a JSON object.
 */
using System;


using System.Collections.Generic;
using IO.Operations;
using UnityEngine;

public class MgrTeam : BaseMgrSingleton<MgrTeam>
{
    /// <summary>
    /// Keyed by userId and filled alongside teamList; both are cleared and rebuilt together.
    /// </summary>
    public Dictionary<int, TeamItemInfo> teamDic = new Dictionary<int, TeamItemInfo>();
    /// <summary>
    /// Friends keyed by user id; created in Init, so it is null before Init runs.
    /// </summary>
    public  Dictionary<int, TeamFriendInfo> list;

    /// <summary>
    /// Member order follows the server's TeamList; SendRoomNameToTeamRoom checks the first entry.
    /// </summary>
    public List<TeamItemInfo> teamList;

    public int roomId;

    /// <summary>
    /// Taken from the last team list and sent with every invite, unlike _currBattleType.
    /// </summary>
    public int roomType;

    /// <summary>
    /// Set false in Init and true in OnSynchroData; nothing else in this class changes it.
    /// </summary>
    public bool _inBattle = false;

    public string _teamColor_0 = string.Empty;
    public string _teamColor_1 = string.Empty;
    public string _teamColor_2 = string.Empty;

    bool _isCanConnect = false;
    /// <summary>
    /// Sent as RoomType by ReqTeamAddRoom; set through SetCurrBattleType, or copied from roomType
    /// when the local player appears in a team list.
    /// </summary>
    private int _currBattleType = 0;

    public void SetIsBattleStart(bool _isStart)
    {
        this._isBattleStart = _isStart;
    }
    public bool GetIsBattleStart()
    {
        return _isBattleStart;
    }

    public bool GetIsCanConnect()
    {
        return _isCanConnect;
    }
    public void SetIsCanConnect(bool _isConnect)
    {
        _isCanConnect = _isConnect;
    }

    public int GetCurrBattleType()
    {
        return _currBattleType;
    }
    public void SetCurrBattleType(int _battleType)
    {
        _currBattleType = _battleType;
    }

    /// <summary>
    /// Reset to false each time a team list arrives in GetTeamItemListResult.
    /// </summary>
    bool _isBattleStart = false;

    /// <summary>
    /// teamDic is created by its field initializer, not here, so Init does not replace it.
    /// </summary>
    public void Init()
    {
        _inBattle = false;
        list = new Dictionary<int, TeamFriendInfo>();
        teamList = new List<TeamItemInfo>();
    }

    #region 组队创建实例房 操作
    /// <summary>
    /// Sends _currBattleType, so SetCurrBattleType or a team list must set it before this call.
    /// </summary>
    public void ReqTeamAddRoom()
    {
        JsonValue addContent = new JsonValue();
        addContent.Add("RoomType", this._currBattleType);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeam, MySubOperationCode.AddItem, addContent, true);
    }
    /// <summary>
    /// Resends the add-room request with the current _currBattleType.
    /// </summary>
    public void OnReConnectOpBak()
    {
        BaseMgrSingleton<MgrTeam>.Instance.ReqTeamAddRoom();
    }
    /// <summary>
    /// The local lists are cleared only when the parameterised RemoveTeamRoomResult sees ReturnCode
    /// 1.
    /// </summary>
    public void ReqTeamRemoveRoom()
    {
        JsonValue addContent = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeam, MySubOperationCode.DeleteItem, addContent, true);
    }
    /// <summary>
    /// The reply is handled by GetTeamFriendsListResult.
    /// </summary>
    public void ReqTeamGetFriends()
    {
        JsonValue addContent = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeam, MySubOperationCode.GetList, addContent, true);
    }

    /// <summary>
    /// 邀请好友
    /// </summary>
    /// <param name="_inviteUserId">被邀请好友的id</param>  
    /// <param name="_inviteType">1是好友私聊邀请，2是世界邀请</param>
    public void ReqTeamInvitePlayer(string _inviteUserId, int _inviteType)
    {
        JsonValue addContent = new JsonValue();
        addContent.Add("InviteUserId", _inviteUserId);
        addContent.Add("InviteType", _inviteType);
        addContent.Add("RoomType", this.roomType);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem, addContent, true);
        CommonFunction.ShowHit("HadInvite");
    }

    /// <summary>
    /// 世界邀请好友
    /// </summary>
    /// <param name="_inviteType">1是好友私聊邀请，2是世界邀请</param>
    public void ReqTeamInvitePlayer( int _inviteType)
    {
        JsonValue addContent = new JsonValue();
        addContent.Add("InviteType", _inviteType);
        addContent.Add("RoomType", this.roomType);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem, addContent, true);
        CommonFunction.ShowHit("HadInvite");
    }

    /// <summary>
    /// 收到邀请者发送的请求后响应
    /// </summary>
    /// <param name="_result">0不同意 1同意</param>
    /// <param name="_inviteUserId">被邀请好友的id</param>
    /// <param name="_roomId">被邀请的房间id</param>
    /// <param name="_roomType">被邀请的房间类型</param>
    public void ResTeamInviteTo(int _result, int _inviteUserId, int _roomId, int _roomType)
    {
        JsonValue addContent = new JsonValue();
        addContent.Add("Result", _result);
        addContent.Add("InviteUserId", _inviteUserId);
        addContent.Add("RoomId", _roomId);
        addContent.Add("RoomType", _roomType);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeamInvite, MySubOperationCode.UpdateItem, addContent, true);
    }

    /// <summary>
    /// 创建组队
    /// </summary>
    /// <param name="_response"></param>
    public void AddTeamRoomResult(ExitGames.Client.Photon.OperationResponse _response)
    {
        if (_response.ReturnCode != 1)
        {
            Debug.LogError("创建组队失败！！！");
        }
    }

    /// <summary>
    /// 取消组队成功
    /// </summary>
    /// <param name="_response"></param>
    public void RemoveTeamRoomResult(ExitGames.Client.Photon.OperationResponse _response)
    {
        if (_response.ReturnCode == 1)
        {
            this.teamList.Clear();
            this.teamDic.Clear();
        }
    }

    /// <summary>
    /// Clears team data unconditionally, and when LaunchManager.nowLevel is 0 also closes WndTeam
    /// and WndRoom if they are showing.
    /// </summary>
    public void RemoveTeamRoomResult()
    {
        this.teamList.Clear();
        this.teamDic.Clear();
        if(LaunchManager.nowLevel == 0)
        {
            if (!BaseWndSingleton<WndTeam, WndTeamMono>.Instance.Equals(null) && BaseWndSingleton<WndTeam, WndTeamMono>.Instance.IsShow)
            {
                BaseWndSingleton<WndTeam, WndTeamMono>.Instance.OnClose();
            }
            if (!BaseWndSingleton<WndRoom, WndRoomMono>.Instance.Equals(null) && BaseWndSingleton<WndRoom, WndRoomMono>.Instance.IsShow)
            {
                BaseWndSingleton<WndRoom, WndRoomMono>.Instance.OnClose();
            }
        }

        
        
    }

    /// <summary>
    /// 返回邀请信息
    /// </summary>
    /// <param name="_json"></param>
    public void ReqTeamRoomResult(JsonValue _json)
    {
        int id = _json.Get("Id").GetInt();
        string roleName = _json.Get("RoleName").GetString();
        string roleIcon = _json.Get("RoleIcon").GetString();
        int playerRanking = _json.Get("PlayerRanking").GetInt();
        int inviteType = _json.Get("InviteType").GetInt();
        int roomId = _json.Get("RoomId").GetInt();
        int roomType = _json.Get("RoomType").GetInt();
        if (inviteType == 2)//世界
        {
            BaseMgrSingleton<MgrChat>.Instance.getChatSuccess(_json);

        }
        else
        {
            if (BaseMgrSingleton<MgrMyRelation>.Instance.isBlack(id))  //在黑名单内，不弹框
                return;
            BaseWndSingleton<WndInvite, WndInviteMono>.Instance.OnOpen();
            BaseWndSingleton<WndInvite, WndInviteMono>.Instance.SetData(id, roleName, roleIcon, playerRanking, inviteType, roomId, roomType);
        }
    }

    #endregion

    /// <summary>
    /// 发送房间名字到组队房间的方法
    /// </summary>
    /// <param name="_roomName"></param>
    public void SendRoomNameToTeamRoom(string _roomName)
    {
        if (BaseMgrSingleton<MgrTeam>.Instance.teamList.Count > 0 &&
            BaseMgrSingleton<MgrTeam>.Instance.teamList.Count >= 1 &&
            BaseMgrSingleton<MgrTeam>.Instance.teamList[0].roomId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
        {
            ReqSendRoomNameToTeam(_roomName);
        }
    }

    /// <summary>
    /// 发送组队中，房主创建的实例房名字
    /// </summary>
    /// <param name="_roomName"></param>
    public void ReqSendRoomNameToTeam(string _roomName)
    {
        JsonValue addContent = new JsonValue();
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomName = _roomName;
        addContent.Add("RoomName", _roomName);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyBattleRoom, MySubOperationCode.AddItem, addContent, true);
    }

    /// <summary>
    /// 收到组队房主创建的实例房名字时
    /// </summary>
    /// <param name="_json"></param>
    public void ReqSendRoomNameToTeamResult(JsonValue _json)
    {
        string roomName = _json.Get("RoomName").GetString();
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomName = roomName;
        int roomId = _json.Get("RoomId").GetInt();
        if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id != roomId)
        {
            Debug.LogError("准备开始加入游戏房间_roomName：" + roomName);
            LaunchManager.instance.JoinRoomWithName(roomName, false);
        }
    }
    /// <summary>
    /// Result 0 shows the refusal hint and 100 the dissolved-room hint; any other value shows
    /// nothing.
    /// </summary>
    public void ResTeamInviteResult(JsonValue _json)
    {
        int result = _json.Get("Result").GetInt();
        if (result == 0)
        {
            CommonFunction.ShowHit("RefuseInvite");
        }
        if (result == 100)
        {
            CommonFunction.ShowHit("RoomDissolve");
        }
    }

    /// <summary>
    /// 房主在等待阶段开始后， 向玩家发送信息
    /// </summary>
    /// <param name="_playerNum"></param>
    public void ReqSendBattleInfoToUser(int _playerNum)
    {
        JsonValue addContent = new JsonValue();
        addContent.Add("BattleRoomName", BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomName);
        addContent.Add("BattlePlayerNum", _playerNum);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyBattleRoom, MySubOperationCode.UpdateItem, addContent, true);

        ReYunGame.Instance.Game_SetEvent("StartBattle", null);
    }

    /// <summary>
    /// 游戏结束，返回大厅界面时，清除实例房相关数据
    /// </summary>
    public void ReqSendResetRoomInfoToUser()
    {
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomName = string.Empty;
        BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleCreatedDate = 0;
        JsonValue addContent = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyBattleRoom, MySubOperationCode.DeleteItem, addContent, true);
    }

    /// <summary>
    /// 向房间内服务器更新，自己是否准备完成
    /// </summary>
    /// <param name="_isReady"></param>
    public void ReqSendReadyInfoToUser(bool _isReady)
    {

        JsonValue addContent = new JsonValue();
        addContent.Add("IsReady", _isReady);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeamExtend, MySubOperationCode.UpdateItem, addContent, true);
    }


    /// <summary>
    /// 房主发送生成的一组位置id到组队房间中，房主首先调用修改云数据，改完数据返回成功之后，
    /// 我具体想要实现的设计模式，是房主改完数据通知后台数据，后台数据返回修改成功之后，更新服务数据，然后在同步现有表数据给所有玩家，告知玩家进入实例房
    /// </summary>
    /// <param name="_teamId"></param>
    /// <param name="_itemId"></param>
    public void ReqSendPositionInfoToRoom(int _teamId, int _itemId)
    {
        JsonValue addContent = new JsonValue();
        addContent.Add("TeamId", _teamId);
        addContent.Add("ItemId", _itemId);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeam, MySubOperationCode.UpdateItem, addContent, true);
    }

    /// <summary>
    /// Reads only the first element of the array; an empty array leaves UserInfo unchanged.
    /// </summary>
    public void ResSendBattleInfoForUpdate(JsonValue _json)
    {
        if (_json.GetLength() > 0)
        {
            _json = _json.Get(0);
            string lastBattleRoomName = _json.Get("LastBattleRoomName").GetString();
            int lastBattleCreatedDate = _json.Get("LastBattleCreatedDate").GetInt();
            int lastBattleRoomPlayerNum = _json.Get("LastBattleRoomPlayerNum").GetInt();
            BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomName = lastBattleRoomName;
            BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleCreatedDate = lastBattleCreatedDate;
            BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomPlayerNum = lastBattleRoomPlayerNum;
        }
    }

    /// <summary>
    /// Entries that are null or have no Id are skipped. Known friends are updated in place and new
    /// ones are added, but friends missing from the reply are never removed. The broadcast is sent
    /// even when the reply is empty.
    /// </summary>
    public void GetTeamFriendsListResult(JsonValue jsonData)
    {
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue itemJson = jsonData.Get(i);

            if ((itemJson != null) && (!itemJson.IsNull()) && (!itemJson.Get("Id").IsNull()))
            {
                int userId = itemJson.Get("Id").GetInt();
                TeamFriendInfo info = this.GetTeamFriendInfo(userId);

                if (info == null)
                {
                    info = CommomJsonToObj.GetTeamFriendInfo(itemJson);

                    if (!list.ContainsKey(userId))
                        list.Add(userId, info);
                    else
                        list[userId] = info;
                }
                else
                {
                    info.ReSetInfo(itemJson);
                }
            }
        }
        //更新队伍头像
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshTeamFriendInfo);
    }

    /// <summary>
    /// Returns the entry stored under _userId, or null. With an empty list the loop body never runs
    /// and null is returned.
    /// </summary>
    public TeamFriendInfo GetTeamFriendInfo(int _userId)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list.ContainsKey(_userId))
            {
                return list[_userId];
            }
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the room from scratch: the lists are cleared, and roomId and roomType are replaced
    /// before members are read.
    /// </summary>
    public void GetTeamItemListResult(JsonValue jsonData)
    {
        _isBattleStart = false;
        this.teamList.Clear();
        this.teamDic.Clear();
        roomId = jsonData.Get("RoomId").GetInt();
        roomType = jsonData.Get("RoomType").GetInt();
        JsonValue teamList = jsonData.Get("TeamList");
        for (int i = 0; i < teamList.GetLength(); i++)
        {
            JsonValue itemJson = teamList.Get(i);
            // Null member slots are skipped.
            if (itemJson.IsNull())
                continue;

            int userId = itemJson.Get("Id").GetInt();

            if (userId == BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id)
            {
                //初始化我的战斗配置！！！！！！
                this._currBattleType = this.roomType;
                // The ids arrive as strings and go through int.Parse, so a non-numeric value
                // throws FormatException and stops the rest of the update.
                string heroId = itemJson.Get("HeroId").GetString();
                string skillOneId = itemJson.Get("SkillOneId").GetString();
                string skillTwoId = itemJson.Get("SkillTwoId").GetString();
                string skillThreeId = itemJson.Get("SkillThreeId").GetString();
                HeroInfo _heroInfo = BaseMgrSingleton<MgrHero>.Instance.GetHeroInfo(int.Parse(heroId));
                SkillInfo _skillInfo1 = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(int.Parse(skillOneId));
                SkillInfo _skillInfo2 = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(int.Parse(skillTwoId));
                SkillInfo _skillInfo3 = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(int.Parse(skillThreeId));
                BaseMgrSingleton<MgrHeroCombatConfig>.Instance.SetCombatConfig(_heroInfo, _skillInfo1, _skillInfo2, _skillInfo3);
                // Joining a new team list clears any battle room name and date left from an
                // earlier battle.
                BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleRoomName = string.Empty;
                BaseMgrSingleton<MgrLogin>.Instance.UserInfo.LastBattleCreatedDate = 0;
            }

            // The lists were cleared above, so this finds only members added earlier in this
            // reply. A repeated Id updates that entry instead of being added twice, which keeps
            // teamDic.Add from failing on a duplicate key.
            TeamItemInfo info = this.GetTeamItemInfo(userId);
            if (info == null)
            {
                info = CommomJsonToObj.GetTeamItemInfo(itemJson);
                this.teamList.Add(info);
                this.teamDic.Add(info.userId, info);
            }
            else
            {
                info.ReSetInfo(itemJson);
            }
        }

        // SingleFight and TeamFight also request the friend list before opening their window;
        // RobotFight opens its window only. Other room types open nothing. Windows already open
        // are not reopened.
        switch (this.roomType)
        {
            case (int)FightType.SingleFight:
                if (!BaseWndSingleton<WndTeam, WndTeamMono>.Instance.isOpen)
                {
                    BaseMgrSingleton<MgrTeam>.Instance.ReqTeamGetFriends();
                    BaseWndSingleton<WndTeam, WndTeamMono>.Instance.OnOpen();
                }
                break;
            case (int)FightType.TeamFight:
                if (!BaseWndSingleton<WndRoom, WndRoomMono>.Instance.isOpen)
                {
                    BaseMgrSingleton<MgrTeam>.Instance.ReqTeamGetFriends();
                    BaseWndSingleton<WndRoom, WndRoomMono>.Instance.OnOpen();
                }
                break;
            case (int)FightType.RobotFight:
                if (!BaseWndSingleton<WndRobotMatch, WndRobotMatchMono>.Instance.isOpen)
                {
                    BaseWndSingleton<WndRobotMatch, WndRobotMatchMono>.Instance.OnOpen();
                }
                break;
        }

        // The broadcast is sent for every room type.
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshTeamItemInfo);
    }

    /// <summary>
    /// Returns the first member with this userId, or null.
    /// </summary>
    public TeamItemInfo GetTeamItemInfo(int _userId)
    {
        for (int i = 0; i < teamList.Count; i++)
        {
            if (_userId == teamList[i].userId)
            {
                return teamList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Asks the server to cancel the wait; CancelTeamWait below is the local step that leaves the
    /// Photon room.
    /// </summary>
    public void OnCancelTeamWait()
    {
        JsonValue jsonData = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTeam, MySubOperationCode.CancelTeamWait, jsonData, true);
    }
    public void CancelTeamWait()
    {
        PhotonNetwork.LeaveRoom();
    }

    /// <summary>
    /// Rebuilds the chosen skill list from scratch. When both guide flags are on, it uses the guide
    /// hero and three guide skills. Otherwise it uses the combat config, adding only non-null
    /// skills. Either way the hero's own skill comes last: with skill2 null the list becomes
    /// skill1, skill3, hero skill.
    /// </summary>
    public void OnSynchroData()
    {
        Debug.Log("<Color=Cyan>进入战斗前  同步 需要的战斗数据</Color>");

        _inBattle = true;
        LaunchManager.instance.ChosenSkillTypeList.Clear();
        if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
        {
           

            LaunchManager.instance.SetChosenHeroID(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GuidHeroId);
            LaunchManager.instance.ChosenSkillTypeList.Add(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GuidSkillId1);
            LaunchManager.instance.ChosenSkillTypeList.Add(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GuidSkillId2);
            LaunchManager.instance.ChosenSkillTypeList.Add(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GuidSkillId3);
            RefHero _refHero = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GuidHeroId);
            if (_refHero != null)
            {
                LaunchManager.instance.ChosenSkillTypeList.Add(_refHero.heroSkillId);
            }
            
        }
        else
        {
          
            LaunchManager.instance.SetChosenHeroID(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curHero.heroId);
            if (BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill1 != null)
            {
                LaunchManager.instance.ChosenSkillTypeList.Add(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill1.skillId);
            }
            if (BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill2 != null)
            {
                LaunchManager.instance.ChosenSkillTypeList.Add(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill2.skillId);
            }
            if (BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill3 != null)
            {
                LaunchManager.instance.ChosenSkillTypeList.Add(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curSkill3.skillId);
            }
            
            RefHero _refHero = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(BaseMgrSingleton<MgrHeroCombatConfig>.Instance.curHero.heroId);

            if (_refHero != null)
            {
                // The fixed id 6001 is used unless the hero's configured skill has skillIsReady
                // set.
                int _refHeroSkillId = 6001;
                RefSkill refSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_refHero.heroSkillId);
                if (refSkill.skillIsReady)
                {
                    _refHeroSkillId = refSkill.skillId;
                }

                LaunchManager.instance.ChosenSkillTypeList.Add(_refHeroSkillId);
            }
        }
    }



    /// <summary>
    /// Returns the first member matching both teamId and itemId, or null.
    /// </summary>
    public TeamItemInfo GetTeamItemInfoById(int teamId, int itemId)
    {
        foreach (TeamItemInfo _item in teamList)
        {
            if (_item.teamId == teamId && _item.itemId == itemId)
            {
                return _item;
            }
        }
        return null;
    }

    /// <summary>
    /// 时间戳变量
    /// </summary>
    /// <returns></returns>
    public int GenerateTimeStamp()
    {
        return Convert.ToInt32((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
    }

    /// <summary>
    /// Expects at least eight hex digits in RRGGBBAA order with no leading '#'; shorter input makes
    /// Substring throw. For example, "FF800080" gives r 255 → 1.0, g 128 → about 0.502, b 0 → 0, a
    /// 128 → about 0.502.
    /// </summary>
    public Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);

        float R = r / 255f;
        float G = g / 255f;
        float B = b / 255f;
        float A = a / 255f;

        return new Color(R, G, B, A);
    }
}

/// <summary>
/// Friend row shown in team and invite lists, stored in MgrTeam.list by userId.
/// </summary>
public class TeamFriendInfo
{
    public TeamFriendInfo(int _userId, string _userName, string _roleName, string _roleIcon, int _playerRanking, int _playerStatus)
    {
        userId = _userId;
        userName = _userName;
        roleName = _roleName;
        roleIcon = _roleIcon;
        playerRanking = _playerRanking;
        playerStatus = _playerStatus;
    }


    public int userId;
    public string userName;
    public string roleName;
    public string roleIcon;
    public int playerRanking;
    /// <summary>
    /// 0不在线，1在线，2被邀位->( 等待组队中邀请)3 等待战斗阶段中(邀请房),,5 战斗中
    /// </summary>
    public int playerStatus;

    /// <summary>
    /// Overwrites every field, including userId, from the JSON; the RoleName key fills roleName.
    /// </summary>
    public void ReSetInfo(JsonValue _json)
    {
        int userId = _json.Get("Id").GetInt();
        string userName = _json.Get("UserName").GetString();
        string nickName = _json.Get("RoleName").GetString();
        string roleIcon = _json.Get("RoleIcon").GetString();
        int playerRanking = _json.Get("PlayerRanking").GetInt();
        int playerStatus = _json.Get("PlayerStatus").GetInt();
        this.userId = userId;
        this.userName = userName;
        this.roleName = nickName;
        this.roleIcon = roleIcon;
        this.playerRanking = playerRanking;
        this.playerStatus = playerStatus;
    }
}

/// <summary>
/// One room member, stored in both teamList and teamDic.
/// </summary>
public class TeamItemInfo
{
    public TeamItemInfo()
    {

    }
    /// <summary>
    /// heroModel is looked up from RefHeroList by the parsed heroId, so heroId must be a numeric id
    /// found in that table.
    /// </summary>
    public TeamItemInfo(int _userId, int _roomId, string _roomName, int _teamId, int _itemId, string _userName, string _roleName, string _roleIcon, int _playerRanking, string _heroId, string _skillOneId, string _skillTwoId, string _skillThreeId, bool _isRobot, bool _isReady)
    {
        userId = _userId;
        roomId = _roomId;
        roomName = _roomName;
        teamId = _teamId;
        itemId = _itemId;
        userName = _userName;
        roleName = _roleName;
        roleIcon = _roleIcon;
        playerRanking = _playerRanking;
        heroId = _heroId;
        heroModel = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(int.Parse(heroId)).heroModel;
        skillId1 = _skillOneId;
        skillId2 = _skillTwoId;
        skillId3 = _skillThreeId;
        IsRobot = _isRobot;
        IsReady = _isReady;
    }
    public int userId;
    public int roomId;
    public string roomName;
    public int teamId;
    public int itemId;
    public bool IsRobot;
    /// <summary>
    /// Defaults to true for objects made with the parameterless constructor.
    /// </summary>
    public bool IsReady = true;
    public string userName;
    public string roleName;
    public string roleIcon;
    public int playerRanking;
    public string heroId;
    public string heroModel;
    public string skillId1;
    public string skillId2;
    public string skillId3;

    /// <summary>
    /// Overwrites every field from the JSON and looks heroModel up again from the new heroId.
    /// </summary>
    public void ReSetInfo(JsonValue _json)
    {
        int userId = _json.Get("Id").GetInt();
        int roomId = _json.Get("RoomId").GetInt();
        string roomName = _json.Get("RoomName").GetString();
        int teamId = _json.Get("TeamId").GetInt();
        int itemId = _json.Get("ItemId").GetInt();
        string userName = _json.Get("UserName").GetString();
        string roleName = _json.Get("RoleName").GetString();
        string roleIcon = _json.Get("RoleIcon").GetString();
        int playerRanking = _json.Get("PlayerRanking").GetInt();
        string heroId = _json.Get("HeroId").GetString();
        string skillOneId = _json.Get("SkillOneId").GetString();
        string skillTwoId = _json.Get("SkillTwoId").GetString();
        string skillThreeId = _json.Get("SkillThreeId").GetString();
        string isRobotStr = _json.Get("IsRobot").GetString();
        // A blank IsRobot value counts as false; otherwise only 1 counts as true, so "1" gives
        // true and "0" gives false.
        bool IsRobot = (isRobotStr.Trim() == string.Empty ? false : _json.Get("IsRobot").GetInt() == 1);
        bool isReady = _json.Get("IsReady").GetBoolean();

        this.userId = userId;
        this.roomId = roomId;
        this.roomName = roomName;
        this.teamId = teamId;
        this.itemId = itemId;
        this.userName = userName;
        this.roleName = roleName;
        this.roleIcon = roleIcon;
        this.playerRanking = playerRanking;
        this.heroId = heroId;
        this.heroModel = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(int.Parse(heroId)).heroModel;
        this.skillId1 = skillOneId;
        this.skillId2 = skillTwoId;
        this.skillId3 = skillThreeId;
        this.IsRobot = IsRobot;
        this.IsReady = isReady;
    }
}
