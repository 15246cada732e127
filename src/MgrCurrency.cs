/*
 * Keeps currency amounts keyed by type id and rebuilds them from each list response; Init sends
 * the request. After a rebuild it refreshes the daily-quest window's activity score when that
 * window is open.
 */
using IO.Operations;
using System.Collections.Generic;

public class MgrCurrency : BaseMgrSingleton<MgrCurrency>
{
    /// <summary>
    ///  key-- 货币的类型
    ///  int-- kdata 对应key货币的数量
    /// </summary>
    public Dictionary<int, int> currencyList = new Dictionary<int, int>();

    //活动积分
    public int ActivityScore
    { 
        get
        {
            // -1 means the type is absent, for example before the first response.
            if(currencyList.ContainsKey((int)EnumCurrency.ActivityScore))
            {
                return currencyList[(int)EnumCurrency.ActivityScore];
            }
            return -1;
        }
        set
        {
            // Changes only an existing entry and sends nothing to the server. With no entry the
            // value is dropped.
            if (currencyList.ContainsKey((int)EnumCurrency.ActivityScore))
            {
                currencyList[(int)EnumCurrency.ActivityScore] = value;
            }
        }

    }

    public MgrCurrency()
    {
        
    }

    public void Init()
    {
        OnRequestList();
    }

    public void OnRequestList()
    {
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyCurrency, MySubOperationCode.GetList, new JsonValue(), true);
    }

    public void OnGetCurrency(JsonValue jsonData)
    {
        // A type missing from the response disappears, and a duplicate type in one response throws
        // on Add.
        currencyList.Clear();
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue _data = jsonData.Get(i);
            currencyList.Add(_data.Get("CurrencyType").GetInt(), _data.Get("CurrencyCount").GetInt());
        }

        if (BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.isOpen)
            BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.RefreshActivityScore();
    }
}
