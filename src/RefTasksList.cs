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
                string getStr = _value.GetString();
                string[] temStrArr = getStr.Split(';');
                for (int i = 0; i < temStrArr.Length; i++)
                {
                    string[] temStrArr1 = temStrArr[i].Split(':');
                    int _id = int.Parse(temStrArr1[0]);
                    RefItem ite_Item = BaseRefDataSingleton<RefItemList>.Instance.GetRefItemByID(_id);
                    int _num = int.Parse(temStrArr1[1]);
                    tempRef.RewardItemList.Add(new ItemInfo(ite_Item, _num));
                }
                break;
            case "TaskLevelContent":
                string getStr1 = _value.GetString();
                string[] temStrArr2 = getStr1.Split(':');
                for (int i = 0; i < temStrArr2.Length; i++)
                {
                    tempRef.levelList.Add(int.Parse(temStrArr2[i]));
                }
                break;
        }
    }

    public RefTasks GetRefTasksById(int _id)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (_id == refList[i].TaskId)
            {
                return refList[i];
            }
        }

        return null;
    }

}
