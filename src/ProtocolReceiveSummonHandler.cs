/*
 * Handles MySummon replies, where only AddItem does work, passing its payload to
 * MgrSummon.SetReward. GetList, DeleteItem and UpdateItem replies, other sub-codes and null
 * payloads all end without effect.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveSummonHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MySummon;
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
                }
                break;
            case MySubOperationCode.AddItem:
                {
                    // The full payload is handed over as is, and this handler reads no fields from
                    // it.
                    BaseMgrSingleton<MgrSummon>.Instance.SetReward(jsonData);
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
