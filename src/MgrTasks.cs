/*
 * Keeps the client's copy of regular tasks, day tasks and the task reward box, and sends the
 * requests that read or change them on the server. Init resets the collections and, unless
 * MgrFunctionClose reports tasks closed, sends the three list requests. GetTaskList,
 * GetDayTaskList and GetTaskRewardList rebuild TasksList, dayTaskInfoList with curDayTaskInfo, and
 * refTaskReward from reply data. GetDayTaskList may register a timer delegate that makes
 * DeleteDayTaskTime count down the current day task's time. IsHadNewReward reads all three sources
 * to drive the main window's red-dot flag.
 */
using System;


using System.Collections.Generic;
using IO.Operations;

public class MgrTasks : BaseMgrSingleton<MgrTasks >
{
    /// <summary>
    /// Regular tasks in the order of the last server list; looked up by a linear scan on taskID.
    /// </summary>
    public List<TaskInfo> TasksList;
    /// <summary>
    /// Raised only by RefreshSkillUseTask; neither Init nor any other method here resets it.
    /// </summary>
    public int skillUseCount;

    /// <summary>
    /// Reward box row for the last TaskRewardId in the most recent box list; null after Init until
    /// a non-empty box list arrives.
    /// </summary>
    public RefTaskReward refTaskReward = null;
    /// <summary>
    /// Keyed by the entry's position in the server array (0, 1, 2, ...), not by its day task id.
    /// </summary>
    public Dictionary<int, DayTaskInfo> dayTaskInfoList;
    public DayTaskInfo curDayTaskInfo;
    /// <summary>
    /// Invoked with no arguments at the end of every GetTaskRewardList call.
    /// </summary>
    public System.Action TaskCallaback = null;
    public MgrTasks()
    {

    }
    /// <summary>
    /// The collections are recreated before the closed check, so other methods see empty
    /// collections rather than null even when tasks are closed.
    /// </summary>
    public void Init()
    {
        TasksList = new List<TaskInfo>();
        dayTaskInfoList = new Dictionary<int, DayTaskInfo>();
        this.refTaskReward = null;
        if (BaseMgrSingleton<MgrFunctionClose>.Instance.IsCloseTask)
        {
            return;
        }
        RequestTaskList();
        RequestDayTask();
        RequestTaskRewardTask();
    }

