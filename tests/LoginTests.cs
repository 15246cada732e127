/*
 * Checks the start-up path. A new device is registered and shown in the top bar, and a second
 * start with the same data folder returns the same account. A client with an outdated version
 * stops before login. A sent request stays pending until its reply arrives.
 */
using System;
using System.IO;
using IO.Operations;
using Xunit;

public class LoginTests
{
    static MgrLogin Login { get { return BaseMgrSingleton<MgrLogin>.Instance; } }

    [Fact]
    public void NewDeviceRegistersAndTheTopBarShowsTheAccount()
    {
        Game.Start();

        string shown = Game.Show();
        Assert.Contains("wndCommonMono/Txt_Name: " + Login.UserInfo.RoleName, shown);
        // A newly registered account shows 1000 gold and 100 crystal.
        Assert.Contains("wndCommonMono/Txt_Gold: 1000", shown);
        Assert.Contains("wndCommonMono/Txt_Crystal: 100", shown);
        Assert.Contains("wndCommonMono/Txt_Rank: ", shown);
        Assert.DoesNotContain("wndLoadingMono", shown);
        // No request is left waiting once the start has finished.
        Assert.Empty(BaseProtocolRequest.netWattingList);

        Game.Do("click Canvas/Ui_Main/wndMainMono/Btn_Mail");
        Assert.Contains("== Canvas/Ui_Main/wndMailMono", Game.Show());
    }

    [Fact]
    public void ASecondStartWithTheSameDataFolderGetsTheSameAccountBack()
    {
        // Uses a data folder for each test process, so the second start reads what the first one
        // saved.
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Environment.ProcessId + "-again");
        Game.Start("device-again", data: data);
        Game.Do("click Canvas/Ui_Main/wndCommonMono/Btn_Player");
        Game.Do("click Canvas/Ui_Main/wndPlayerMono/Obj_Main/Btn_Edit");
        Game.Do("type Canvas/Ui_Main/wndInfoMono/Ipt_Name Kept");
        Game.Do("click Canvas/Ui_Main/wndInfoMono/Btn_Save");

        // Starting again with the same device and folder must load the renamed account.
        Game.Start("device-again", data: data);
        Assert.Contains("wndCommonMono/Txt_Name: Kept", Game.Show());
    }

    [Fact]
    public void AnOutdatedVersionShowsTheUpdatePanelAndSendsNoLogin()
    {
        // The version is raised before login, so the version check fails and the update panel is
        // shown.
        Game.Start(beforeLogin: () => MgrMain.instance.Version = 2);

        Assert.False(BaseMgrSingleton<MgrFunctionClose>.Instance.IsVersionPass);
        Assert.Contains("Canvas/Obj_UpdateWnd", Game.Show());
        Assert.DoesNotContain("Txt_Name", Game.Show());
        Lobby.Rows db = ((Lobby.LobbyServer)ExitGames.Client.Photon.LocalServers.Find(McDebugCheat.IpAndPort)).Db;
        // No user row exists for this device, so no login reached the server.
        Assert.DoesNotContain(db.Table("Users"), u => Lobby.Rows.S(u, "UserName") == UnityEngine.SystemInfo.deviceUniqueIdentifier);
    }

    [Fact]
    public void APendingPairIsFreedByItsReply()
    {
        Game.Start();
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyCommons, MySubOperationCode.GetServerTime, new JsonValue());
        // The sent pair stays in protocolList until its reply comes back.
        Assert.Contains(BaseProtocolRequest.protocolList, p => p.subOperationCode == MySubOperationCode.GetServerTime);

        // One tick delivers the reply, which removes the pair and sets the server time.
        Game.Do("wait 1");
        Assert.DoesNotContain(BaseProtocolRequest.protocolList, p => p.subOperationCode == MySubOperationCode.GetServerTime);
        Assert.True(Login.serverTime > 0);
    }
}
