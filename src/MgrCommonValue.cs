/*
 * Caches values the server provides under ValueType strings. Init requests them, GetList rebuilds
 * the cache from the response, and GetValue reads from it.
 */
using System.Collections.Generic;
using IO.Operations;

public class MgrCommonValue : BaseMgrSingleton<MgrCommonValue>
{
    /// <summary>
    ///  key-- 数据的类型，对应公共表id  
    ///  int-- kdata 对应key数据的数量
    /// </summary>
    public Dictionary<string, int> commonList = new Dictionary<string, int>();
    public void Init()
    {
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyCommons, MySubOperationCode.GetCommmonValue, new JsonValue(), true);
    }

    public void GetList(JsonValue jsonData)
    {
        commonList.Clear();
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue _data = jsonData.Get(i);
            // Dictionary.Add throws if one response repeats a ValueType.
            commonList.Add(_data.Get("ValueType").GetString(), _data.Get("ValueContent").GetInt());
        }
    }

    public int GetValue(string _key)
    {
        if(commonList.ContainsKey(_key))
        {
            return commonList[_key];
        }

        // A result of -1 also comes back before the first response arrives.
        return -1;
    }
}
