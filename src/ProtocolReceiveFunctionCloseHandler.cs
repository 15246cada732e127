/*
 * Handles the function-close list under MyFunctionClose and uses it as a gate before login.
 * MgrFunctionClose first processes the list. If it then reports IsVersionPass, a MyUsers GetList
 * request is sent at once, with the device unique id as both user name and password, so the login
 * request starts only after that check. Other sub-codes are ignored.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveFunctionCloseHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyFunctionClose;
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
            case MySubOperationCode.GetList:
                {
                    // IsVersionPass is read only after this call, so the list must be processed
                    // before the check below.
                    BaseMgrSingleton<MgrFunctionClose>.Instance.GetFunctionCloseList(jsonData);

                    // 版本号验证通过
                    if (BaseMgrSingleton<MgrFunctionClose>.Instance.IsVersionPass)
                    {
                        // Builds the device-id login request: the same DeviceUniqueId for UserName
                        // and PassWord, an empty UserToken, the UDID operation type and AutoReg
                        // set to 1.
                        JsonValue _data = new JsonValue();
                        _data.Add("UserName", BaseMgrSingleton<MgrLogin>.Instance.DeviceUniqueId);
                        {
                            _data.Add("PassWord", BaseMgrSingleton<MgrLogin>.Instance.DeviceUniqueId);
                            _data.Add("UserToken", string.Empty);
                            _data.Add("OperType", (int)SmartUserOperTypes.UDID);
                            _data.Add("AutoReg", 1);
                        }

                        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyUsers, MySubOperationCode.GetList, _data, true);
                    }
                }
                break;
            case MySubOperationCode.AddItem:
                {
                }
                break;
            case MySubOperationCode.DeleteItem:
                {
                }
                break;
            case MySubOperationCode.UpdateItem:
                {
                }
                break;
            default:
                break;
        }
    }
}
