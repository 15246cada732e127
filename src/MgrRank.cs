/*
 * Fetches leaderboards from the server and caches them in a two-level dictionary, keyed first by
 * window rank type and then by the int rank type. Each Request method checks the cache first. On a
 * hit it tells the rank window to refresh from the cache and sends nothing; on a miss it sends the
 * matching sub-operation. GetRankList stores a reply under the window type its caller passes and
 * the RankType read from the reply, then refreshes the window. Entries are never replaced here, so
 * each list is fetched once until Init installs a fresh, empty dictionary.
 */
using System.Collections.Generic;
using IO.Operations;
using LitJson;
using UnityEngine;

 
public class MgrRank : BaseMgrSingleton<MgrRank>
{
    /// <summary>
    /// Outer key is the board (power, point, win, follower, like); inner key is the rank type int
    /// sent with the request.
    /// </summary>
    public Dictionary<WndRankType, Dictionary<int, List<RankInfo>>> dicRankList;//类型->排行榜类型

    public void Init()
    {
        dicRankList = new Dictionary<WndRankType, Dictionary<int, List<RankInfo>>>();
    }

    //请求战斗力排行榜
    public void RequestRankList()
    {
        // Only the outer key is checked here, the window is told to use rank type 0, and the
        // request carries no rank type.
        if (dicRankList.ContainsKey(WndRankType.Rank))
        {
            BaseWndSingleton<WndRank, WndRankMono>.Instance.OnRefreshRankInfo(WndRankType.Rank, 0);
            return;
        }
        
        JsonValue _value = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRanks, MySubOperationCode.GetRankList, _value, true);
    }

    //请求实力排行榜
    public void RequestPointRankList(int _rankType)
    {
        // A hit needs both the Point entry and this rank type. Another rank type already cached
        // under Point still triggers a request.
        if (dicRankList.ContainsKey(WndRankType.Point) && dicRankList[WndRankType.Point].ContainsKey(_rankType))
        {
            BaseWndSingleton<WndRank, WndRankMono>.Instance.OnRefreshRankInfo(WndRankType.Point, _rankType);
            return;
        }

        JsonValue _value = new JsonValue();
        _value.Add(CommonProtocolKey.RankType, _rankType);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRanks, MySubOperationCode.GetPointRankList, _value, true);
    }

    //请求胜场排行榜
    public void RequestWinRankList(int _rankType)
    {
        if (dicRankList.ContainsKey(WndRankType.Win) && dicRankList[WndRankType.Win].ContainsKey(_rankType))
        {
            BaseWndSingleton<WndRank, WndRankMono>.Instance.OnRefreshRankInfo(WndRankType.Win, _rankType);
            return;
        }

        JsonValue _value = new JsonValue();
        _value.Add(CommonProtocolKey.RankType, _rankType);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRanks, MySubOperationCode.GetWinRankList, _value, true);
    }

    //请求粉丝排行榜
    public void RequestFollowerRankList(int _rankType)
    {
        if (dicRankList.ContainsKey(WndRankType.Follower) && dicRankList[WndRankType.Follower].ContainsKey(_rankType))
        {
            BaseWndSingleton<WndRank, WndRankMono>.Instance.OnRefreshRankInfo(WndRankType.Follower, _rankType);
            return;
        }

        JsonValue _value = new JsonValue();
        _value.Add(CommonProtocolKey.RankType, _rankType);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRanks, MySubOperationCode.GetFollowerRankList, _value, true);
    }

    //请求点赞排行榜
    public void RequestLikeRankList(int _rankType)
    {
        if (dicRankList.ContainsKey(WndRankType.Like) && dicRankList[WndRankType.Like].ContainsKey(_rankType))
        {
            BaseWndSingleton<WndRank, WndRankMono>.Instance.OnRefreshRankInfo(WndRankType.Like, _rankType);
            return;
        }

        JsonValue _value = new JsonValue();
        _value.Add(CommonProtocolKey.RankType, _rankType);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyRanks, MySubOperationCode.GetLikeRankList, _value, true);
    }

    public void GetRankList(JsonValue _value, WndRankType _type)
    {
        // Element 0 of the reply is a header carrying RankType, and ranking rows start at index 1.
        int _rankType = _value.Get(0).Get("RankType").GetInt();
        // The inner dictionary is created on the first reply for this board.
        if (!dicRankList.ContainsKey(_type)) {
            Dictionary<int, List<RankInfo>> _listsByRankType = new Dictionary<int, List<RankInfo>>();
            dicRankList.Add(_type, _listsByRankType);
        }
        
        // If this rank type is already cached, the reply's rows are dropped and the cached list is
        // kept, so a repeated reply shows the old data.
        if (!dicRankList[_type].ContainsKey(_rankType))
        {
            List<RankInfo> _list = new List<RankInfo>();
            for (int i = 1; i < _value.GetLength(); i++)
            {
                JsonValue value = _value.Get(i);
                _list.Add(new RankInfo(value));
            }
            dicRankList[_type].Add(_rankType, _list);
        }

        // The window is refreshed whether the rows were just stored or already cached.
        BaseWndSingleton<WndRank, WndRankMono>.Instance.OnRefreshRankInfo(_type, _rankType);
    }
}

/// <summary>
/// One ranking row. It holds day, week and all-time values for four metrics, so the same type
/// serves every board.
/// </summary>
public class RankInfo
{
    public int playerRanking;                //个人排名
    public string roleIcon;                  //头像
    public string roleName;                  //玩家昵称

    public int MaxDayScores;
    public int MaxWeekScores;
    public int MaxScores;                  //历史战力

    public int MaxDayFirsts;
    public int MaxWeekFirsts;
    public int MaxFirsts;                  //历史胜场

    public int MaxDayFollower;
    public int MaxWeekFollower;
    public int MaxFollower;                  //历史粉丝

    public int MaxDayLike;
    public int MaxWeekLike;
    public int MaxLike;                  //历史点赞

    /// <summary>
    /// Every field is read by its fixed JSON key, so each row must carry all fifteen keys whichever
    /// board was requested.
    /// </summary>
    public RankInfo(JsonValue value)
    {
        playerRanking = value.Get("PlayerRanking").GetInt();
        roleIcon = value.Get("RoleIcon").GetString();
        roleName = value.Get("RoleName").GetString();
        MaxDayScores = value.Get("MaxDayScores").GetInt();
        MaxWeekScores = value.Get("MaxWeekScores").GetInt();
        MaxScores = value.Get("MaxScores").GetInt();
        MaxDayFirsts = value.Get("MaxDayFirsts").GetInt();
        MaxWeekFirsts = value.Get("MaxWeekFirsts").GetInt();
        MaxFirsts = value.Get("MaxFirsts").GetInt();
        MaxDayFollower = value.Get("MaxDayFollower").GetInt();
        MaxWeekFollower = value.Get("MaxWeekFollower").GetInt();
        MaxFollower = value.Get("MaxFollower").GetInt();
        MaxDayLike = value.Get("MaxDayLike").GetInt();
        MaxWeekLike = value.Get("MaxWeekLike").GetInt();
        MaxLike = value.Get("MaxLike").GetInt();
    }

}
