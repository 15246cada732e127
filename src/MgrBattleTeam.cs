/*
 * Holds battle partners keyed by user id. It merges server list responses into the dictionary and
 * applies status pushes, broadcasting UIRefreshTeamFriendInfo after each so the UI can redraw.
 * Init must run before either handler because it creates the dictionary. Request methods only
 * send; their results arrive through the two handler methods.
 */
using IO.Operations;
using System.Collections.Generic;

public class MgrBattleTeam : BaseMgrSingleton<MgrBattleTeam>
{
    /// <summary>
    /// 伙伴列表数据
    /// </summary>
    public Dictionary<int, TeamFriendInfo> battleTeamList ;

    public void Init()
    {
        // Replaces any earlier dictionary, which drops all partners.
        battleTeamList = new Dictionary<int, TeamFriendInfo>();
    }

    /// <summary>
    /// 请求获取战斗伙伴
    /// </summary>
    public void ReqGetBattleTeamFriends()
    {
        JsonValue _jsonSend = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyBattleTeam, MySubOperationCode.GetList, _jsonSend, true);
    }

    /// <summary>
    /// 申请添加伙伴
    /// </summary>
    /// <param name="_teamUserId"></param>
    public void ReqAddBattleTeamFriend(int _teamUserId)
    {
        JsonValue _jsonSend = new JsonValue();
        _jsonSend.Add("TeamUserId", _teamUserId);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyBattleTeam, MySubOperationCode.AddItem, _jsonSend, true);
    }

    /// <summary>
    /// 获取伙伴列表请求的回调
    /// </summary>
    /// <param name="jsonData"></param>
    public void GetBattleTeamFriendsListResult(JsonValue jsonData)
    {
        // Merges the response into the list, so partners missing from the response stay in it.
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            TeamFriendInfo _info;
            JsonValue _friend = jsonData.Get(i);

            // Skips null elements and elements without an Id.
            if (_friend.IsNull() || _friend.Get("Id").IsNull()) continue;

            int _key = _friend.Get("Id").GetInt();

            // A known partner is updated in place through ReSetInfo, so the same object stays in
            // the list; an unknown one is built from the JSON and stored.
            _info = GetTeamFriendInfo(_key);
            if (_info == null)
            {
                _info = CommomJsonToObj.GetTeamFriendInfo(_friend);
                if (!battleTeamList.ContainsKey(_key))
                {
                    battleTeamList.Add(_key, _info);
                }
                else
                {
                    battleTeamList[_key] = _info;
                }
            }
            else
            {
                _info.ReSetInfo(_friend);
            }
        }
        // Broadcasts even when every element was skipped.
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshTeamFriendInfo);
    }

    /// <summary>
    /// 有聊天信息更改，刷新添加好友的按钮状态
    /// </summary>
    /// <param name="jsonData"></param>
    public void UpdateBattleFriendStatusByUserId(JsonValue jsonData)
    {
        if (!jsonData.IsNull())
        {
            // Type 0 updates MgrTeam's list and type 1 updates this one. Other types or unknown
            // ids change nothing, but the broadcast still goes out.
            int _type = jsonData.Get("FriendType").GetInt();
            int _friendId = jsonData.Get("FriendId").GetInt();
            switch (_type)
            {
                case 0:
                    if (MgrTeam.Instance.list.ContainsKey(_friendId))
                    {
                        MgrTeam.Instance.list[_friendId].playerStatus = jsonData.Get("FriendState").GetInt();
                    }
                    break;
                case 1:
                    if (battleTeamList.ContainsKey(_friendId))
                    {
                        battleTeamList[_friendId].playerStatus = jsonData.Get("FriendState").GetInt();
                    }
                    break;
            }
            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshTeamFriendInfo, null);
        }
    }

    /// <summary>
    /// 检索外部历史列表
    /// </summary>
    /// <param name="_userId"></param>
    /// <returns></returns>
    public TeamFriendInfo GetTeamFriendInfo(int _userId)
    {
        // The result depends only on ContainsKey. The first pass returns the entry if it is
        // present; otherwise null comes back, at once when the dictionary is empty.
        for (int i = 0; i < battleTeamList.Count; i++)
        {
            if (battleTeamList.ContainsKey(_userId))
            {
                return battleTeamList[_userId];
            }
        }
        return null;
    }
}
