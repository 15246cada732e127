/*
 * Logs in with the device identifier and owns the UserInfo that other managers read. Init sends an
 * auto-registering login request. LoginSuccess builds UserInfo, reports to ReYunGame, requests
 * server time, initializes the game managers in a fixed order and connects LaunchManager. The
 * remaining handlers update currency, ranking, icon and name fields on that same UserInfo and
 * broadcast UI refresh events. serverTime is advanced once a second by MgrMain's timer.
 */
using System;
using UnityEngine;
using IO.Operations;

/// <summary>
/// 登录管理器
/// </summary>
public class MgrLogin : BaseMgrSingleton<MgrLogin>
{
    /// <summary>
    /// Null until RegistSuccess or LoginSuccess runs, and handlers such as RefreshCurrency
    /// dereference it without checking.
    /// </summary>
    private UserInfo userInfo;

    private bool _m_isLoggedIn;
    /// <summary>
    /// 服务器时间
    /// </summary>
    public int serverTime = 0;

    public string DeviceUniqueId
    {
        get
        {
            // Unity's per-device identifier, used as both user name and password at login.
            return UnityEngine.SystemInfo.deviceUniqueIdentifier;
        }
    }

    public bool getMIsLoggedIn()
    {
        return _m_isLoggedIn;
    }
    public void setMIsLoggedIn(bool _flag)
    {
        _m_isLoggedIn = _flag;
    }

    public UserInfo UserInfo
    {
        get { return userInfo; } 
    }

