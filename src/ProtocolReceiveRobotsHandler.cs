/*
 * Handles MyRobotOp traffic. Replies of every sub-code are accepted and ignored after the null
 * check. Any pushed event with a non-null payload calls MgrTeam.ReqTeamGetFriends before the
 * sub-code switch, whose cases do nothing.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveRobotsHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyRobotOp;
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

                }
                break;
            case MySubOperationCode.AddItem:
                {

                }
                break;
            case MySubOperationCode.UpdateItem:
                {

                }
                break;
            case MySubOperationCode.DeleteItem:
                {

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

        // This runs for every event sub-code, including ones not listed below, and the event
        // payload itself is not passed on.
        BaseMgrSingleton<MgrTeam>.Instance.ReqTeamGetFriends();

        switch (curSubOpCode)
        {
            case MySubOperationCode.UpdateItem:
                {

                }
                break;
            case MySubOperationCode.DeleteItem:
                {

                }
                break;
            default:
                break;
        }
    }
}
