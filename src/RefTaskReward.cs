using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 翻牌奖励信息结构
/// </summary>
public class RefTaskReward
{
    public int id;
    /// <summary>
    /// 翻牌标识ID
    /// </summary>
    public int TaskRewardId;
    /// <summary>
    /// 翻牌标识
    /// </summary>
    public string TaskRewardName;
    /// <summary>
    /// 翻牌图标
    /// </summary>
    public string TaskRewardIcon;
    /// <summary>
    /// 翻牌需求分值
    /// </summary>
    public int TaskTagetScore;
    /// <summary>
    /// 翻牌附赠信息
    /// </summary>
    public List<int> TaskRewardShow;
}
