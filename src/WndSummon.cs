/*
 * Summon screen: the gold and crystal buttons send requests through MgrSummon and hide the
 * animation object. The gold label follows the UIRefreshSummomCurrency event, which is registered
 * on open and removed on close.
 */
using UnityEngine;

public class WndSummon : BaseWndSingleton<WndSummon, WndSummonMono>
{
    /// <summary>
    /// Animator on the window root, looked up once in OnInit and used by PlayAnim to play the Open
    /// state.
    /// </summary>
    Animator Anim;
    #region 变量
    #endregion

    #region 生命周期
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        mono.isALLWnd = false;
        CommonFunction.SetButtonClick(mono.Btn_GoldSummon, OnGoldClick);
        // Both gold buttons share the gold summon handler.
        CommonFunction.SetButtonClick(mono.Btn__GoldSummon1, OnGoldClick);
        CommonFunction.SetButtonClick(mono.Btn_CrystalSummon, OnCrystalClick);
        CommonFunction.SetButtonClick(mono.Btn_Back, (GameObject obj) =>
        {
            OnClose();
        });
        Anim = mono.gameObject.GetComponent<Animator>();
    }

    public override void OnOpen()
    {
        base.OnOpen();
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshSummomCurrency, OnCurrencyRefresh);
        // Called directly once, so the gold label is current before any event arrives.
        OnCurrencyRefresh(null);
    }

    public override void OnClose()
    {
        base.OnClose();
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshSummomCurrency);
    }

    public void PlayAnim()
    {
        Anim.Play("Open");
    }
    #endregion

    #region OnRefresh方法
    public void OnCurrencyRefresh(params object[] _temp)
    {
        CommonFunction.SetText(mono.Txt_Gold, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GoldCoin.ToString());
    }
    #endregion

    #region OnClick方法
    private void OnGoldClick(GameObject obj)
    {
        BaseMgrSingleton<MgrSummon>.Instance.RequestGoldSummnon();
        // The animation object stays hidden until SetAnimEnable(true) is called again.
        SetAnimEnable(false);
    }
    private void OnCrystalClick(GameObject obj)
    {
        BaseMgrSingleton<MgrSummon>.Instance.RequestCrystalSummnon();
        SetAnimEnable(false);
    }
    #endregion

    public void SetAnimEnable(bool isShow)
    {
        CommonFunction.SetObjActive(mono.Obj_Anim, isShow);
    }
}
