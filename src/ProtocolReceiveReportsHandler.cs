/*
 * Registers a handler for MyReports replies that runs only the base handling and takes no further
 * action.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;


public class ProtocolReceiveReportsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyReports;
        }
    }

    public override void ReceieveProtocol(OperationResponse response)
    {
        base.ReceieveProtocol(response);
    }
}
