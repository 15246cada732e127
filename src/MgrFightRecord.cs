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
        callback = _callback;
        JsonValue _jsonSend = new JsonValue();
        _jsonSend.Add("UserId", _userId);
        
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyFightRecords, MySubOperationCode.GetList, _jsonSend, true);
    }
    //添加一次记录
    public void AddFightRecordItem(int _fightSeason, FightType _FightType,int _killCount ,int _deathCount ,int _assistCount,int _fightDuringTime ,int _fightScore,int _fightRanking )
    {
        JsonValue _jsonSend1 = new JsonValue();

        _jsonSend1.Add("FightSeason", _fightSeason);
        _jsonSend1.Add("FightType", (int)_FightType);
        _jsonSend1.Add("KillCount", _killCount);
        _jsonSend1.Add("DeathCount", _deathCount);
        _jsonSend1.Add("AssistCount", _assistCount);
        _jsonSend1.Add("FightDuringTime", _fightDuringTime);
        _jsonSend1.Add("FightScore", _fightScore);
        _jsonSend1.Add("FightRanking", _fightRanking);
        

        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyFightRecords, MySubOperationCode.AddItem, _jsonSend1,true);

    }

    #endregion


    #region 回调

    public void RecvRecordList(JsonValue _value)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = null;
        }
        list.Clear();


		for (int i = 0; i < _value.GetLength(); i++)
        {
			JsonValue _jv = _value.Get(i);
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
