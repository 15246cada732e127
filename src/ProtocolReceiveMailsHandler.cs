/*
 * Handles mail replies and events under MyMails through MgrMail. Replies with GetList, DeleteItem
 * or UpdateItem go to the list, delete and read result methods, each with the payload. A pushed
 * AddItem event does not use its payload and instead calls MgrMail.ReqMailList.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveMailsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyMails;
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
                    // The second argument is always false on this path.
                    BaseMgrSingleton<MgrMail>.Instance.GetMailListResult(jsonData, false);
                }
                break;
            case MySubOperationCode.AddItem:
                {

                }
                break;
            case MySubOperationCode.DeleteItem:
                {
                    BaseMgrSingleton<MgrMail>.Instance.DeleteMailSuccess(jsonData);
                }
                break;
            case MySubOperationCode.UpdateItem:
                {
                    BaseMgrSingleton<MgrMail>.Instance.ReadMailSuccess(jsonData);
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
            case MySubOperationCode.AddItem:
                {
                    // The event payload only has to be non-null to get here, and its contents are
                    // not read.
                    BaseMgrSingleton<MgrMail>.Instance.ReqMailList();
                }
                break;
            default:
                break;
        }
    }
}
