/*
 * Loading window with no behaviour of its own; initialising, opening and closing only pass through
 * to the base window class.
 */
using UnityEngine;

public class WndLoading : BaseWndSingleton<WndLoading, WndLoadingMono>
{
    #region 变量
    #endregion

    #region 生命周期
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
    #endregion
}
