/*
 * Plays the matchmaking flows from this client while a second account, driven by a Mate peer on
 * the same lobby server, invites, accepts, readies and chats. This client acts through Game.Do
 * commands and is checked through the Game.Show dump. A Mate sends raw operation pairs and keeps
 * each event it receives, so a test can check both sides. A Mate sees new events only when Got
 * pumps its peer, and this client handles a Mate's messages only after a "wait" command. One test
 * seeds a stored battle before login to reach the reconnect offer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The ranked team, the custom room, the robot match window, invitations and the reconnect offer through the start, with a second player's client beside it, then the rules they rest on.</summary>
public class MatchmakingTests
{
    const string Ui = "Canvas/Ui_Main/", Main = Ui + "wndMainMono/", Team = Ui + "wndTeamMono/", Room = Ui + "wndRoomMono/";
    /// <summary>
    /// Friend is the path of the first friend row; tests append child names to it.
    /// </summary>
    const string Robot = Ui + "wndRobotMatchMono/", Invite = Ui + "wndInviteMono/", Friend = "friendGrid/friendPrefab(Clone)/";

    static Lobby.Rows Db => ((Lobby.LobbyServer)LocalServers.Find(McDebugCheat.IpAndPort)).Db;
    static int Me => BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id;
    static string Hint(string key) => "wndHintMono/Txt_HintContent: " + BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage(key);

    static void Do(params string[] commands)
    {
        foreach (string c in commands) Game.Do(c);
    }

    /// <summary>A second player's client: a plain peer on the same lobby server, logged in with a seeded account's device,
    /// sending what that player's client would send and keeping the events it gets.</summary>
    class Mate : IPhotonPeerListener
    {
        readonly PhotonPeer peer;
        /// <summary>
        /// Every event received, one entry per parameter, in arrival order; Got reads the newest
        /// match.
        /// </summary>
        readonly List<(byte op, byte sub, JsonNode body)> events = new List<(byte, byte, JsonNode)>();
        /// <summary>
        /// Counter sent with each operation under key 255, raised by one on each send.
        /// </summary>
        int sequence;

        public Mate(string device)
        {
            // UDP peer whose callbacks come back to this object.
            peer = new PhotonPeer(this, ConnectionProtocol.Udp);
            peer.Connect(McDebugCheat.IpAndPort, "Lobby");
            // Service pumps the peer so the connect goes out before the login is sent.
            peer.Service();
            // Logs in with the device string as both user name and password.
            Send(MyOperationCode.MyUsers, MySubOperationCode.GetList, new JsonObject { ["UserName"] = device, ["PassWord"] = device });
        }

        public void Send(MyOperationCode op, MySubOperationCode sub, JsonObject body)
        {
            // The body travels as a JSON string keyed by the sub code, and key 255 carries the
            // sequence number. The operation is sent reliably, and Service pushes it out at once.
            peer.OpCustom((byte)op, new Dictionary<byte, object> { [(byte)sub] = body.ToJsonString(), [255] = ++sequence }, true);
            peer.Service();
        }

        /// <summary>The last event of that pair received so far; null when none.</summary>
        public JsonNode Got(MyOperationCode op, MySubOperationCode sub)
        {
            // Pumps first so that events the server has already sent are stored before the search.
            peer.Service();
            // With no match, LastOrDefault returns the default tuple, whose body is null.
            return events.LastOrDefault(e => e.op == (byte)op && e.sub == (byte)sub).body;
        }

        public void OnEvent(EventData e)
        {
            // Each parameter key is a sub code and each value a JSON string; each pair is stored
            // as its own event under the event code.
            foreach (KeyValuePair<byte, object> p in e.Parameters) events.Add((e.Code, p.Key, JsonNode.Parse((string)p.Value)));
        }

        /// <summary>
        /// The tests need neither responses nor status changes.
        /// </summary>
        public void OnOperationResponse(OperationResponse r) { }
        public void OnStatusChanged(StatusCode s) { }
        public void DebugReturn(DebugLevel l, string m) { }
    }

    [Fact]
    public void RankedTeamInvitesAFriendWhoJoinsReadiesAndChats()
    {
        Game.Start();
        Mate aria = new Mate("device-1");
        // Opening the ranked team lists friends and seats this player as room master in seat 0.
        Do("click " + Main + "Btn_BattleSignle");
        string shown = Game.Show();
        Assert.Contains(Team + Friend + "friendName: Aria", shown);
        Assert.Contains(Team + Friend + "friendStatus: 在线", shown);
        Assert.Contains(Team + "teamList0/Obj_RoomMaster", shown);
        // The recent tab lists Borin as the second row.
        Do("click " + Team + "Tab_LATELY");
        Assert.Contains(Team + "friendGrid/friendPrefab(Clone)#1/friendName: Borin", Game.Show());
        Do("click " + Team + "Tab_FRIEND", "click " + Team + Friend + "inviteBtn");
        Assert.Contains(Hint("HadInvite"), Game.Show());
        // The friend invite reaches Aria with this player's id and InviteType 1.
        JsonNode invite = aria.Got(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem);
        Assert.Equal(Me, (int)invite["Id"]);
        Assert.Equal(1, (int)invite["InviteType"]);
        // The world invite reaches her with InviteType 2, and the button is disabled behind a
        // countdown that reads 9 here.
        Do("click " + Team + "Btn_Invite");
        Assert.Contains(Team + "Btn_InviteDisable/Txt_Invite: 9", Game.Show());
        Assert.Equal(2, (int)aria.Got(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem)["InviteType"]);

        // Aria accepts with Result 1, the inviter's id, the room id from the invite and RoomType
        // 1.
        aria.Send(MyOperationCode.MyTeamInvite, MySubOperationCode.UpdateItem, new JsonObject { ["Result"] = 1, ["InviteUserId"] = Me, ["RoomId"] = (int)invite["RoomId"], ["RoomType"] = 1 });
        // "wait 0" lets this client handle her join before the fight button is pressed. Since she
        // is not ready, the start is refused.
        Do("wait 0", "click " + Team + "fightBtn");
        shown = Game.Show();
        Assert.Contains(Team + "teamList1/friendName: Aria", shown);
        Assert.DoesNotContain(Team + "teamList1/Obj_Ready", shown);
        Assert.Contains(Hint("CanNotAllReady"), shown);

        // Her ready flag and her room chat line both reach this client.
        aria.Send(MyOperationCode.MyTeamExtend, MySubOperationCode.UpdateItem, new JsonObject { ["IsReady"] = true });
        aria.Send(MyOperationCode.MyChats, MySubOperationCode.AddItem, new JsonObject { ["sendType"] = (int)SendType.Room, ["sendMsg"] = "ready", ["toName"] = "" });
        Do("type " + Team + "chatInput go", "click " + Team + "sendBtn");
        shown = Game.Show();
        Assert.Contains(Team + "teamList1/Obj_Ready", shown);
        Assert.Contains(Team + "chatGrid/chatPrefab(Clone)/Tex_Content: ready", shown);
        // Her line arrived first, so this player's "go" is the second row, and she receives it
        // under SendMsg.
        Assert.Contains(Team + "chatGrid/chatPrefab(Clone)#1/Tex_Content: go", shown);
        Assert.Equal("go", (string)aria.Got(MyOperationCode.MyChats, MySubOperationCode.AddItem)["SendMsg"]);

        // Leaving closes the team window and sends her a team DeleteItem event.
        Do("click " + Team + "backBtn");
        Assert.DoesNotContain("wndTeamMono", Game.Show());
        Assert.NotNull(aria.Got(MyOperationCode.MyTeam, MySubOperationCode.DeleteItem));
        // Her invite countdown ended when she joined, so back online she can be invited again.
        Do("click " + Main + "Btn_BattleSignle");
        Assert.Contains(Team + Friend + "inviteBtn", Game.Show());
    }

    [Fact]
    public void CustomRoomSeatsRobotsMovesThePlayerAndChats()
    {
        Game.Start();
        // Robots are shown under the name held by the robotName language key.
        string me = BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName, robot = BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("robotName");
        Do("click " + Main + "Btn_BattleTeam");
        Assert.Contains(Room + "itemList0/playerItem/playerName: " + me, Game.Show());

        // Two clicks on the second add button seat robots in seats 3 and 4. Clicking the empty
        // seat 8 then moves this player there and frees seat 0.
        Do("click " + Room + "btnAddRobot_2", "click " + Room + "btnAddRobot_2", "click " + Room + "itemList8");
        string shown = Game.Show();
        Assert.Contains(Room + "itemList3/playerItem/playerName: " + robot, shown);
        Assert.Contains(Room + "itemList4/playerItem/playerName: " + robot, shown);
        Assert.Contains(Room + "itemList8/playerItem/playerName: " + me, shown);
        Assert.DoesNotContain(Room + "itemList0/playerItem", shown);

        // Clicking a robot's seat removes that robot only.
        Do("click " + Room + "itemList3/playerItem", "type " + Room + "chatInput hi", "click " + Room + "sendBtn");
        shown = Game.Show();
        Assert.DoesNotContain(Room + "itemList3/playerItem", shown);
        Assert.Contains(Room + "itemList4/playerItem/playerName: " + robot, shown);
        Assert.Contains(Room + "chatGrid/chatPrefab(Clone)/Tex_Content: hi", shown);

        // Leaving the room returns to the main window.
        Do("click " + Room + "backBtn");
        shown = Game.Show();
        Assert.DoesNotContain("wndRoomMono", shown);
        Assert.Contains(Main + "Btn_BattleTeam", shown);
    }

    [Fact]
    public void AnInvitedPlayerSitsReadyInTheCustomRoomAndTheMatchStarts()
    {
        Game.Start();
        Mate aria = new Mate("device-1");
        // The custom room invites Aria from its own friend list, and she accepts with RoomType 2.
        Do("click " + Main + "Btn_BattleTeam", "click " + Room + Friend + "inviteBtn");
        JsonNode invite = aria.Got(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem);
        aria.Send(MyOperationCode.MyTeamInvite, MySubOperationCode.UpdateItem, new JsonObject { ["Result"] = 1, ["InviteUserId"] = Me, ["RoomId"] = (int)invite["RoomId"], ["RoomType"] = 2 });
        // She sits in seat 1 and the start is not refused. She then receives the name of this
        // client's Photon room as the battle room.
        Do("wait 0", "click " + Room + "fightBtn");
        string shown = Game.Show();
        Assert.Contains(Room + "itemList1/playerItem/playerName: Aria", shown);
        Assert.DoesNotContain(Hint("CanNotAllReady"), shown);
        Assert.Equal(PhotonNetwork.room.Name, (string)aria.Got(MyOperationCode.MyBattleRoom, MySubOperationCode.AddItem)["RoomName"]);
    }

    [Fact]
    public void RobotMatchTakesTheChosenHeroAndSkillsIntoTheMap()
    {
        Game.Start();
        Do("click " + Main + "Btn_battleRobot");
        // The robot window opens with Mage chosen.
        Assert.Contains(Robot + "Txt_Name: Mage", Game.Show());
        // Picks the second hero, puts the fourth skill of the list into slot 1 and saves.
        Do("click " + Robot + "Grid_HeroList/Obj_HeroPrefabs(Clone)#1", "click " + Robot + "Btn_Skill1",
            "click " + Ui + "wndSkillListMono/Grid_Parents/Item_Prefabs(Clone)#3", "click " + Ui + "wndSkillListMono/Btn_Save");
        string shown = Game.Show();
        Assert.Contains(Robot + "Txt_Name: Ranger", shown);
        Assert.Contains(Robot + "Grid_HeroList/Obj_HeroPrefabs(Clone)#1/Tog_Select", shown);
        Assert.Contains(Robot + "Img_SkillIcon1: <Icon_Skill_4003>", shown);

        // Fighting shows a wait window with one of the robot tips from the tips table.
        Do("click " + Robot + "btnFight");
        shown = Game.Show();
        Assert.Contains(BaseRefDataSingleton<RefRandomTipsList>.Instance.refRobotList, t => shown.Contains("wndWaitMono/Txt_Value: " + t.Tips));
        // Five ticks bring in the map scene.
        Game.Do("wait 5");
        Assert.Equal("Map_5", SceneManager.GetActiveScene().name);
        // The chosen hero id is followed by the skill list, whose first slot holds the picked
        // skill 4003.
        Assert.Equal(new[] { 30001, 4003, 2001, 3001, 6001 }, new[] { LaunchManager.instance.GetChosenHeroID() }.Concat(LaunchManager.instance.ChosenSkillTypeList));
        // The server stores the Photon room name as this user's last battle room.
        Assert.Equal(PhotonNetwork.room.Name, Lobby.Rows.S(Db.User(Me), "LastBattleRoomName"));
    }

    [Fact]
    public void AFriendsInviteIsAcceptedThenReadiedAndLeft()
    {
        Game.Start();
        Mate aria = new Mate("device-1");
        // Aria opens her own ranked team (RoomType 1) and invites this player by id, sent as a
        // string.
        aria.Send(MyOperationCode.MyTeam, MySubOperationCode.AddItem, new JsonObject { ["RoomType"] = 1 });
        aria.Send(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem, new JsonObject { ["InviteUserId"] = Me.ToString(), ["InviteType"] = 1, ["RoomType"] = 1 });
        Do("wait 0");
        string shown = Game.Show();
        // The invite window names the sender, the room type and the relation.
        Assert.Contains(Invite + "reqUserName: Aria", shown);
        Assert.Contains(Invite + "reqRoomType: 打排位", shown);
        Assert.Contains(Invite + "reqReloation: 来自好友", shown);

        // Accepting joins her team, where she is master in seat 0, and this player gets no fight
        // button.
        Do("click " + Invite + "acceptBtn");
        shown = Game.Show();
        Assert.DoesNotContain("wndInviteMono", shown);
        Assert.DoesNotContain("wndHintMono", shown);
        Assert.Contains(Team + "teamList0/friendName: Aria", shown);
        Assert.Contains(Team + "teamList0/Obj_RoomMaster", shown);
        Assert.DoesNotContain(Team + "fightBtn", shown);
        // Ready and cancel are both passed to her through the IsReady flag of seat 1 in the team
        // list.
        Do("click " + Team + "teamList1/Button_ready");
        Assert.True((bool)aria.Got(MyOperationCode.MyTeam, MySubOperationCode.UpdateItem)["TeamList"][1]["IsReady"]);
        Do("click " + Team + "teamList1/Button_ready_cancel");
        Assert.False((bool)aria.Got(MyOperationCode.MyTeam, MySubOperationCode.UpdateItem)["TeamList"][1]["IsReady"]);
        Assert.Contains(Team + "teamList1/Button_ready", Game.Show());

        // After this player leaves, her team list holds her alone.
        Do("click " + Team + "backBtn");
        Assert.Single(aria.Got(MyOperationCode.MyTeam, MySubOperationCode.UpdateItem)["TeamList"].AsArray());
    }

    [Fact]
    public void AWorldInviteIsTakenFromTheChat()
    {
        Game.Start();
        Mate aria = new Mate("device-1");
        // A world invite (InviteType 2) names no one and appears as a chat line with the
        // BattleInvite text.
        aria.Send(MyOperationCode.MyTeam, MySubOperationCode.AddItem, new JsonObject { ["RoomType"] = 2 });
        aria.Send(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem, new JsonObject { ["InviteType"] = 2, ["RoomType"] = 2 });
        string invite = BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage("BattleInvite");
        Do("wait 0");
        Assert.Contains(Main + "Txt_ChatContent: " + invite, Game.Show());
        Do("click " + Main + "Btn_Chat", "toggle " + Ui + "wndChatMono/Tog_List/Tab_Team");
        // Finds the dump line of that chat row and cuts it at "/Tex_Content" to click the row
        // itself, since its clone index is not fixed.
        string row = Game.Show().Split('\n').First(l => l.EndsWith("Tex_Content: " + invite));
        Do("click " + row.Substring(0, row.IndexOf("/Tex_Content")));
        // Joining her custom room seats this player in seat 1, and her team list grows to two.
        Assert.Contains(Room + "itemList1/playerItem/playerName: " + BaseMgrSingleton<MgrLogin>.Instance.UserInfo.RoleName, Game.Show());
        Assert.Equal(2, aria.Got(MyOperationCode.MyTeam, MySubOperationCode.UpdateItem)["TeamList"].AsArray().Count);
    }

    [Fact]
    public void RefusedAndDissolvedInvitesShowTheirHints()
    {
        Game.Start();
        Mate aria = new Mate("device-1");
        // The same invite body is sent twice: once to be rejected, and once to be accepted after
        // her team is gone.
        JsonObject invite = new JsonObject { ["InviteUserId"] = Me.ToString(), ["InviteType"] = 1, ["RoomType"] = 2 };
        aria.Send(MyOperationCode.MyTeam, MySubOperationCode.AddItem, new JsonObject { ["RoomType"] = 2 });
        aria.Send(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem, invite);
        Do("wait 0", "click " + Invite + "rejectBtn");
        // Rejecting answers her with Result 0.
        Assert.Equal(0, (int)aria.Got(MyOperationCode.MyTeamInvite, MySubOperationCode.UpdateItem)["Result"]);

        aria.Send(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem, invite);
        // She dissolves her team before this player accepts, so accepting shows the dissolve hint.
        aria.Send(MyOperationCode.MyTeam, MySubOperationCode.DeleteItem, new JsonObject());
        Do("wait 0", "click " + Invite + "acceptBtn");
        Assert.Contains(Hint("RoomDissolve"), Game.Show());

        // The "invite sent" hint's timer would close the next hint early: it goes first.
        Do("click " + Main + "Btn_BattleSignle", "click " + Team + Friend + "inviteBtn", "wait 1");
        JsonNode mine = aria.Got(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem);
        // Aria refuses this player's invite with Result 0, which shows the refusal hint.
        aria.Send(MyOperationCode.MyTeamInvite, MySubOperationCode.UpdateItem, new JsonObject { ["Result"] = 0, ["InviteUserId"] = Me, ["RoomId"] = (int)mine["RoomId"], ["RoomType"] = 1 });
        Do("wait 0");
        Assert.Contains(Hint("RefuseInvite"), Game.Show());
    }

    [Fact]
    public void AnUnfinishedMatchWithOthersIsOfferedAgainAndFallsBackToANewTeamOnceGone()
    {
        // Logs in as Aria, user 1. Before login, her row is given a last battle made five seconds
        // ago with three players.
        Game.Start("device-1", () =>
        {
            JsonObject u = Db.User(1);
            u["LastBattleRoomName"] = "room_1_0";
            u["LastBattleCreatedDate"] = Lobby.Rows.Now - 5;
            u["LastBattleRoomPlayerNum"] = 3;
        });
        // The battle button shows the reconnect offer instead of the team window.
        Do("click " + Main + "Btn_BattleSignle");
        string shown = Game.Show();
        Assert.Contains(Ui + "wndReConnectMono/btnReconnect", shown);
        Assert.DoesNotContain("wndTeamMono", shown);

        // Reconnecting finds no such room, so a new team opens with Aria in seat 0 and no Photon
        // room joined.
        Do("click " + Ui + "wndReConnectMono/btnReconnect");
        shown = Game.Show();
        Assert.DoesNotContain("wndReConnectMono", shown);
        Assert.Contains(Team + "teamList0/friendName: Aria", shown);
        Assert.Null(PhotonNetwork.room);
    }

    // Past ten lines the oldest row takes the newest line and moves last; no more rows are made.
    [Theory]
    [InlineData("Btn_BattleSignle", Team)]
    [InlineData("Btn_BattleTeam", Room)]
    public void TeamChatKeepsTenRows(string button, string window)
    {
        Game.Start();
        Do("click " + Main + button);
        for (int i = 1; i <= 12; i++) Do("type " + window + "chatInput line " + i, "click " + window + "sendBtn");
        string shown = Game.Show();
        Assert.Contains(window + "chatGrid/chatPrefab(Clone)/Tex_Content: line 3", shown);
        Assert.Contains(window + "chatGrid/chatPrefab(Clone)#9/Tex_Content: line 12", shown);
        Assert.Equal(10, GameObject.Find(window + "chatGrid").transform.childCount);
    }

    [Fact]
    public void AnInviteOpensTheInviteWindowUnlessItsSenderIsBlacklisted()
    {
        Game.Start();
        // device-5's invite comes first and must not open the window, as the check at the top of
        // the next pass shows. The invite from device-1, Aria, then does open it.
        foreach (string device in new[] { "device-5", "device-1" })
        {
            Assert.DoesNotContain("wndInviteMono", Game.Show());
            Mate mate = new Mate(device);
            mate.Send(MyOperationCode.MyTeam, MySubOperationCode.AddItem, new JsonObject { ["RoomType"] = 1 });
            mate.Send(MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem, new JsonObject { ["InviteUserId"] = Me.ToString(), ["InviteType"] = 1, ["RoomType"] = 1 });
            Do("wait 0");
        }
        Assert.Contains(Invite + "reqUserName: Aria", Game.Show());
    }
}
