/*
 * Loads the task table into refList, turning reward strings into ItemInfo entries and level
 * strings into int lists. AddKey creates each row with empty lists before AddValue fills it, and
 * GetRefTasksById matches on TaskId.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RefTasksList : BaseRefDataSingleton<RefTasksList>
{
    public List<RefTasks> refList = new List<RefTasks>();
    private RefTasks tempRef;

    protected override string AssetPath
    {
        get { return "RefTasksList"; }
    }


    protected override void AddKey(int _id)
    {
        tempRef = new RefTasks();
        tempRef.RewardItemList = new List<ItemInfo>();
        tempRef.levelList = new List<int>();
        refList.Add(tempRef);
        tempRef.id = _id;
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "Id":
                // Replaces the key that AddKey stored in id.
                tempRef.id = _value.GetInt();
                break;
            case "TaskId":
                tempRef.TaskId = _value.GetInt();
                break;
            case "TaskContent":
                tempRef.TaskContent = _value.GetString();
                break;
            case "TaskName":
                tempRef.TaskName = _value.GetString();
                break;
            case "TaskIcon":
                tempRef.TaskIcon = _value.GetString();
                break;
            case "TaskDes":
                tempRef.TaskDes = _value.GetString();
                break;
            case "TaskRefreshTime":
                tempRef.TaskRefreshTime = _value.GetInt();
                break;
            case "TaskReward":
                // Entries are split on ';' and each into id and count on ':': "1002:1;1003:5"
                // yields item 1002 with 1 and item 1003 with 5. Each item is resolved through
                // RefItemList while this table parses, and an entry with no count part throws on
                // idAndCount[1].
                string rewardStr = _value.GetString();
                string[] rewardEntries = rewardStr.Split(';');
                for (int i = 0; i < rewardEntries.Length; i++)
                {
                    string[] idAndCount = rewardEntries[i].Split(':');
                    int _id = int.Parse(idAndCount[0]);
                    RefItem refItem = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(_id);
                    int _num = int.Parse(idAndCount[1]);
                    tempRef.RewardItemList.Add(new ItemInfo(refItem, _num));
                }
                break;
            case "TaskLevelContent":
                string levelStr = _value.GetString();
                // Colon-separated ints appended in order, e.g. "1:5:10" gives 1, 5, 10.
                string[] levels = levelStr.Split(':');
                for (int i = 0; i < levels.Length; i++)
                {
                    tempRef.levelList.Add(int.Parse(levels[i]));
                }
                break;
        }
    }

    public RefTasks GetRefTasksById(int _id)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            // Compares against TaskId, not the row id; the first match wins, null if none.
            if (_id == refList[i].TaskId)
            {
                return refList[i];
            }
        }

        return null;
    }

}
