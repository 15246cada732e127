/*
 * Routes replies and server-pushed events for the daily-task operation code to the task manager,
 * choosing the action by the sub-operation code. Both overloads call the base method first and
 * then read jsonData and curSubOpCode, doing nothing when jsonData is null. An UpdateItem reply
 * stores the refresh time, reloads the task list and redraws the daily quest window. An UpdateItem
 * event only updates tasks in place through UpdateTask.
 */
using ExitGames.Client.Photon;
using DG.Tweening;
using LitJson;
public class ProtocolReceiveTasksHandler : BaseProtocolReceive
{
    /// <summary>
    /// 协议code
    /// </summary>
    public override IO.Operations.MyOperationCode operationCode
    {
        get
        {
            return IO.Operations.MyOperationCode.MyTasks;
        }
    }
    /// <summary>
    /// 通用回包
    /// </summary>
    /// <param name="response">协议返回类型</param>
    public override void ReceieveProtocol(OperationResponse response)
    {
        // The base call must come first, since jsonData and curSubOpCode are read right after it.
        base.ReceieveProtocol(response);
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case IO.Operations.MySubOperationCode.GetList:
                    BaseMgrSingleton<MgrTasks>.Instance.GetTaskList(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.AddItem:
                    BaseMgrSingleton<MgrTasks>.Instance.UpdateTask(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.DeleteItem:
                    break;
                case IO.Operations.MySubOperationCode.UpdateItem:
                    // The refresh time is read only from the first array entry's ValueContent. The
                    // null checks let a reply without it still reload the list below.
                    if (!jsonData.Get(0).IsNull() && !jsonData.Get(0).Get("ValueContent").IsNull())
                    {
                        BaseMgrSingleton<MgrCommonValue>.Instance.commonList["TaskRefreshTime"] = jsonData.Get(0).Get("ValueContent").GetInt();
                    }

                    BaseMgrSingleton<MgrTasks>.Instance.GetTaskList(jsonData);

                    // The window is redrawn only when it is open, so a closed window is not
                    // rebuilt; it picks up the new list when opened.
                    if (BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.isOpen)
                        BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.RefreshTaskList();

                    break;
            }
        }
    }
    /// <summary>
    /// 事件回包
    /// </summary>
    /// <param name="eventData">事件返回类型</param>
    public override void ReceieveProtocol(EventData eventData)
    {
        base.ReceieveProtocol(eventData);
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case IO.Operations.MySubOperationCode.GetList:
                    break;
                case IO.Operations.MySubOperationCode.AddItem:
                    break;
                case IO.Operations.MySubOperationCode.DeleteItem:
                    break;
                case IO.Operations.MySubOperationCode.UpdateItem:
                    BaseMgrSingleton<MgrTasks>.Instance.UpdateTask(jsonData);
                    break;
            }
        }
    }
}
