/*
 * Maps the team-extend operation code to a handler that, on a response, runs the shared base
 * handling and then takes no further action for any sub-operation code. Event packets go to the
 * inherited overload, since none is overridden here.
 */
using ExitGames.Client.Photon;
using DG.Tweening;
using LitJson;
public class ProtocolReceiveTeamExtendHandler : BaseProtocolReceive
{
    /// <summary>
    /// 协议code
    /// </summary>
    public override IO.Operations.MyOperationCode operationCode
    {
        get
        {
            return IO.Operations.MyOperationCode.MyTeamExtend;
        }
    }
    /// <summary>
    /// 通用回包
    /// </summary>
    /// <param name="_response">协议返回类型</param>
    public override void ReceieveProtocol(OperationResponse _response)
    {
        // The base call comes first because jsonData and curSubOpCode are read right after it.
        base.ReceieveProtocol(_response);
        if (!jsonData.IsNull())
        {
            switch (curSubOpCode)
            {
                case IO.Operations.MySubOperationCode.GetList:
                    break;
                case IO.Operations.MySubOperationCode.AddItem:
                    break;
                case IO.Operations.MySubOperationCode.DeleteItem:
                    break;
                case IO.Operations.MySubOperationCode.UpdateItem:
                    break;
            }
        }
    }
}
