/*
 * Sends gold or crystal summon requests and handles the reply. Both requests send a UseType and a
 * comma-separated list of item ids. The list comes from mapping each owned skill id and hero id
 * through RefItemList.GetItemIdByCompoundId and dropping any that map to -1. SetReward refreshes
 * currency when the reply has no error code, and shows a not-enough-currency hint when the code is
 * 0.
 */
using System.Collections.Generic;
using IO.Operations;
using UnityEngine;

public class MgrSummon : BaseMgrSingleton<MgrSummon>
{
    public void RequestGoldSummnon()
    {
        JsonValue _value = new JsonValue();
        _value.Add(CommonProtocolKey.UseType, 0); //金币抽取

        string _dataStr = string.Empty;
        for (int i = 0; i < BaseMgrSingleton<MgrSkill>.Instance.list.Count; i++)
        {
            int skillId = BaseRefDataSingleton<RefItemList>.Instance.GetItemIdByCompoundId(BaseMgrSingleton<MgrSkill>.Instance.list[i].skillId);
            if (i <= BaseMgrSingleton<MgrSkill>.Instance.list.Count - 1 && skillId != -1)
            {
                // The gold request wraps each id in single quotes. For example, ids 5 and 9 become
                // "'5','9'", while the crystal request sends "5,9".
                _dataStr = _dataStr + "'" + skillId + "',";
            }
        }

        for (int i = 0; i < BaseMgrSingleton<MgrHero>.Instance.list.Count; i++)
        {
            int heroId = BaseRefDataSingleton<RefItemList>.Instance.GetItemIdByCompoundId(BaseMgrSingleton<MgrHero>.Instance.list[i].heroId);
            if (heroId != -1)
            {
                _dataStr = _dataStr + "'" + heroId + "',";
            }
        }

        // Drops the trailing comma. When no id maps, the empty string is sent unchanged.
        if (_dataStr.Length > 0)
        {
            _dataStr = _dataStr.Remove(_dataStr.Length - 1, 1);
        }

        _value.Add(CommonProtocolKey.CompoundIdList,_dataStr);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MySummon, MySubOperationCode.AddItem, _value, true);
    }

    public void RequestCrystalSummnon()
    {
        JsonValue _value = new JsonValue();
        _value.Add(CommonProtocolKey.UseType, 1); //水晶抽取

        string _dataStr = string.Empty;
        for (int i = 0; i < BaseMgrSingleton<MgrSkill>.Instance.list.Count; i++)
        {
            int skillId = BaseRefDataSingleton<RefItemList>.Instance.GetItemIdByCompoundId(BaseMgrSingleton<MgrSkill>.Instance.list[i].skillId);
            if (i <= BaseMgrSingleton<MgrSkill>.Instance.list.Count - 1 && skillId != -1)
            {
                _dataStr = _dataStr + skillId + ",";
            }
        }

        for (int i = 0; i < BaseMgrSingleton<MgrHero>.Instance.list.Count; i++)
        {
            int heroId = BaseRefDataSingleton<RefItemList>.Instance.GetItemIdByCompoundId(BaseMgrSingleton<MgrHero>.Instance.list[i].heroId);
            if (heroId != -1)
            {
                _dataStr = _dataStr + heroId + ",";
            }
        }
        if (_dataStr.Length > 0)
        {
            _dataStr = _dataStr.Remove(_dataStr.Length - 1, 1);
        }

        _value.Add(CommonProtocolKey.CompoundIdList, _dataStr);

        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MySummon, MySubOperationCode.AddItem, _value, true);
    }

    /// <summary>
    /// 获取服务器返回信息
    /// </summary>
    public void SetReward(JsonValue _value)
    {
        JsonValue _result = _value.Get(0);
        // A reply without ErrorCode is taken as success and triggers a currency refresh.
        if (_result.Get(CommonProtocolKey.ErrorCode).IsNull()){
            BaseMgrSingleton<MgrLogin>.Instance.RequestFreshCurrency();
        }
        else
        {
            int _errorCode = _result.Get(CommonProtocolKey.ErrorCode).GetInt();
            // Code 0 means not enough currency. CurrencyType 0 picks the gold hint and any other
            // value the crystal hint, while any nonzero code is ignored.
            if (_errorCode == 0)
            {
                int _curType = _result.Get(CommonProtocolKey.CurrencyType).GetInt();
                if (_curType == 0)
                {
                    CommonFunction.ShowHit("NotEnoughGoldCoinCurrency");
                }
                else
                {
                    CommonFunction.ShowHit("NotEnoughCrystalCurrency");
                }
            }
        }
    }

}
