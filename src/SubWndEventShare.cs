/*
 * Wraps the share tab panel, using only the base class's init, show and hide.
 */
using UnityEngine;

public class SubWndEventShare : BaseSubWndItem<WndEventShareMono>
{

    public SubWndEventShare() { }

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

}
