/*
 * Keeps the player's heroes in list. Init creates the list and requests it, and replies arrive at
 * GetHeroListResult (many heroes) or AddHeroResult (one hero). Both merge by heroId: an unknown id
 * becomes a new HeroInfo, and a known one is reset in place. Each merge ends with a
 * UIRefreshHeroInfo broadcast. GetSortList reorders the same list by hero quality.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using IO.Operations;

/// <summary>
/// 英雄管理器
/// </summary>
public class MgrHero : BaseMgrSingleton<MgrHero>
{

    /// <summary>
    /// The list is null until Init runs, so lookups and sorting before then throw
    /// NullReferenceException. MgrItem also appends to this list directly.
    /// </summary>
    public List<HeroInfo> list;

    public void Init()
    {
        list = new List<HeroInfo>();
        ReqHeroList();
    }

    /// <summary>
    /// 发送获取英雄列表
    /// </summary>
    public void ReqHeroList()
    {
        JsonValue _value = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyHeros, MySubOperationCode.GetList, _value);
    }
    /// <summary>
    /// 发送添加英雄
    /// </summary>
    public void ReqHeroAddItem(int _heroId)
    {
        JsonValue _value = new JsonValue();
        _value.Add("HeroId", _heroId);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyHeros, MySubOperationCode.AddItem, _value);
    }

    public void AddHero()
    {

    }

    public HeroInfo GetHeroInfo(int _heroId)
    {
        // Linear search that returns the first entry with a matching heroId, or null when there is
        // none.
        for (int i = 0; i < list.Count; i++)
        {
            if (_heroId == list[i].heroId)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 获取英雄列表
    /// </summary>
    /// <param name="jsonData"></param>
    public void GetHeroListResult(JsonValue jsonData)
    {
        // The list is not cleared first, so heroes missing from the reply stay. Null entries in
        // the reply are skipped.
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue value = jsonData.Get(i);
            if (!value.IsNull())
            {
                int _heroId = value.Get("HeroId").GetInt();
                HeroInfo _HeroInfo = GetHeroInfo(_heroId);
                if (_HeroInfo == null)
                {
                    _HeroInfo = CommomJsonToObj.GetHeroInfo(value);
                    list.Add(_HeroInfo);
                }
                else
                {
                    _HeroInfo.ReSetInfo(value);
                }
            }
        }
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshHeroInfo);
    }

    /// <summary>
    /// 增加英雄返回
    /// </summary>
    /// <param name="jsonData"></param>
    public void AddHeroResult(JsonValue jsonData)
    {
        JsonValue value = jsonData.Get(0);
        // Here ErrorCode 1 means success; any other code is only logged, and the list is left
        // unchanged.
        if(value.Get("ErrorCode").GetInt() == 1)
        {
            if (!value.IsNull())
            {
                int _heroId = value.Get("HeroId").GetInt();
        
                HeroInfo _HeroInfo = GetHeroInfo(_heroId);
                if(_HeroInfo == null)
                {
                    _HeroInfo = CommomJsonToObj.GetHeroInfo(value);
                    list.Add(_HeroInfo);
                } 
                else
                {
                    _HeroInfo.ReSetInfo(value);
                }
            }
            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshHeroInfo);
        }else
        {
            Debug.LogError("AddHero ||| errorCode :" + value.Get("ErrorCode").GetString());
        }

    }

    /// <summary>
    /// 获取排序之后的HeroList
    /// </summary>
    /// <returns></returns>
    public List<HeroInfo> GetSortList()
    {
        // Sorts in place and returns the same instance, so every holder of list sees the new
        // order. List.Sort is not stable, so heroes with equal quality may swap places.
        list.Sort(SortHerolList);
        return list;
    }
    /// <summary>
    /// 英雄排序方法
    /// </summary>
    /// <param name="info1"></param>
    /// <param name="Info2"></param>
    /// <returns></returns>
    public int SortHerolList(HeroInfo info1,HeroInfo Info2)
    {
        // Comparing Info2 to info1 gives descending order; for example, qualities 3 and 5 come out
        // as 5 then 3.
        return Info2.refHero.heroQuality.CompareTo(info1.refHero.heroQuality);
    }
}
