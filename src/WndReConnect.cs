/*
 * Reconnect prompt: each button reports the choice to WndMain.OnReConnectOp, true to reconnect and
 * false to cancel, then closes the prompt.
 */
using UnityEngine;

public class WndReConnect : BaseWndSingleton<WndReConnect, WndReConnectMono>
{

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnReconnect, OnReConnectClick);
        CommonFunction.SetButtonClick(mono.btnCancel, OnCancelClick);
    }

    public override void OnOpen()
    {
        base.OnMidOpen();
    }

    public override void OnClose()
    {
        base.OnMidClose();
    }


    private void OnReConnectClick(GameObject obj)
    {
        WndMain.Instance.OnReConnectOp(true);
        OnClose();
    }

    private void OnCancelClick(GameObject obj)
    {
        WndMain.Instance.OnReConnectOp(false);
        OnClose();
    }

}
