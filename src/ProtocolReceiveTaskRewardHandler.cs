/*
 * Handles task reward replies under MyTaskReward. GetList and AddItem both parse the payload with
 * MgrTasks.GetTaskRewardList. AddItem then copies the CurrencyCount field of the first element
 * into MgrCurrency.ActivityScore, and refreshes the daily quest window's score if that window is
 * open. Pushed events pass the null check and reach only empty cases.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveTaskRewardHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyTaskReward;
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
                    BaseMgrSingleton<MgrTasks>.Instance.GetTaskRewardList(jsonData);
                }
                break;
            case MySubOperationCode.AddItem:
                {
                    BaseMgrSingleton<MgrTasks>.Instance.GetTaskRewardList(jsonData);
                    // ActivityScore is replaced, not added to: a first element with CurrencyCount
                    // 120 sets the score to 120, whatever it was before.
                    BaseMgrSingleton<MgrCurrency>.Instance.ActivityScore = jsonData.Get(0).Get("CurrencyCount").GetInt();

                    // The score is written before this check, so MgrCurrency is updated even when
                    // the window is closed.
                    if (BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.isOpen)
                    {
                        BaseWndSingleton<WndDailyQuest, WndDailyQuestMono>.Instance.RefreshActivityScore();
                    }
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
        // Events are checked for null, but every sub-code case below is empty.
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
