/*
 * Dispatches team-operation replies and events to the team manager by sub-operation code, after
 * the base handling and a null check on jsonData. A GetList reply delivers the friends list, and
 * UpdateItem delivers the team item list, whether it arrives as a reply or an event. DeleteItem
 * passes the whole OperationResponse when it is a reply but calls RemoveTeamRoomResult with no
 * argument when it is an event. A CancelTeamWait event ends the team wait.
 */
using ExitGames.Client.Photon;
using UnityEngine;
using DG.Tweening;
using LitJson;

public class ProtocolReceiveTeamsHandler : BaseProtocolReceive
{
    /// <summary>
    /// 协议code
    /// </summary>
    public override IO.Operations.MyOperationCode operationCode
    {
        get
        {
            return IO.Operations.MyOperationCode.MyTeam;
        }
    }
    /// <summary>
    /// 通用回包
    /// </summary>
    /// <param name="_response">协议返回类型</param>
    public override void ReceieveProtocol(OperationResponse _response)
    {
        base.ReceieveProtocol(_response);
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case IO.Operations.MySubOperationCode.GetList:
                    BaseMgrSingleton<MgrTeam>.Instance.GetTeamFriendsListResult(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.AddItem:
                    break;
                case IO.Operations.MySubOperationCode.UpdateItem:
                    BaseMgrSingleton<MgrTeam>.Instance.GetTeamItemListResult(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.DeleteItem:
                    // Unlike the other cases, the manager gets the raw response object instead of
                    // the parsed jsonData.
                    BaseMgrSingleton<MgrTeam>.Instance.RemoveTeamRoomResult(_response);
                    break;

            }
        }
    }
    /// <summary>
    /// 事件回包
    /// </summary>
    /// <param name="eventData">事件返回类型</param>
    public override void ReceieveProtocol(EventData eventData)
    {
        base.ReceieveProtocol(eventData);
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case IO.Operations.MySubOperationCode.UpdateItem:
                    BaseMgrSingleton<MgrTeam>.Instance.GetTeamItemListResult(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.DeleteItem:
                    // An event removal passes no data, but it is still skipped when jsonData is
                    // null.
                    BaseMgrSingleton<MgrTeam>.Instance.RemoveTeamRoomResult();
                    break;
                // CancelTeamWait is handled only for events; replies have no case for it.
                case IO.Operations.MySubOperationCode.CancelTeamWait:
                    BaseMgrSingleton<MgrTeam>.Instance.CancelTeamWait();
                    break;
            }
        }
    }
}
