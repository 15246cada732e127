/*
 * Community window that only forwards init, open and close to its base window class.
 */
using UnityEngine;


public class WndCommunity : BaseWndSingleton<WndCommunity, WndCommunityMono>
{

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }
}
