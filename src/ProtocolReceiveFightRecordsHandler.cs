/*
 * Passes MyFightRecords GetList replies to MgrFightRecord.RecvRecordList after the base handling.
 * AddItem and every other sub-code are accepted and ignored.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;


public class ProtocolReceiveFightRecordsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyFightRecords;
        }
    }

    public override void ReceieveProtocol(OperationResponse response)
    {
        base.ReceieveProtocol(response);

        switch (curSubOpCode)
        {
            case MySubOperationCode.GetList:
                {
                    // The whole payload, not a single element, is handed to the manager.
                    BaseMgrSingleton<MgrFightRecord>.Instance.RecvRecordList(jsonData);
                }
                break;
            case MySubOperationCode.AddItem:
                {
                }
                break;
            default:
                break;
        }
    }

}
