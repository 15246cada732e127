/*
 * Fetches a user's fight records and uploads one finished fight's summary. RequestRecordList keeps
 * a callback, and RecvRecordList replaces list with the response's non-null entries before running
 * that callback. Init must run first because it creates the list.
 */
using IO.Operations;
using System.Collections.Generic;

public class MgrFightRecord :BaseMgrSingleton<MgrFightRecord>
{

    //战斗记录列表.
    public List<FightRecordInfo> list ;

    //刷新后回调
    System.Action callback;

    public MgrFightRecord()
    {

    }

    public void Init()
    {
        list = new List<FightRecordInfo>();
    }

    #region 请求

    public void RequestRecordList(int _userId, System.Action _callback = null)
    {
        // Only one callback is kept and it is never cleared, so a later reply with no new request
        // runs it again.
        callback = _callback;
        JsonValue _jsonSend = new JsonValue();
        _jsonSend.Add("UserId", _userId);
        
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyFightRecords, MySubOperationCode.GetList, _jsonSend, true);
    }
    //添加一次记录
    public void AddFightRecordItem(int _fightSeason, FightType _FightType,int _killCount ,int _deathCount ,int _assistCount,int _fightDuringTime ,int _fightScore,int _fightRanking )
    {
        JsonValue _jsonSend = new JsonValue();

        _jsonSend.Add("FightSeason", _fightSeason);
        // The fight type goes out as its int value.
        _jsonSend.Add("FightType", (int)_FightType);
        _jsonSend.Add("KillCount", _killCount);
        _jsonSend.Add("DeathCount", _deathCount);
        _jsonSend.Add("AssistCount", _assistCount);
        _jsonSend.Add("FightDuringTime", _fightDuringTime);
        _jsonSend.Add("FightScore", _fightScore);
        _jsonSend.Add("FightRanking", _fightRanking);
        

        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyFightRecords, MySubOperationCode.AddItem, _jsonSend,true);

    }

    #endregion


    #region 回调

    public void RecvRecordList(JsonValue _value)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = null;
        }
        // Drops the previous reply's records; an empty reply leaves the list empty.
        list.Clear();


		for (int i = 0; i < _value.GetLength(); i++)
        {
			JsonValue _jv = _value.Get(i);
			// Null elements are skipped, so list can be shorter than the response.
			if(!_jv.IsNull())
			{
				FightRecordInfo _frInfo  = new FightRecordInfo(_jv);
	            list.Add(_frInfo);
			}
            
        }

        if (callback!= null)
        {
            callback();
        }
    }
    #endregion

}
