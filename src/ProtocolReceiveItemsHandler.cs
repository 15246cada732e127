/*
 * Applies item changes from the server to MgrItem. A GetList reply goes to GetItemList, and an
 * UpdateItem reply goes to UpdateItemByItemId. Pushed events reuse GetItemList for AddItem and for
 * AddReward. AddReward also uses the ErrorCode field of the first element to choose between the
 * reward window animation and GetRewardList.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveItemsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyItems;
        }
    }

    public override void ReceieveProtocol(OperationResponse _response)
    {
        base.ReceieveProtocol(_response);

        if (jsonData.IsNull())
        {
            return;
        }

        switch (curSubOpCode)
        {
            case MySubOperationCode.GetList:
                {
                    BaseMgrSingleton<MgrItem>.Instance.GetItemList(jsonData);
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
                    BaseMgrSingleton<MgrItem>.Instance.UpdateItemByItemId(jsonData);
                }
                break;
            default:
                break;
        }
    }

    public override void ReceieveProtocol(EventData eventData)
    {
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
                    // A pushed AddItem event is parsed with the same list method as a GetList
                    // reply.
                    BaseMgrSingleton<MgrItem>.Instance.GetItemList(jsonData);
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
            case MySubOperationCode.AddReward:

                // Only the first element's ErrorCode is examined. For example, ErrorCode 0 returns
                // before any item change; ErrorCode 5 updates items and then builds the reward
                // list; no ErrorCode at all updates items and then plays the reward animation.
                JsonValue _data = jsonData.Get(0);

                //增加物品时返回错误信息
                if (!_data.Get("ErrorCode").IsNull() && _data.Get("ErrorCode").GetInt() == 0)
                {
                    return;
                }

                // Items are updated before either reward branch runs, in every case that gets past
                // the zero check.
                BaseMgrSingleton<MgrItem>.Instance.GetItemList(jsonData);

                if (_data.Get("ErrorCode").IsNull())
                {
                    BaseWndSingleton<WndReward, WndRewardMono>.Instance.SetAnimIsPlay(jsonData);
                }
                else
                {
                    BaseMgrSingleton<MgrItem>.Instance.GetRewardList(jsonData);
                }

                break;
            default:
                break;
        }
    }
}
