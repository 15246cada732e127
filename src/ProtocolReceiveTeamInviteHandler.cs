/*
 * Handles the team-invite operation code for both direct replies and server-pushed events,
 * forwarding the parsed JSON to the team manager. An UpdateItem packet goes to
 * ResTeamInviteResult, whether it arrives as a reply or an event. An AddItem event goes to
 * ReqTeamRoomResult. Each overload runs the base handling first and skips all work when jsonData
 * is null. Other sub-codes are ignored.
 */
using ExitGames.Client.Photon;
using DG.Tweening;
using LitJson;
public class ProtocolReceiveTeamInviteHandler : BaseProtocolReceive
{
    /// <summary>
    /// 协议code
    /// </summary>
    public override IO.Operations.MyOperationCode operationCode
    {
        get
        {
            return IO.Operations.MyOperationCode.MyTeamInvite;
        }
    }
    /// <summary>
    /// 通用回包
    /// </summary>
    /// <param name="response">协议返回类型</param>
    public override void ReceieveProtocol(OperationResponse response)
    {
        base.ReceieveProtocol(response);
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case IO.Operations.MySubOperationCode.GetList:
                    break;
                case IO.Operations.MySubOperationCode.AddItem:
                    break;
                case IO.Operations.MySubOperationCode.UpdateItem:
                    // Replies and events with UpdateItem share one manager method, so both paths
                    // must carry JSON in the same shape.
                    BaseMgrSingleton<MgrTeam>.Instance.ResTeamInviteResult(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.DeleteItem:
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
                case IO.Operations.MySubOperationCode.GetList:
                    break;
                case IO.Operations.MySubOperationCode.AddItem:
                    // AddItem is acted on only when it arrives as an event; the same sub-code in a
                    // reply is ignored.
                    BaseMgrSingleton<MgrTeam>.Instance.ReqTeamRoomResult(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.UpdateItem:
                    BaseMgrSingleton<MgrTeam>.Instance.ResTeamInviteResult(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.DeleteItem:
                    break;
            }
        }
    }
}
