/*
 * Turns replies for the user-account operation code into calls on the login, user and event
 * managers. Login, registration, account update, role name, role icon and currency refresh go to
 * MgrLogin. A player info lookup goes to MgrUser, and the eight-day sign-in reward goes to
 * MgrEvent. Pushed events handle only a currency refresh, so a balance pushed by the server
 * reaches the same RefreshCurrency as a reply. Both overloads run the base handling first and do
 * nothing if jsonData is null.
 */
using ExitGames.Client.Photon;
using LitJson;
using DG.Tweening;
public class ProtocolReceiveUsersHandler : BaseProtocolReceive
{
    /// <summary>
    /// 协议code
    /// </summary>
    public override IO.Operations.MyOperationCode operationCode
    {
        get
        {
            return IO.Operations.MyOperationCode.MyUsers;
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
                    // A GetList reply on this operation code is passed to LoginSuccess.
                    BaseMgrSingleton<MgrLogin>.Instance.LoginSuccess(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.AddItem:
                    BaseMgrSingleton<MgrLogin>.Instance.RegistSuccess(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.UpdateItem:
                    BaseMgrSingleton<MgrLogin>.Instance.UpdateSuccess(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.GetMyUsersItemInfo:
                    // An empty JSON array shows the hint keyed "UnknowPlayer" and returns, so
                    // MgrUser is never called. A lookup with one or more entries goes on to
                    // AddUserInfo.
                    if (jsonData.GetLength() == 0)
                    {
                        CommonFunction.ShowHit("UnknowPlayer");
                        return;
                    }
                    BaseMgrSingleton<MgrUser>.Instance.AddUserInfo(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.UpdateRoleNameInfo:
                    BaseMgrSingleton<MgrLogin>.Instance.UpdateRoleNameInfo(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.GetCurUserCurrency:
                    BaseMgrSingleton<MgrLogin>.Instance.RefreshCurrency(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.UpdateEightDaySign:
                    // The sign-in reward is handled by the event manager rather than the login
                    // manager, even though it arrives on the user operation code.
                    BaseMgrSingleton<MgrEvent>.Instance.ReceiveEightDaySignReward(jsonData);
                    break;
                case IO.Operations.MySubOperationCode.UpdateRoleIcon:
                    BaseMgrSingleton<MgrLogin>.Instance.RefreshRoleIcon(jsonData);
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
                // Currency is the only event this handler acts on; other pushed sub-codes are
                // ignored.
                case IO.Operations.MySubOperationCode.GetCurUserCurrency:
                    BaseMgrSingleton<MgrLogin>.Instance.RefreshCurrency(jsonData);
                    break;
            }
        }
    }
}
