/*
 * Keeps the item inventory and routes item replies from the server. Init creates the list and
 * requests it. GetItemList either merges plain items by ItemId or, when an entry has a SummonType,
 * hands it to the hero, skill or currency managers. UpdateItemByItemId merges a single item. After
 * each merge, RemindItemByPanel recomputes the hero and skill red dots on WndCommon. GetRewardList
 * turns a reward reply into RewardInfo objects and opens the reward window.
 */
using UnityEngine;
using System.Collections.Generic;
using IO.Operations;


/// <summary>
/// 道具管理器
/// </summary>
public class MgrItem : BaseMgrSingleton<MgrItem>
{
    /// <summary>
    /// Null until Init. The merge paths look up by itemId before adding, so they keep one entry per
    /// item id.
    /// </summary>
    private List<ItemInfo> itemList;

    /// <summary>
    /// 构造
    /// </summary>
    public void Init()
    {
        itemList = new List<ItemInfo>();
        ReqItemList();
    }

    public void ReqItemList()
    {
        JsonValue _value = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyItems, MySubOperationCode.GetList, _value);
    }

    public void SendAddItem(ItemInfo _itemInfo)
    {
    }

    /// <summary>
    /// 获取道具列表
    /// </summary>
    /// <param name="jsonData"></param>
    public void GetItemList(JsonValue jsonData)
    {
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue value = jsonData.Get(i);
            // An entry without a SummonType field is treated as a plain item.
            if (value.Get("SummonType").IsNull())
            {
                ItemInfo _itemInfo = GetItemInfo(value.Get("ItemId").GetInt());
                if (_itemInfo == null)
                {
                    _itemInfo = CommomJsonToObj.GetItemInfo(value);
                    itemList.Add(_itemInfo);
                }else
                {
                    _itemInfo.ResetInfo(value);
                }
                
            }else
            {
                // SummonType values other than 0 to 4 are ignored.
                switch (value.Get("SummonType").GetInt())
                {
                    //道具
                    case 0:
                        ItemInfo _itemInfo = GetItemInfo(value.Get("ItemId").GetInt());
                        if (_itemInfo == null)
                        {
                            _itemInfo = CommomJsonToObj.GetItemInfo(value);
                            itemList.Add(_itemInfo);
                        }
                        else
                        {
                            _itemInfo.ResetInfo(value);
                        }
                        break;
                    //英雄
                    case 1:
                        // With IsExchange 0, a new HeroInfo is built from 0, the item id, the
                        // current user id and ItemGetTime, then appended straight to MgrHero's
                        // list; any other IsExchange value adds nothing here.
                        if (value.Get("IsExchange").GetInt() == 0)
                        {
                            HeroInfo _Heroinfo = new HeroInfo(0, value.Get("ItemId").GetInt(), BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, value.Get("ItemGetTime").GetInt());
                            BaseMgrSingleton<MgrHero>.Instance.list.Add(_Heroinfo);
                        }
                        break;
                    //技能
                    case 2:
                        if (value.Get("IsExchange").GetInt() == 0)
                        {
                            SkillInfo _skillInfo = new SkillInfo(0, value.Get("ItemId").GetInt(), BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id, value.Get("ItemGetTime").GetInt());
                            BaseMgrSingleton<MgrSkill>.Instance.list.Add(_skillInfo);
                        }
                        break;
                     //货币
                    case 3:
                        // This does not read amounts from the entry; it asks the server for fresh
                        // currency values instead.
                        BaseMgrSingleton<MgrLogin>.Instance.RequestFreshCurrency();
                        break;
                    //货币(新-货币)
                    case 4:
                        BaseMgrSingleton<MgrCurrency>.Instance.OnRequestList();
                        break;
                }
            }
        }
        
        // The dots are recomputed once, after the whole batch has been merged.
        RemindItemByPanel();
    }

    /// <summary>
    /// 获取奖励列表
    /// </summary>
    /// <param name="jsonData"></param>
    public void GetRewardList(JsonValue jsonData)
    {
        // A new list is built on every call, so the window receives exactly the rewards in this
        // reply, in reply order.
        List<RewardInfo> list = new List<RewardInfo>();
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            RewardInfo _rewardInfo = new RewardInfo(jsonData.Get(i));
            list.Add(_rewardInfo);
        }
        BaseWndSingleton<WndReward, WndRewardMono>.Instance.SetRewardAndOpen(list);
    }

    /// <summary>
    /// 查看道具（根据道具ID）
    /// </summary>
    /// <param name="jsonData"></param>
    public void UpdateItemByItemId(JsonValue jsonData)
    {

        // Only the first element of the reply is used.
        JsonValue value = jsonData.Get(0);

        ItemInfo _itemInfo = GetItemInfo(value.Get("ItemId").GetInt());
        if (_itemInfo == null)
        {
            _itemInfo = CommomJsonToObj.GetItemInfo(value);
            itemList.Add(_itemInfo);
        }
        else
        {
            _itemInfo.ResetInfo(value);
        }

        RemindItemByPanel();
    }

    /// <summary>
    /// Linear search that returns the first item with that itemId, or null. GetItemInfoByItemId
    /// below does the same search.
    /// </summary>
    public ItemInfo GetItemInfo(int _id)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (_id == itemList[i].itemId)
            {
                return itemList[i];
            }
        }
        return null;
    }

    public void RemindItemByPanel()
    {
        bool _showHeroDot = false;
        bool _showSkillDot = false;
        foreach (ItemInfo _itemInfo in itemList)
        {
            // Entries without reference data are skipped, because their type and compound id are
            // unknown.
            if (_itemInfo==null || _itemInfo.refItem == null)
            {
                continue;
            }
            if (_itemInfo.refItem.itemType == ItemType.Hero)
            {
                // Once a dot is set, further lookups of that kind are skipped.
                if (!_showHeroDot)
                {
                    HeroInfo _heroinfo = BaseMgrSingleton<MgrHero>.Instance.GetHeroInfo(_itemInfo.refItem.itemCompoundId);
                    // A dot is shown only for a hero not yet owned. For example, 30 fragments with
                    // heroExchangeCost 30 sets the dot, and 29 does not.
                    if (_heroinfo == null)
                    {
                        RefHero _refHero = BaseRefDataSingleton<RefHeroList>.Instance.GetRefHeroByHeroId(_itemInfo.refItem.itemCompoundId);
                        if (_refHero != null)
                        {
                            if (_itemInfo.count >= _refHero.heroExchangeCost)
                            {
                                _showHeroDot = true;
                            }
                        }
                    }
                }
            }
            else if (_itemInfo.refItem.itemType == ItemType.SkillChip)
            {
                if (!_showSkillDot)
                {
                    SkillInfo _skillinfo = BaseMgrSingleton<MgrSkill>.Instance.GetSkillInfo(_itemInfo.refItem.itemCompoundId);
                    // The same rule applies to skills: an unowned skill whose fragment count is at
                    // least skillExchangeCost sets the skill dot.
                    if (_skillinfo == null)
                    {
                        RefSkill _refSkill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(_itemInfo.refItem.itemCompoundId);
                        if (_refSkill != null)
                        {
                            if (_itemInfo.count >= _refSkill.skillExchangeCost)
                            {
                                _showSkillDot = true;
                            }
                        }
                    }
                }
            }
        }
        // Both flags are always sent, so a dot that is no longer earned is turned off.
        BaseWndSingleton<WndCommon, WndCommonMono>.Instance.RefreshBtnDot(_showHeroDot, _showSkillDot);
    }

    /// <summary>
    /// 根据道具ID获取道具
    /// </summary>
    /// <param name="_itemId"></param>
    /// <returns></returns>
    public ItemInfo GetItemInfoByItemId(int _itemId)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            if (_itemId == itemList[i].itemId)
            {
                return itemList[i];
            }
        }
        return null;
    }
}
