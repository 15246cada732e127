/*
 * Routes battle-team messages from the server to the MgrBattleTeam manager once the shared base
 * handling has run. A direct reply to a GetList request hands its payload to the friends-list
 * result method. A pushed event with the UpdateItem sub-code updates a friend's status by user id.
 * Every other sub-code is accepted and ignored, and both paths stop early when jsonData is null.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveBattleTeamHandler : BaseProtocolReceive
{
    /// <summary>
    /// Matches the MyBattleTeam key under which ProtocolReceiveHandler registers this handler.
    /// </summary>
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyBattleTeam;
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
                    BaseMgrSingleton<MgrBattleTeam>.Instance.GetBattleTeamFriendsListResult(jsonData);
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

        switch (curSubOpCode)
        {
            case MySubOperationCode.UpdateItem:
                BaseMgrSingleton<MgrBattleTeam>.Instance.UpdateBattleFriendStatusByUserId(jsonData);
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
