/*
 * Persistent top bar of the main menu: a toggle group switches between the main, hero and skill
 * windows, labels show the player's crystals, gold, name, rank and icon, and a stepped fade drives
 * the scene transition mask. Both broadcasts are registered once in OnInit, and OnClose does not
 * remove them, so player info and fade requests are handled even while the bar is closed.
 * RefreshPlayerInfo resets the fade value that RefreshUpdateTrans then steps down, so a refresh
 * before a fade starts the mask from full opacity.
 */
using UnityEngine;
using DG.Tweening;
using KTsdk;

/// <summary>
/// Three window kinds, valued 0 to 2 in declaration order.
/// </summary>
public enum WndType{
	MAIN,
	HERO,
	SKILL,
}
public class WndCommon : BaseWndSingleton<WndCommon, WndCommonMono> {
    #region 变量
    /// <summary>
    /// Name of the tab last handled, used to skip reselecting the current one; it starts as
    /// Tab_Main.
    /// </summary>
    string curWndTypeName = "Tab_Main";

    /// <summary>
    /// Current alpha of the transition mask, stepped down from 1 by 0.2.
    /// </summary>
    float transValue = 1;

    #endregion

    #region 生命周期
    public override void OnInit(GameObject _wnd)
    {
        // Each toggle passes its own GameObject, so OnValueChanged can switch on the object name.
        base.OnInit(_wnd);
        mono.isALLWnd = false;
        foreach (var tog in mono.toggleList)
        {
            tog.onValueChanged.AddListener((bool isOn) =>{
                OnValueChanged(isOn,tog.gameObject);
            });
        }
        CommonFunction.SetButtonClick(mono.Btn_Player, (GameObject obj) =>
        {
            BaseWndSingleton<WndPlayer, WndPlayerMono>.Instance.SetInfo(BaseMgrSingleton<MgrLogin>.Instance.UserInfo);
        });
        CommonFunction.SetButtonClick(mono.Btn_Diamond, OnDiamondClick);
        CommonFunction.SetButtonClick(mono.Btn_Gold, OnGoldClick);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshPlayerInfo, RefreshPlayerInfo);
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshTransMaskAlpha, RefreshUpdateTrans);
    }

    /// <summary>
    /// Only a toggle turning on matters. The click sound plays even for the current tab, and then
    /// reselecting that tab returns early. Otherwise the named window opens and the other two
    /// close, Tab_Summon closes all three, and any name, matched or not, becomes the current one.
    /// </summary>
    void OnValueChanged(bool _isOn,GameObject _obj)
    {
        if (_isOn)
        {
            MgrMusic.Instance.SoundPlayShot(MusicType.Clip_Click);
            if(_obj.name.Equals(curWndTypeName)) return;
            switch (_obj.name)
            {
                case "Tab_Main":
                    BaseWndSingleton<WndMain, WndMainMono>.Instance.OnOpen();
                    BaseWndSingleton<WndHero, WndHeroMono>.Instance.OnClose();
                    BaseWndSingleton<WndSkill, WndSkillMono>.Instance.OnClose();
                    break;
                case "Tab_Hero":
                    BaseWndSingleton<WndMain, WndMainMono>.Instance.OnClose();
                    BaseWndSingleton<WndHero, WndHeroMono>.Instance.OnOpen();
                    BaseWndSingleton<WndSkill, WndSkillMono>.Instance.OnClose();
                    break;
                case "Tab_Skill":
                    BaseWndSingleton<WndMain, WndMainMono>.Instance.OnClose();
                    BaseWndSingleton<WndHero, WndHeroMono>.Instance.OnClose();
                    BaseWndSingleton<WndSkill, WndSkillMono>.Instance.OnOpen();
                    break;
                case "Tab_Summon":
                    BaseWndSingleton<WndMain, WndMainMono>.Instance.OnClose();
                    BaseWndSingleton<WndHero, WndHeroMono>.Instance.OnClose();
                    BaseWndSingleton<WndSkill, WndSkillMono>.Instance.OnClose();
                    break;
            }
            curWndTypeName = _obj.name;
        }
    }

    BaseWnd GetWndByWndType(WndType _type)
    {
        switch (_type)
        {
            case WndType.MAIN:
                return BaseWndSingleton<WndMain, WndMainMono>.Instance;
            case WndType.HERO:
                return BaseWndSingleton<WndHero, WndHeroMono>.Instance;
            case WndType.SKILL:
                return BaseWndSingleton<WndSkill, WndSkillMono>.Instance;
        }
        return null;
    }

    void RefreshPlayerInfo(params object[] _temp)
    {
        // Copies currency, name, ranking and icon from the login user info, and resets transValue
        // to 1 so the next fade starts opaque.
        CommonFunction.SetText(mono.Txt_Crystal, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Crystals.ToString());
        CommonFunction.SetText(mono.Txt_Gold, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.GoldCoin.ToString());
        CommonFunction.SetText(mono.Txt_Name, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName.ToString());
        CommonFunction.SetText(mono.Txt_RankNumber, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking.ToString());

        string _rankStr = CommonFunction.GetRankShowDes(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.PlayerRanking);
        CommonFunction.SetText(mono.Txt_Rank, _rankStr);
        CommonFunction.SetIcon(mono.Img_Icon, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleIcon);
        Debug.LogWarning("用户信息刷新回调！");
        transValue = 1f;
    }
    /// <summary>
    /// Each call schedules one 0.1 s step: transValue drops by 0.2 and becomes the mask alpha, and
    /// while it stays above 0 the step schedules the next one. From 1 the alpha goes 0.8, 0.6, 0.4,
    /// 0.2 and then to about 0, where float rounding may add one more step, so the fade takes
    /// roughly half a second. At or below 0 the mask's Image stops catching raycasts, which lets
    /// clicks reach the UI beneath it. If the main window mono is missing, the step returns without
    /// rescheduling and the fade stops.
    /// </summary>
    void RefreshUpdateTrans(params object[] _temp)
    {
        MgrTimeDelegate.Instance.OnReginTimeDelegate(TimeDelegateType.UIChangeScenceRefreshPlayInfo, () =>
        {
            transValue -= 0.2f;
            if (MgrMain.instance.wndMono == null) return;
            MgrMain.instance.wndMono.subTransObj.alpha = transValue;
            if (transValue <= 0)
            {
				if(transValue <= 0.2f)
                	MgrMain.instance.wndMono.subTransObj.GetComponent<UnityEngine.UI.Image>().raycastTarget = false; 
            }else{
                RefreshUpdateTrans(null);
            }
        }, 0.1f, false);
    }

    private void KTPlayInit()
    {
        if (BaseMgrSingleton<MgrLogin>.Instance.UserInfo == null)
        {
            Debug.LogError("游戏账号未登陆！！！！！！！！！");
            return;
        }
        bool mIsLoggedIn = false;
        KTAccountManager.LoginWithGameUser(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id.ToString(),
                                           (KTUser user, KTError error) =>
                                           {
                                               if (error == null)
                                               {
                                                   Debug.LogError("游戏账户登录KTplay成功！！！");
                                                   mIsLoggedIn = true;
                                               }
                                               else
                                               {
                                                   mIsLoggedIn = false;
                                                   Debug.LogError("游戏账户登录KTplay失败：" + error.code + "|||" + error.description);
                                               }
                                               BaseMgrSingleton<MgrLogin>.Instance.setMIsLoggedIn(mIsLoggedIn);
                                               if (mIsLoggedIn)
                                               {
                                                   Debug.LogError("开始同步游戏账户信息到KTPlay！！！1111111111111111111111111111111111111111111");
                                                   KTAccountManager.UpdateProfile(BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName,
                                                                                  BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleIcon,
                                                                                  (int)BaseMgrSingleton<MgrLogin>.Instance.UserInfo.userSex,
                                                                                  (bool isSuccess, KTUser _user,KTError _error) => {

                                                                                      if (isSuccess)
                                                                                      {
                                                                                          Debug.LogError("开始同步游戏账户信息到KTPlay成功！！！");
                                                                                          KTAccountManager.setUserProfileLocks(7);
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          Debug.LogError("同步游戏信息到KTplay失败：" + _error.code + "|||" + _error.description);
                                                                                      }
                                                                                  });
                                               }

                                           });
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
    #region OnRefresh方法

    public void OnRefresh()
    {

    }

    #endregion

    #region OnClick方法
    void OnDiamondClick(GameObject obj)
    {

    }

    void OnGoldClick(GameObject obj)
    {
        
    }

    void OnPlayerClick(GameObject obj)
    {
        BaseWndSingleton<WndIcon, WndIconMono>.Instance.OnOpen();
    }

    /// <summary>
    /// Each red dot's visibility follows its flag.
    /// </summary>
    public void RefreshBtnDot(bool _heroFalg,bool _skillFlag)
    {
        if (_heroFalg) CommonFunction.SetObjActive(mono.heroDotObj, true);
        else CommonFunction.SetObjActive(mono.heroDotObj, false);

        if (_skillFlag) CommonFunction.SetObjActive(mono.skillDotObj, true);
        else CommonFunction.SetObjActive(mono.skillDotObj, false);
    }

    #endregion
}
