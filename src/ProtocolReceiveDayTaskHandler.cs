/*
 * Handles daily-task replies under MyDayTask by feeding the payload to MgrTasks.GetDayTaskList.
 * The GetList and AddItem replies both go through that same parser. AddItem also calls
 * SetTasksInfo on the daily quest window, after the manager has taken the new data. Pushed events
 * and the remaining sub-codes are accepted without effect.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;


public class ProtocolReceiveDayTaskHandler : BaseProtocolReceive
{

    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyDayTask;
        }
    }

    public override void ReceieveProtocol(OperationResponse response)
    {
        base.ReceieveProtocol(response);

        if (jsonData.IsNull())
        {
            return;
        }
         
        switch (curSubOpCode)
        {
            case MySubOperationCode.GetList:
                {
                    BaseMgrSingleton<MgrTasks>.Instance.GetDayTaskList(jsonData);
                }
                break;
            case MySubOperationCode.AddItem:
                {
                    // The AddItem reply is parsed with the same method as a full list.
                    // SetTasksInfo is called only afterwards, once MgrTasks holds the new data.
                    BaseMgrSingleton<MgrTasks>.Instance.GetDayTaskList(jsonData);
                    BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.SetTasksInfo();
                }
                break;
            case MySubOperationCode.DeleteItem:
                {
                }
                break;
            case MySubOperationCode.UpdateItem:
                {
                }
                break;
            default:
                break;
        }
    }

    public override void ReceieveProtocol(EventData eventData)
    {
        // Events are checked for null, but no sub-code acts on them.
        base.ReceieveProtocol(eventData);

        if (jsonData.IsNull())
        {
            return;
        }

        switch (curSubOpCode)
        {
            case MySubOperationCode.GetList:
                {
                }
                break;
            case MySubOperationCode.AddItem:
                {
                }
                break;
            case MySubOperationCode.DeleteItem:
                {
                }
                break;
            case MySubOperationCode.UpdateItem:
                {
                }
                break;
            default:
                break;
        }
    }

}
