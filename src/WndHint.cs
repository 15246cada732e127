/*
 * Short-lived text hint: OpenAndShow opens the window and sets its text. Opening registers OnClose
 * with the time manager under UIHintShow with the value 2, and closing unregisters it.
 */
using UnityEngine;

public class WndHint : BaseWndSingleton<WndHint, WndHintMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
      
        // The z offset of -1500 is applied once, at init.
        Vector3 localPos = mono.transform.localPosition;
        localPos.z = -1500;
        mono.transform.localPosition = localPos;

    }

    public override void OnOpen()
    {
        base.OnOpen();

        //  注册时间委托
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnReginTimeDelegate(TimeDelegateType.UIHintShow, OnClose, 2);
    }

 
    public void OpenAndShow(string _content)
    {
        OnOpen();

        CommonFunction.SetText(mono.Txt_HintContent, _content);
    }

    public override void OnClose()
    {
        base.OnClose();

        //  解除时间委托注册
        BaseMgrSingleton<MgrTimeDelegate>.Instance.OnUnReginTimeDelegate(TimeDelegateType.UIHintShow);

    }


}
