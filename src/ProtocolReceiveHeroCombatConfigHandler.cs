/*
 * Keeps MgrHeroCombatConfig in step with the server's hero combat configuration. GetList and
 * UpdateItem replies both pass through GetConfig. An update also refreshes the hero edit and robot
 * match windows, but only those currently shown, and only after the manager holds the new config.
 * Other sub-codes do nothing.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveHeroCombatConfigHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyHeroCombatConfig;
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
                    BaseMgrSingleton<MgrHeroCombatConfig>.Instance.GetConfig(jsonData);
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
                    // The manager is updated before either window refresh below.
                    BaseMgrSingleton<MgrHeroCombatConfig>.Instance.GetConfig(jsonData);

                    // Each window is checked on its own, so both refresh when both are shown, and
                    // a hidden window is not touched.
                    if (BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.IsShow)
                    {
                        BaseWndSingleton<WndHeroEdit, WndHeroEditMono>.Instance.SetInfo();
                    }
                    if (BaseWndSingleton<WndRobotMatch, WndRobotMatchMono>.Instance.IsShow)
                    {
                        BaseWndSingleton<WndRobotMatch, WndRobotMatchMono>.Instance.SetInfo();
                    }

                }
                break;
            default:
                break;
        }
    }
}
