/*
 * Handles chat traffic under MyChats. Replies go through the base handling but trigger nothing
 * further. A pushed AddItem event passes its payload to MgrChat.getChatSuccess, so incoming chat
 * content arrives as events rather than as replies.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveChatsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyChats;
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
            case MySubOperationCode.AddItem:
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
            // This is the only event sub-code that reaches MgrChat, and a null jsonData has
            // already returned above.
            case MySubOperationCode.AddItem:
                BaseMgrSingleton<MgrChat>.Instance.getChatSuccess(jsonData);
                break;
            default:
                break;
        }
    }
}
