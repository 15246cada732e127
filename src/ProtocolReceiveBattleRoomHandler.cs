/*
 * Handles battle-room messages after the base class has parsed them. For replies to requests, only
 * UpdateItem acts, passing the payload to MgrTeam's update handler. For events pushed by the
 * server, only AddItem acts, passing the payload to MgrTeam as the room-name result. Every other
 * sub code is accepted and ignored.
 */
using IO.Operations;
using UnityEngine;

/// <summary>
/// 房间协议
/// </summary>
public class ProtocolReceiveBattleRoomHandler : BaseProtocolReceive
{
    public ProtocolReceiveBattleRoomHandler()
    {
    }

    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyBattleRoom;
        }
    }

    public override void ReceieveProtocol(ExitGames.Client.Photon.OperationResponse response)
    {
        base.ReceieveProtocol(response);
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case MySubOperationCode.GetList:
                    break;
                case MySubOperationCode.AddItem:
                    break;
                case MySubOperationCode.UpdateItem:
                    MgrTeam.Instance.ResSendBattleInfoForUpdate(jsonData);
                    break;
                case MySubOperationCode.DeleteItem:
                    break;
            }
        }
    }
    public override void ReceieveProtocol(ExitGames.Client.Photon.EventData eventData)
    {
        // For events the base parses the payload but leaves the pending-request lists alone, so
        // events never close the loading window.
        base.ReceieveProtocol(eventData);
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case MySubOperationCode.GetList:
                    break;
                case MySubOperationCode.AddItem:
                    MgrTeam.Instance.ReqSendRoomNameToTeamResult(jsonData);
                    break;
                case MySubOperationCode.UpdateItem:
                    break;
                case MySubOperationCode.DeleteItem:
                    break;
            }
        }
    }
}
