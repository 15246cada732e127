/*
 * Loads the rank tier table into refList in file order and answers lookups on it: an exact match
 * on the rank value, and the neighbouring tier below or above a given levelRank. LoadSuccess does
 * no sorting, so the neighbour searches rely on the table listing tiers in ascending levelRank.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefRankList : BaseRefDataSingleton<RefRankList>
{
    public List<RefRank> refList = new List<RefRank>();
    private RefRank tempRef;

    protected override string AssetPath
    {
        get { return "refRanksList"; }
    }

    protected override void AddKey(int _id)
    {
        tempRef = new RefRank();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    /// <summary>
    /// There is no Id case here, so each row keeps the id passed to AddKey.
    /// </summary>
    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "Rank":
                tempRef.rank = _value.GetInt();
                break;
            case "LevelRank":
                tempRef.levelRank = _value.GetInt();
                break;
            case "WinScore":
                tempRef.winScore = _value.GetInt();
                break;
            case "LoseScore":
                tempRef.loseScore = _value.GetInt();
                break;
            case "CurStarCount":
                tempRef.curStarCount = _value.GetInt();
                break;
            case "StarCount":
                tempRef.starCount = _value.GetInt();
                break;
            case "EnableProtectScore":
                tempRef.enableProtectScore = _value.GetInt();
                break;
            case "UpdateProtectScore":
                tempRef.updateProtectScore = _value.GetInt();
                break;
            case "AddStarRank":
                tempRef.addStarRank = _value.GetInt();
                break;
            case "DeletStarRank":
                tempRef.deletStarRank = _value.GetInt();
                break;
            case "RankName":
                tempRef.rankName = _value.GetString();
                break;
            case "RankIconName":
                tempRef.rankIconName = _value.GetString();
                break;
            case "RankDiscribe":
                tempRef.rankDiscribe = _value.GetString();
                break;
            case "RankRewards":
                tempRef.rankRewards = _value.GetString();
                break;
            case "RankDes":
                tempRef.rankDes = _value.GetString();
                break;
        }
    }

    protected override void LoadSuccess()
    {
        ///什么也没干
    }
    
    /// <summary>
    /// 根据传入的排位分值 检索获取RefRank
    /// </summary>
    /// <param name="_curRank"></param>
    public RefRank GetCurRank(int _curRank)
    {
        // Returns the first row whose rank equals the value exactly, or null when none does; a
        // value falling between rows matches nothing.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].rank == _curRank)
            {
                return refList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 根据当前排名值获取下一级排名信息，如果是最低级，返回null
    /// </summary>
    /// <param name="_curLevelRank"></param>
    /// <returns></returns>
    public RefRank GetDownLevelRank(int _curLevelRank)
    {
        // Scans from the end and returns the last row in list order with a lower levelRank. With
        // levelRanks 1, 2, 3 and input 3, index 2 fails (3 < 3 is false) and index 1 returns tier
        // 2; input 1 finds nothing and returns null.
        for (int i = refList.Count - 1; i >= 0; i--)
        {
            if (refList[i].levelRank < _curLevelRank)
            {
                return refList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 根据当前排名值获取上一级排名信息，如果是满级，返回null
    /// </summary>
    /// <param name="_curLevelRank"></param>
    /// <returns></returns>
    public RefRank GetUpLevelRank(int _curLevelRank)
    {
        // Returns the first row in list order with a higher levelRank: with 1, 2, 3 and input 1 it
        // returns tier 2; input 3 returns null.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].levelRank > _curLevelRank)
            {
                return refList[i];
            }
        }

        return null;
    }
}