    public void Init()
    {
        JsonValue _value = new JsonValue();
        _value.Add("UserName", DeviceUniqueId);
        _value.Add("PassWord", DeviceUniqueId);
        _value.Add("UserToken","");
        // Logs in by device id with AutoReg set to 1 and an empty token.
        _value.Add("OperType", (int)SmartUserOperTypes.UDID);
        _value.Add("AutoReg", 1);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyUsers, MySubOperationCode.AddItem, _value);
    }

    /// <summary>
    /// 更新玩家信息
    /// </summary>
    /// <param name="_value"></param>
    public void UpdateUserInfo(JsonValue _value)
    {
        // Forwards the caller's JSON unchanged as a role-name update.
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyUsers, MySubOperationCode.UpdateRoleNameInfo, _value);
    }

    /// <summary>
    /// 玩家信息注册成功
    /// </summary>
    /// <param name="_value"></param>
    public void RegistSuccess(JsonValue _value)
    {
        userInfo = new UserInfo(_value);
        // Records the registration with ReYunGame under the new user name.
        ReYunGame.Instance.Game_Register(userInfo.UserName, ReYunGame.Gender.reyun_o, "12", "yourserverId", "youraccounttype", "unknow");
    }

    /// <summary>
    /// 玩家信息登录成功
    /// </summary>
    /// <param name="_value"></param>
    public void LoginSuccess(JsonValue _value)
    {
        // When the same user name logs in again, the method returns before any manager Init, so
        // their lists are kept and no list requests are sent again.
        if (userInfo != null)
        {
            //说明之前就已经登录成功过了，只不过是更换了场景
            if (userInfo.UserName.Equals(_value.Get(0).Get("UserName").GetString()))
            {
                LaunchManager.instance.Connect();
                return;
            }
        }
        // A new or different user replaces userInfo and goes through the full start-up below.
        userInfo = new UserInfo(_value);
        ReYunGame.Instance.Game_Login(userInfo.UserName, ReYunGame.Gender.reyun_o, "12", "yourserverid", 12, "unknow");
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyCommons, MySubOperationCode.GetServerTime, new JsonValue());
        // Several of these Init calls (MgrItem, MgrHero and MgrMail among them) send list
        // requests, so their data arrives after this method returns.
        BaseMgrSingleton<MgrCommonValue>.Instance.Init();
        BaseMgrSingleton<MgrChat>.Instance.Init();
        BaseMgrSingleton<MgrMail>.Instance.Init();
        BaseMgrSingleton<MgrItem>.Instance.Init();
        BaseMgrSingleton<MgrRelation>.Instance.Init();
        BaseMgrSingleton<MgrHero>.Instance.Init();
        BaseMgrSingleton<MgrTeam>.Instance.Init();
        BaseMgrSingleton<MgrFightRecord>.Instance.Init();
        BaseMgrSingleton<MgrSkill>.Instance.Init();
        BaseMgrSingleton<MgrLike>.Instance.Init();
        BaseMgrSingleton<MgrUser>.Instance.Init();
        BaseMgrSingleton<MgrRank>.Instance.Init();
        BaseMgrSingleton<MgrMyRelation>.Instance.Init();
        BaseMgrSingleton<MgrGuid>.Instance.Init();
        BaseMgrSingleton<MgrBattleTeam>.Instance.Init();
        BaseMgrSingleton<MgrRobot>.Instance.Init();
        BaseMgrSingleton<MgrTasks>.Instance.Init();
        BaseMgrSingleton<MgrCurrency>.Instance.Init();
        LaunchManager.instance.Connect();
        // While the guide is active, the wait window is shown and the main and common windows are
        // made transparent with CanvasGroup alpha 0. Otherwise the wait window is closed and both
        // windows are set to alpha 1.
        if (MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1)
        {
            BaseWndSingleton<WndWait, WndWaitMono>.Instance.OnOpen();
            BaseWndSingleton<WndMain, WndMainMono>.Instance.mono.GetComponent<CanvasGroup>().alpha = 0;
            BaseWndSingleton<WndCommon, WndCommonMono>.Instance.mono.GetComponent<CanvasGroup>().alpha = 0;
        }
        else
        {
            BaseWndSingleton<WndWait, WndWaitMono>.Instance.OnClose();
            BaseWndSingleton<WndMain, WndMainMono>.Instance.mono.GetComponent<CanvasGroup>().alpha = 1;
            BaseWndSingleton<WndCommon, WndCommonMono>.Instance.mono.GetComponent<CanvasGroup>().alpha = 1;
        }

        // The combat config is requested with an empty callback; this method does not wait for it.
        BaseMgrSingleton<MgrHeroCombatConfig>.Instance.GetCombatComfig(() => { });
        

        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerInfo, null);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshTransMaskAlpha, null);
    }

    public void UpdateSuccess(JsonValue _value)
    {
        UnityEngine.Debug.Log("Registration succeeded.");
    }

    /// <summary>
    /// 请求刷新货币
    /// </summary>
    public void RequestFreshCurrency()
    {
        JsonValue _value = new JsonValue();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyUsers, MySubOperationCode.GetCurUserCurrency, _value);
    }

    /// <summary>
    /// 刷新货币
    /// </summary>
    /// <param name="_value"></param>
    public void RefreshCurrency(JsonValue _value)
    {
        JsonValue value = _value.Get(0);
        // Only Crystals and GoldCoin are read from the first reply element.
        userInfo.Crystals = value.Get("Crystals").GetInt();
        userInfo.GoldCoin = value.Get("GoldCoin").GetInt();

        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerInfo, null);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshSummomCurrency, null);
    }

    /// <summary>
    /// 刷新排位分
    /// </summary>
    /// <param name="_value"></param>
    public void RefreshRankingInfo(JsonValue _value)
    {
        JsonValue value = _value.Get(0);
        userInfo.PlayerRanking = value.Get("PlayerRanking").GetInt();
        userInfo.ProtectScore = value.Get("ProtectScore").GetInt();

        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerInfo, null);
        // The battle-end window gets the new ranking, with false as its second argument.
        BaseWndSingleton<WndBattleEnd, WndBattleEndMono>.Instance.RefreshCurRankInfo(userInfo.PlayerRanking, false);
    }

    /// <summary>
    /// 请求修改头像
    /// </summary>
    public void UpdateHeadIcon(string _iconName)
    {
        // No request is sent when the icon is unchanged. _iconName must not be null, since Equals
        // is called on it.
        if (_iconName.Equals(userInfo.RoleIcon))
            return;
        JsonValue _value = new JsonValue();
        _value.Add("RoleIcon", _iconName);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyUsers, MySubOperationCode.UpdateRoleIcon, _value);
    }

    /// <summary>
    /// 修改头像返回
    /// </summary>
    /// <param name="_value"></param>
    public void RefreshRoleIcon(JsonValue _value)
    {
        JsonValue value = _value.Get(0);
        userInfo.RoleIcon = value.Get("RoleIcon").GetString();
        //刷新playerInfo上的头像信息
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerInfo, null);
        BaseWndSingleton<WndPlayer, WndPlayerMono>.Instance.wndMain.IconRefresh();
    }

    /// <summary>
    /// 修改名称简介性别返回
    /// </summary>
    /// <param name="_value"></param>
    public void UpdateRoleNameInfo(JsonValue _value)
    {
        JsonValue value = _value.Get(0);


        // In this reply ErrorCode 0 means the name is taken, and nothing changes. Any other value
        // applies the name, sign and sex.
        if (value.Get("ErrorCode").GetInt() == 0)
        {
            CommonFunction.ShowHit("HadTheSameName");
        }
        else
        {
            
            userInfo.RoleName = value.Get("RoleName").GetString();
            userInfo.RoleSign = value.Get("RoleSign").GetString();
            userInfo.userSex = (UserSexType)value.Get("UserSex").GetInt();
            //刷新playerInfo上的信息
            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerNameInfo, userInfo.RoleName, userInfo.RoleSign, userInfo.userSex);
            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerInfo);
        }
        
    }
}
