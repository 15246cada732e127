/*
 * Loads the card-flip reward table into refList and finds a row by TaskRewardId. AddKey starts
 * each row with an empty TaskRewardShow list that AddValue then fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 翻牌奖励信息
/// </summary>
public class RefTaskRewardList : BaseRefDataSingleton<RefTaskRewardList>
{
    private RefTaskReward tempRef;

    protected override string AssetPath
    {
        get { return "RefTaskRewardList"; }
    }

    public List<RefTaskReward> refList = new List<RefTaskReward>();

    protected override void AddKey(int _id)
    {
        // The key is not stored, so id stays 0 and GetTaskRewardById matches TaskRewardId instead.
        tempRef = new RefTaskReward();
        tempRef.TaskRewardShow = new List<int>();
        refList.Add(tempRef);
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            
            case "TaskRewardId":
                tempRef.TaskRewardId = _value.GetInt();
                break;
            case "TaskRewardName":
                tempRef.TaskRewardName = _value.GetString();
                break;
            case "TaskRewardIcon":
                tempRef.TaskRewardIcon = _value.GetString();
                break;
            case "TaskTagetScore":
                tempRef.TaskTagetScore = _value.GetInt();
                break;
            case "TaskRewardShow":
                {
                    // Colon-separated integers: "1001:1002" appends 1001 and 1002; a non-numeric
                    // part makes int.Parse throw.
                    string getStr = _value.GetString();
                    string[] temStrArr = getStr.Split(':');
                    for (int i = 0; i < temStrArr.Length; i++)
                    {
                        tempRef.TaskRewardShow.Add(int.Parse(temStrArr[i]));
                    }

                    break;
                }
        }
    }
    public RefTaskReward GetTaskRewardById(int _id)
    {
        // Returns the first row with the TaskRewardId, or null.
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].TaskRewardId == _id)
            {
                return refList[i];
            }
        }
        return null;
    }
}
