/*
 * Handles currency replies. The GetList reply updates MgrCurrency and then resets the main
 * window's red toggle from MgrTasks, so the toggle is recomputed after the currency state has
 * changed. Other sub-codes, and every pushed currency event, pass the null check and fall through
 * without action.
 */
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;

public class ProtocolReceiveCurrencyHandler : BaseProtocolReceive
{
    public override MyOperationCode operationCode
    {
        get
        {
            return MyOperationCode.MyCurrency;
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
                    // Currency is stored first. The next line then sets the main window's red
                    // toggle from MgrTasks.IsHadNewReward(), so each currency list reply also
                    // refreshes that indicator.
                    BaseMgrSingleton<MgrCurrency>.Instance.OnGetCurrency(jsonData);
                    BaseWndSingleton<WndMain, WndMainMono>.Instance.SetRedTogEvent(BaseMgrSingleton<MgrTasks>.Instance.IsHadNewReward());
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

    public override void ReceieveProtocol(EventData eventData)
    {
        // Pushed currency events only reach empty cases.
        base.ReceieveProtocol(eventData);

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
