using UnityEngine;
using System.Collections.Generic;

public class RefTasks
{
    
    /// <summary>
    /// 表内单个任务唯一ID，手动填写
    /// </summary>
    public int id;
    /// <summary>
    /// 任务编号
    /// </summary>
    public int TaskId;
    /// <summary>
    /// 任务类型
    /// </summary>
    public string TaskContent;
    /// <summary>
    /// 任务名称
    /// </summary>
    public string TaskName;
    /// <summary>
    /// 任务图标文件名
    /// </summary>
    public string TaskIcon;
    /// <summary>
    /// 任务描述
    /// </summary>
    public string TaskDes;
    /// <summary>
    /// 每日任务刷新时间小时数（0-23）
    /// 非每日任务此字段无效
    /// </summary>
    public int TaskRefreshTime;
    /// <summary>
    /// 任务奖励
    /// {道具ID:数量；道具ID:数量；道具ID:数量}
    /// 例如 {1002:1;1003:5}
    /// </summary>
    public List<ItemInfo> RewardItemList;

    public List<int> levelList;
}
