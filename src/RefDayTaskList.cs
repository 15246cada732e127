/*
 * Builds refList of RefDayTask rows from the "refDayTaskList" table and turns each reward string
 * into ItemInfo entries through RefItemList. AddKey opens a record with an empty reward list, and
 * AddValue fills the newest record by column name. Queries scan refList: one finds a task by
 * DayTaskId, the other collects all tasks of a day index sorted by DayTaskId.
 */
using System.Collections.Generic;
using IO.Operations;

public class RefDayTaskList : BaseRefDataSingleton<RefDayTaskList>
{
    protected override string AssetPath
    {
        get
        {
            return "refDayTaskList";
        }
    }

    public List<RefDayTask> refList = new List<RefDayTask>();

    private RefDayTask tempRef;
    protected override void AddKey(int _id)
    {
        tempRef = new RefDayTask();
        tempRef.DayTaskRewardList = new List<global::ItemInfo>();
        refList.Add(tempRef);
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "DayTaskId":
                tempRef.DayTaskId = _value.GetInt();
                break;
            case "DayTaskIndex":
                tempRef.DayTaskIndex = _value.GetInt();
                break;
            case "DayTaskRewardList":
                // The format is id:count pairs joined by ';'. For example, "1001:2;2:500" adds
                // item 1001 with count 2 and item 2 with count 500. An empty cell or a trailing
                // ';' leaves an empty piece that makes int.Parse throw.
                string[] _reward = _value.GetString().Split(';');
                for (int i = 0; i < _reward.Length; i++)
                {
                    string[] _idAndCount = _reward[i].Split(':');
                    int id = int.Parse(_idAndCount[0]);
                    // RefItemList must already be loaded; an unknown id gives a null RefItem that
                    // still goes into the ItemInfo.
                    RefItem _refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(id);
                    int _num = int.Parse(_idAndCount[1]);
                    tempRef.DayTaskRewardList.Add(new global::ItemInfo(_refItem, _num));
                }
                break;
            case "DayTaskTime":
                tempRef.DayTaskTime = _value.GetInt();
                break;
        }
    }

    public RefDayTask GetDayTaskByTaskId(int _taskId)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].DayTaskId == _taskId)
            {
                return refList[i];
            }
        }
        return null;
    }

    public List<RefDayTask> GetDayTaskByDayIndex(int _dayIndex)
    {
        List<RefDayTask> _taskList = new List<RefDayTask>();
        for (int i = 0; i < refList.Count; i++)
        {
            if (refList[i].DayTaskIndex == _dayIndex)
            {
                _taskList.Add(refList[i]);
            }
        }
        // Sorts ascending by DayTaskId; returns an empty list when no task has that day index.
        _taskList.Sort(delegate (RefDayTask a, RefDayTask b)
        {
            return a.DayTaskId.CompareTo(b.DayTaskId);
        });
        return _taskList;
    }
}

public class RefDayTask
{
    public int id;
    public int DayTaskId;
    public int DayTaskIndex;
    public List<global::ItemInfo> DayTaskRewardList;
    public int DayTaskTime;
}