    public void RequestTaskList()
    {
        JsonValue addContent = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTasks, MySubOperationCode.GetList, addContent,true);
    }
    public void RequestDayTask()
    {
        JsonValue addContent = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyDayTask, MySubOperationCode.GetList, addContent, true);
    }
    public void RequestTaskRewardTask()
    {
        JsonValue addContent = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTaskReward, MySubOperationCode.GetList, addContent, true);
    }
    /// <summary>
    /// Clears and rebuilds the list, so tasks missing from the new reply disappear; order follows
    /// the JSON array.
    /// </summary>
    public void GetTaskList(JsonValue jsonData)
    {
        this.TasksList.Clear();
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue itemJson = jsonData.Get(i);
            this.TasksList.Add(new TaskInfo(itemJson));
        }
    }

    /// <summary>
    /// 每日任务列表记录
    /// </summary>
    /// <param name="jsonData"></param>
    public void GetDayTaskList(JsonValue jsonData)
    {
        // A new dictionary is assigned rather than clearing the old one, so code still holding the
        // previous instance keeps the old entries.
        dayTaskInfoList = new Dictionary<int, DayTaskInfo>();
        curDayTaskInfo = null;
        int dayTaskid = 0;
        int dayTasktime = 0;
        RefDayTask refDayTask = null;
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue itemJson = jsonData.Get(i);
            dayTaskid = itemJson.Get("DayTaskId").GetInt();
            refDayTask = BaseRefDataSingleton<RefDayTaskList>.Instance.GetDayTaskByTaskId(dayTaskid);
            // A day task id with no configuration row logs an error and returns at once: the
            // dictionary keeps only earlier entries and curDayTaskInfo stays null, because the
            // selection loop below never runs.
            if (refDayTask == null)
            {
                UnityEngine.Debug.LogError(dayTaskid + "在DayTaskList表格中未配置");
                return;
            }
            dayTasktime = itemJson.Get("DayTaskTime").GetInt();
            DayTaskInfo dayTaskInfo = new DayTaskInfo(refDayTask, dayTasktime);
            // Keyed by array position i, which is what the selection loop and IsHadNewReward
            // iterate over.
            dayTaskInfoList.Add(i, dayTaskInfo);
        }

        //赋值当前每日任务
        foreach (KeyValuePair<int, DayTaskInfo> kv in dayTaskInfoList)
        {
            // Entries are checked in enumeration order. Time 0 is chosen and stops the search. A
            // positive time not above the configured DayTaskTime is chosen if nothing is chosen
            // yet, and it starts the countdown. For example, times -1 (index 1) and 120 (index 2,
            // configured 300) skip the first entry and choose the second.
            if (kv.Value.dayTaskTime == 0)
            {
                curDayTaskInfo = kv.Value;
                break;
            }
            if (kv.Value.dayTaskTime <= kv.Value.refDayTask.DayTaskTime && kv.Value.dayTaskTime > 0)
            {
                if (curDayTaskInfo == null)
                {
                    curDayTaskInfo = kv.Value;
                    // Any existing DayTaskDeleteTime delegate is removed before DeleteDayTaskTime
                    // is registered again with arguments 1 and true.
                    BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(TimeDelegateType.DayTaskDeleteTime);
                    BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.DayTaskDeleteTime, DeleteDayTaskTime, 1, true);
                    break;
                }
                else
                {
                    if (curDayTaskInfo.dayTaskTime == 0 && curDayTaskInfo.refDayTask.DayTaskIndex + 1 == kv.Value.refDayTask.DayTaskIndex)
                    {
                        curDayTaskInfo = kv.Value;
                        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(TimeDelegateType.DayTaskDeleteTime);
                        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.DayTaskDeleteTime, DeleteDayTaskTime, 1, true);
                        break;
                    }
                }
            }

            // Index 3 with time -1 is chosen without a break, so a later entry can still replace
            // it.
            if (kv.Value.refDayTask.DayTaskIndex == 3 && kv.Value.dayTaskTime == -1)
            {
                curDayTaskInfo = kv.Value;
            }
        }
    }
    /// <summary>
    /// 日常任务宝箱记录
    /// </summary>
    /// <param name="jsonData"></param>
    public void GetTaskRewardList(JsonValue jsonData)
    {
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue itemJson = jsonData.Get(i);
            int taskRewardId = itemJson.Get("TaskRewardId").GetInt();
            this.refTaskReward = BaseRefDataSingleton<RefTaskRewardList>.Instance.GetTaskRewardById(taskRewardId);
        }
        if (this.TaskCallaback != null)
        {
            this.TaskCallaback();
        }
    }

    /// <summary>
    /// Subtracts 1 while the current time is positive; at 0 or below it unregisters itself. The
    /// daily quest window is refreshed on every tick while it is open.
    /// </summary>
    void DeleteDayTaskTime()
    {
        if (curDayTaskInfo.dayTaskTime > 0)
        {
            curDayTaskInfo.dayTaskTime -= 1;
        }
        else
        {
            BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(TimeDelegateType.DayTaskDeleteTime);
        }

        if (BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.isOpen)
        {
            BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.RefreshDayTaskTime();
        }
    }

    /// <summary>
    /// Only sends the claim request with TaskId; no local task state changes here.
    /// </summary>
    public void GetReward(int _TasksId)
    {
        JsonValue addContent = new JsonValue();
        addContent.Add("TaskId", _TasksId);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTasks, MySubOperationCode.AddItem, addContent,true);
    }

    public void GetDayTaskReward(int _DayTaskId)
    {
        JsonValue addContent = new JsonValue();
        addContent.Add("DayTaskId", _DayTaskId);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyDayTask, MySubOperationCode.AddItem, addContent, true);
    }
    /// <summary>
    /// The box claim carries no id, only the empty body.
    /// </summary>
    public void GetBoxReward()
    {
        JsonValue addContent = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTaskReward, MySubOperationCode.AddItem, addContent, true);
    }
    /// <summary>
    /// 更新任务
    /// </summary>
    /// <param name="jsonData"></param>
    public void UpdateTask(JsonValue jsonData)
    {
        for (int i = 0; i < jsonData.GetLength(); i++)
        {
            JsonValue itemJson = jsonData.Get(i);
            int taskId = itemJson.Get("TaskId").GetInt();
            TaskInfo taskInfo = GetTaskInfoByITaskId(taskId);
            if (taskInfo != null)
            {
                taskInfo.taskStatus = itemJson.Get("TaskStatus").GetInt();
            }
        }
        if (BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.isOpen)
        {
            BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.SetTasksInfo();
        }
        BaseWndSingleton<WndMain, WndMainMono>.Instance.SetRedTogEvent(IsHadNewReward());
    }

    /// <summary>
    /// 刷新任务
    /// </summary>
    public void ChangeTask(int taskId)
    {
        if (BaseMgrSingleton<MgrCommonValue>.Instance.GetValue("TaskRefreshTime") > 0)
        {
            JsonValue addContent = new JsonValue();
            addContent.Add("TaskId", taskId);
            string taskList = string.Empty;
            for (int i = 0; i < TasksList.Count; i++)
            {
                int taskID = TasksList[i].taskID;
                taskList = taskList + taskID + ",";
            }
            taskList = taskList.Remove(taskList.Length - 1, 1);
            addContent.Add("TaskList", taskList);
            BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyTasks, MySubOperationCode.UpdateItem, addContent, true);
        }
    }

    /// <summary>
    /// Returns the first task whose taskID matches, or null.
    /// </summary>
    private TaskInfo GetTaskInfoByITaskId(int _taskId)
    {
        for (int i = 0; i < TasksList.Count; i++)
        {
            if (TasksList[i].taskID == _taskId)
            {
                return TasksList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 刷新使用成功技能的任务数量
    /// </summary>
    /// <param name="skillId"></param>
    public void RefreshSkillUseTask(int skillId)
    {
        TaskInfo taskInfo = GetTaskInfoByITaskId(6);
        if (taskInfo != null)
        {
            RefSkill skill = BaseRefDataSingleton<RefSkillList>.Instance.GetRefSkillBySkillId(skillId);
            if (taskInfo.refTasks.TaskContent.Equals(skill.skillActiveType.ToString()))
            {
                this.skillUseCount++;
            }
        }
    }

    /// <summary>
    /// True when any regular task's status reaches the first value of its levelList, any day task
    /// has time 0, or ActivityScore reaches the box's TaskTagetScore. For example, status 5 with
    /// levelList[0] = 5 counts as a reward.
    /// </summary>
    public bool IsHadNewReward()
    {
        bool hasTaskReward = false;
        //每日任务
        for (int i = 0; i < TasksList.Count; i++)
        {
            if (TasksList[i].taskStatus >= TasksList[i].refTasks.levelList[0])
            {
                hasTaskReward = true;
            }
        }
        //每日引导
        bool dayTask = false;
        foreach (KeyValuePair<int, DayTaskInfo> kv in dayTaskInfoList)
        {
            if (kv.Value.dayTaskTime == 0)
            {
                dayTask = true;
            }
        }

        bool boxTask = false;
        if (this.refTaskReward != null)
        {
            boxTask = BaseMgrSingleton<MgrCurrency>.Instance.ActivityScore >= this.refTaskReward.TaskTagetScore;
        }
        return hasTaskReward || dayTask || boxTask;
    }
}
