/*
 * Handles MyCommons replies, which carry either the server clock or the common-value table. The
 * clock is stored in MgrLogin, and the table is handed to MgrCommonValue.GetList.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveCommonsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyCommons;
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
            case MySubOperationCode.GetServerTime:
                {
                    // Only the first element of the payload is read. Its ServerTime field is
                    // stored as an int, replacing any earlier value.
                    JsonValue _data = jsonData.Get(0);
                    BaseMgrSingleton<MgrLogin>.Instance.serverTime = _data.Get("ServerTime").GetInt();
                }
                break;
            case MySubOperationCode.GetCommmonValue:
                {
                    BaseMgrSingleton<MgrCommonValue>.Instance.GetList(jsonData);
                }
                break;
            default:
                break;
        }
    }
}
