/*
 * Drives the lobby's social windows through text commands passed to Game.Do and checks the text
 * dump from Game.Show. In that dump each line pairs an object path with its shown value, and a
 * repeated clone is marked with "#n". Most tests start the game, act only through clicks, types,
 * toggles and waits, then read the dump. The last three call the managers directly and read their
 * lists. The Db accessor lets tests read what the lobby server stored, so a UI action is checked
 * both on screen and in the saved rows.
 */
using System.IO;
using System.Linq;
using ExitGames.Client.Photon;
using IO.Operations;
using UnityEngine;
using Xunit;
using static Lobby.Rows;

// Chat, mail, relations, profiles, ranks, settings and the overlay driven through the start's commands, then the rules they rest on.
public class LobbySocialTests
{
    /// <summary>
    /// Path prefixes of the windows under the main canvas; tests join them with child names to form
    /// the exact paths that commands and the dump use.
    /// </summary>
    const string Ui = "Canvas/Ui_Main/";
    const string Chat = Ui + "wndChatMono/", Mail = Ui + "wndMailMono/", Detail = Ui + "wndMailDetailMono/";
    const string Rel = Ui + "wndRelationMono/", Search = Rel + "Obj_PanelSearch/", Main = Ui + "wndPlayerMono/Obj_Main/";
    const string Info = Ui + "wndInfoMono/", Board = Ui + "wndRankMono/", Set = Ui + "wndSettingMono/";

    /// <summary>
    /// Finds the lobby server registered at the client's debug address and exposes its rows, so
    /// assertions can check stored users, items, mails and reports.
    /// </summary>
    static Lobby.Rows Db => ((Lobby.LobbyServer)LocalServers.Find(McDebugCheat.IpAndPort)).Db;
    /// <summary>
    /// Id of the logged-in account, used to pick this player's rows in the store.
    /// </summary>
    static int Me => BaseMgrSingleton<MgrLogin>.Instance.UserInfo.Id;
    /// <summary>
    /// Expected dump line of the hint window for a language key. It is looked up through the same
    /// language table the game reads, so the expected text follows the table.
    /// </summary>
    static string Hint(string key) => "wndHintMono/Txt_HintContent: " + BaseRefDataSingleton<RefLanguageList>.Instance.GetLanguage(key);

    /// <summary>
    /// Runs the commands in the given order; later commands act on windows that earlier ones
    /// opened.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string c in commands) Game.Do(c);
    }

    [Fact]
    public void WorldChatShowsSentLinesAndRefusesAnEmptyOne()
    {
        // Each test begins with a fresh start that logs in and reaches the main window.
        Game.Start();
        // Sending with the input still empty must be refused with a hint.
        Do("click " + Ui + "wndMainMono/Btn_Chat", "click " + Chat + "Btn_Chat");
        Assert.Contains(Hint("ChatContentCannotNull"), Game.Show());

        Do("type " + Chat + "Input_Chat hello all", "click " + Chat + "Btn_Chat", "type " + Chat + "Input_Chat second line", "click " + Chat + "Btn_Chat");
        string shown = Game.Show();
        Assert.Contains("Obj_RightPrefab(Clone)/Tex_Content: hello all", shown);
        // The second sent line is the second clone of the row, so the dump names it with the "#1"
        // suffix.
        Assert.Contains("Obj_RightPrefab(Clone)#1/Tex_Content: second line", shown);

        Do("click " + Chat + "Btn_Back");
        // Back on the main window, the chat preview shows the last line sent.
        Assert.Contains("wndMainMono/Txt_ChatContent: second line", Game.Show());
        // A plain line's row answers no invite.
        Do("click " + Ui + "wndMainMono/Btn_Chat", "click " + Chat + "Obj_ChatParents/Obj_RightPrefab(Clone)");
        Assert.DoesNotContain(Hint("RoomDissolve"), Game.Show());
    }

    [Fact]
    public void AMailRewardIsTakenThenTheReadMailsDeleted()
    {
        Game.Start();
        // The third mail row, index #2 in the dump, holds the welcome mail, whose reward is not
        // yet taken.
        string welcome = Mail + "Grid_Parent/Obj_MailItem(Clone)#2";
        Do("click " + Ui + "wndMainMono/Btn_Mail", "click " + welcome, "click " + Detail + "Btn_Delete");
        // Deleting a mail whose reward has not been taken is refused.
        Assert.Contains(Hint("MailRewardNotReceived"), Game.Show());

        Do("click " + Detail + "Btn_Read");
        string shown = Game.Show();
        Assert.Contains("wndRewardMono/Grid_Parents/Obj_Item(Clone)/Txt_Count: 500", shown);
        Assert.Contains("wndRewardMono/Grid_Parents/Obj_Item(Clone)#1/Txt_Count: 50", shown);
        Do("click " + Ui + "wndRewardMono/Btn_Close");
        shown = Game.Show();
        // The account starts with 1000 gold and 100 crystal, so a reward of 500 and 50 shows 1500
        // and 150 once the reward window closes.
        Assert.Contains("wndCommonMono/Txt_Gold: 1500", shown);
        Assert.Contains("wndCommonMono/Txt_Crystal: 150", shown);

        // Once its reward is taken, the welcome mail can be deleted.
        Do("click " + welcome, "click " + Detail + "Btn_Delete");
        Assert.DoesNotContain("Txt_Title: Welcome", Game.Show());
        Assert.Contains("Txt_Title: Patch notes", Game.Show());
        // Delete-all removes the read patch notes but leaves the hunter chips mail listed.
        Do("click " + Mail + "Btn_DelectAll");
        Assert.DoesNotContain("Txt_Title: Patch notes", Game.Show());
        Assert.Contains("Txt_Title: Hunter chips", Game.Show());
    }

    [Fact]
    public void RelationTabsSearchAndFollow()
    {
        Game.Start();
        // First row of the relation list; later rows gain "#n".
        string row = Rel + "Obj_PanelScrollview/Grid_Parent/Obj_Item(Clone)";
        Do("click " + Ui + "wndMainMono/Btn_Relation");
        Assert.Contains(row + "/Txt_Name: Aria", Game.Show());
        // The follower red dot is shown when the window opens.
        Assert.Contains(Rel + "Obj_FollowerRedTog", Game.Show());
        Do("toggle " + Rel + "toggleList/Tab_Follower");
        Assert.Contains(row + "/Txt_Name: Borin", Game.Show());
        Do("toggle " + Rel + "toggleList/Tab_Blacklist");
        Assert.Contains(row + "/Txt_Name: Elin", Game.Show());
        // After the follower tab has been viewed, the follower red dot is gone.
        Assert.DoesNotContain(Rel + "Obj_FollowerRedTog", Game.Show());

        // An empty search name is refused, an unknown name gets its own hint, and a found player
        // can be followed from the search window.
        Do("toggle " + Rel + "toggleList/Tab_Search", "click " + Search + "Btn_Search");
        Assert.Contains(Hint("NameCanNotNull"), Game.Show());
        Do("type " + Search + "Ipt_Content Nobody", "click " + Search + "Btn_Search");
        Assert.Contains(Hint("UnknowPlayer"), Game.Show());
        Do("type " + Search + "Ipt_Content Cass", "click " + Search + "Btn_Search", "click " + Ui + "wndSearchMono/accurateMono/Btn_Follow");
        // Cass joins the follow list after Aria, so she is the second row.
        Assert.Contains(row + "#1/Txt_Name: Cass", Game.Show());
    }

    [Fact]
    public void ProfilesCountFollowsAndLikes()
    {
        Game.Start();
        // Liking one's own profile is refused.
        Do("click " + Ui + "wndCommonMono/Btn_Player", "click " + Main + "Btn_LikeBtn");
        Assert.Contains(Hint("CanNotLikeSelf"), Game.Show());
        // The like list of this account shows Cass as its first row.
        Do("click " + Main + "Btn_Like");
        Assert.Contains("Obj_MainList/Grid_Parents/Prefabs(Clone)/Txt_Name: Cass", Game.Show());

        // The first row of the rank board opens Dario's profile.
        Do("click " + Ui + "wndPlayerMono/Btn_Back", "click " + Ui + "wndMainMono/Btn_Rank", "click " + Board + "Grid_Parents/Obj_prefabs(Clone)");
        Assert.Contains(Main + "Txt_Name: Dario", Game.Show());
        Assert.Contains(Main + "Txt_LikeCount: 0", Game.Show());
        // A second like adds nothing, so two clicks raise the count from 0 to 1. Following raises
        // his follower count to 2 and swaps in the cancel-follow button.
        Do("click " + Main + "Btn_LikeBtn", "click " + Main + "Btn_LikeBtn", "click " + Main + "Btn_Follow");
        string shown = Game.Show();
        Assert.Contains(Main + "Txt_LikeCount: 1", shown);
        Assert.Contains(Main + "Txt_FollowerCount: 2", shown);
        Assert.Contains(Main + "Btn_CancelFollow", shown);
        // Blacklisting drops this account's follow, so the follower count falls back to 1.
        Do("click " + Main + "Btn_Black");
        Assert.Contains(Main + "Btn_CancelBlack", Game.Show());
        Assert.Contains(Main + "Txt_FollowerCount: 1", Game.Show());
        // Lifting the blacklist brings back the plain blacklist button.
        Do("click " + Main + "Btn_CancelBlack");
        Assert.Contains(Main + "Btn_Black", Game.Show());
    }

    [Fact]
    public void OwnNameSignatureSexAndAvatarAreEdited()
    {
        Game.Start();
        // A name already held by another player, Borin, is refused on save.
        Do("click " + Ui + "wndCommonMono/Btn_Player", "click " + Main + "Btn_Edit", "type " + Info + "Ipt_Name Borin", "click " + Info + "Btn_Save");
        Assert.Contains(Hint("HadTheSameName"), Game.Show());

        // Name, signature and sex are saved together; then the third icon in the grid,
        // Icon_Head_3, is picked and confirmed.
        Do("click " + Main + "Btn_Edit", "type " + Info + "Ipt_Name Zed", "type " + Info + "Ipt_Sign Hello there", "toggle " + Info + "Tog_Women", "click " + Info + "Btn_Save");
        Do("click " + Main + "icon", "click " + Ui + "wndIconMono/Grid_Parents/Obj_Item(Clone)#2", "click " + Ui + "wndIconMono/Btn_Confirm");
        string shown = Game.Show();
        Assert.Contains("wndCommonMono/Txt_Name: Zed", shown);
        Assert.Contains(Main + "Txt_Signature: Hello there", shown);
        Assert.Contains("wndCommonMono/Img_Icon: <Icon_Head_3>", shown);
        // Sex is read from the login manager's user info and the icon from the stored user row, so
        // both client state and server row must change.
        Assert.Equal(UserSexType.Women, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.userSex);
        Assert.Equal("Icon_Head_3", S(Db.User(Me), "RoleIcon"));
        // An empty name field keeps the name.
        Do("click " + Main + "Btn_Edit", "toggle " + Info + "Tog_Man", "click " + Info + "Btn_Save");
        Assert.Contains("wndCommonMono/Txt_Name: Zed", Game.Show());
        Assert.Equal(UserSexType.Man, BaseMgrSingleton<MgrLogin>.Instance.UserInfo.userSex);
    }

    [Fact]
    public void ProfileTierAndHistoryTabs()
    {
        Game.Start();
        string rank = Ui + "wndPlayerMono/Obj_Rank/", history = Ui + "wndPlayerMono/Obj_History/";
        // The tier tab opens on Bronze, and the right arrow steps to the next tier.
        Do("click " + Ui + "wndCommonMono/Btn_Player", "toggle " + Ui + "wndPlayerMono/Toggle_List/Tab_Rank");
        Assert.Contains(rank + "Txt_Name: Bronze", Game.Show());
        Do("click " + rank + "Btn_Right");
        Assert.Contains(rank + "Txt_Name: Silver", Game.Show());

        // The history tab reflects the stored games: three games, a best score of 530, and the
        // third row's increase field reads 4/2/1.
        Do("toggle " + Ui + "wndPlayerMono/Toggle_List/Tab_History");
        string shown = Game.Show();
        Assert.Contains(history + "historyMono/Txt_AllCount: 3", shown);
        Assert.Contains(history + "historyMono/Txt_HistoryMaxScore: 530", shown);
        Assert.Contains("obj_Prefabs(Clone)#2/Txt_Increase: 4/2/1", shown);
    }

    [Fact]
    public void EachLeaderboardAndPeriodIsShown()
    {
        Game.Start();
        Do("click " + Ui + "wndMainMono/Btn_Rank");
        // Each tuple names a board tab, its period tab and who should head it. The Rank board has
        // no period, so null skips the period toggle.
        foreach ((string board, string period, string first) in new[] { ("Rank", null, "Dario"), ("Point", "Weekly", "Dario"), ("Win", "Weekly", "Dario"), ("Follower", "All", "Aria"), ("Like", "All", "Aria") })
        {
            Do("toggle " + Board + "Tog_RankTypeList/Tab_" + board);
            if (period != null) Do("toggle " + Board + "Tog_RankTimeTypeList/Tab_" + period);
            Assert.Contains(Board + "Grid_Parents/Obj_prefabs(Clone)/Txt_Name: " + first, Game.Show());
        }
    }

    [Fact]
    public void SettingsAreKeptAndAnEmptyReportIsRefused()
    {
        Game.Start();
        // Obj_List0 holds the setting toggles, and Obj_List1 holds the report form reached through
        // the Point tab.
        string list = Set + "Obj_List0/", report = Set + "Obj_List1/";
        // Music and background music go off. Choosing move control also turns fix control off, as
        // checked below.
        Do("click " + Ui + "wndMainMono/Btn_Setting", "toggle " + list + "Tog_Music", "toggle " + list + "Tog_MusicBg", "toggle " + list + "Tog_OperationMove");
        Do("toggle " + Set + "Tog_Tab/Tab_Point", "click " + report + "Btn_Report");
        // A report sent with nothing chosen or typed is refused.
        Assert.Contains(Hint("PleaseWriteYourReports"), Game.Show());
        Do("toggle " + report + "Tog_List2", "type " + report + "Ipt_Other Lag in team games", "click " + report + "Btn_Report");
        // The report row stores the typed text under Suggest together with the sender's id.
        Assert.Contains(Db.Table("Reports"), r => S(r, "Suggest") == "Lag in team games" && I(r, "UserId") == Me);

        // Reopening the settings must show the states chosen before.
        Do("click " + Ui + "wndMainMono/Btn_Setting", "toggle " + Set + "Tog_Tab/Tab_Rank");
        string shown = Game.Show();
        foreach (string off in new[] { "Tog_Music", "Tog_MusicBg", "Tog_OperationFix" }) Assert.Contains(list + off + ": [off]", shown);
        Assert.Contains(list + "Tog_OperationMove: [on]", shown);
        // The background-music choice is written as 0 to the PlayerPrefs file in the persistent
        // data path.
        Assert.Contains("\"IsPlayBGMKey\":0", File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json")));
    }

    [Fact]
    public void TheOverlayFollowsTheFpsAndPingSettings()
    {
        Game.Start();
        string list = Set + "Obj_List0/";
        Game.Do("click " + Ui + "wndMainMono/Btn_Setting");
        // Turning fps and ping off hides both overlay values; turning them on again brings both
        // back.
        Do("toggle " + list + "Tog_Fps", "toggle " + list + "Tog_Ping");
        string shown = Game.Show();
        Assert.Contains(list + "Tog_Fps: [off]", shown);
        Assert.DoesNotContain("wndFpsMono/Txt_FpsValue", shown);
        Assert.DoesNotContain("wndFpsMono/Txt_PingValue", shown);
        Do("toggle " + list + "Tog_Fps", "toggle " + list + "Tog_Ping");
        shown = Game.Show();
        Assert.Contains(list + "Tog_Fps: [on]", shown);
        Assert.Contains("wndFpsMono/Txt_FpsValue", shown);
        Assert.Contains("wndFpsMono/Txt_PingValue", shown);
    }

    // Unread mails come first; the red dot stays while one is unread; reading grants currency and items.
    [Fact]
    public void MailOrderRedDotAndGrantedItems()
    {
        Game.Start();
        // The mail manager holds the loaded mails in display order.
        MgrMail mails = BaseMgrSingleton<MgrMail>.Instance;
        Assert.Equal(new[] { "Skill chips", "Hunter chips", "Welcome", "Patch notes" }, mails.list.Select(m => m.title));
        Assert.Contains("wndMainMono/Obj_RedTogMail", Game.Show());

        // The unread mails are copied first, because replies handled during each wait change
        // hasRead and may change the list being read.
        foreach (MailInfo mail in mails.list.Where(m => !m.hasRead).ToList())
        {
            mails.SendReadMail(mail.id, mail.reward);
            // One tick lets each read's reply arrive before the next read is sent.
            Game.Do("wait 1");
        }
        Assert.Equal(new[] { true, true, true, true }, mails.list.Select(m => m.hasRead));
        Assert.DoesNotContain("wndMainMono/Obj_RedTogMail", Game.Show());
        // Reading grants items as item rows of this account: 10 of item 1005 and 20 of item 30004.
        Assert.Equal(10, I(Db.Of("Items", Me).First(r => I(r, "ItemId") == 1005), "ItemCount"));
        Assert.Equal(20, I(Db.Of("Items", Me).First(r => I(r, "ItemId") == 30004), "ItemCount"));
    }

    // A follow is the follower's own relation and the followed player's other relation; the cached boards stay per board and period.
    [Fact]
    public void RelationsSplitByUserAndBoardsCachedPerPeriod()
    {
        Game.Start();
        MgrMyRelation mine = BaseMgrSingleton<MgrMyRelation>.Instance;
        // Looks up Cass's id by role name in the stored users.
        int cass = I(Db.Table("Users").First(u => S(u, "RoleName") == "Cass"), "Id");
        // Follows Cass; the empty callback leaves the check to the wait that follows.
        mine.SetRelations(cass, RelationType.Follow, () => { });
        Game.Do("wait 1");
        Assert.Contains(mine.myRelationsList, r => r.relationType == RelationType.Follow && r.otherUserId == cass);
        // This account's own follow is not placed in its otherRelationsList.
        Assert.DoesNotContain(mine.otherRelationsList, r => r.UserId == Me);
        MgrRelation theirs = BaseMgrSingleton<MgrRelation>.Instance;
        // Cass's relations, requested from her side, list this account's follow among her other
        // relations.
        theirs.RequestRelations(cass, () => { });
        Game.Do("wait 1");
        Assert.Contains(theirs.otherRelationsList, r => r.UserId == Me);

        Do("click " + Ui + "wndMainMono/Btn_Rank", "toggle " + Board + "Tog_RankTypeList/Tab_Like");
        // Opening the Like board loads its daily list under period key 0.
        var daily = BaseMgrSingleton<MgrRank>.Instance.dicRankList[WndRankType.Like][0];
        Do("toggle " + Board + "Tog_RankTimeTypeList/Tab_All", "toggle " + Board + "Tog_RankTimeTypeList/Tab_Daily");
        var boards = BaseMgrSingleton<MgrRank>.Instance.dicRankList;
        // Returning to the daily tab gives back the same cached object rather than a new one.
        Assert.Same(daily, boards[WndRankType.Like][0]);
        // Only the daily (0) and all-time (2) periods were opened, so only those keys exist. Rank,
        // shown on opening, and Like are the only boards cached.
        Assert.Equal(new[] { 0, 2 }, boards[WndRankType.Like].Keys.OrderBy(k => k));
        Assert.Equal(new[] { WndRankType.Rank, WndRankType.Like }, boards.Keys.OrderBy(k => k));
    }

    // A mail without rewards loads with the others.
    [Fact]
    public void AMailWithoutRewardsIsListed()
    {
        Game.Start();
        // Adds a mail row with an empty reward string and an empty read flag, then Init reloads
        // the mail list from the server.
        Db.Add("Mails", new System.Text.Json.Nodes.JsonObject { ["UserId"] = Me, ["MailTitle"] = "Notice", ["MailRewardString"] = "", ["MailHasRead"] = "" });
        BaseMgrSingleton<MgrMail>.Instance.Init();
        Do("click " + Ui + "wndMainMono/Btn_Mail");
        Assert.Contains("Txt_Title: Notice", Game.Show());
        // The empty reward string gives an empty reward list, and the mail still loads with the
        // others.
        Assert.Empty(BaseMgrSingleton<MgrMail>.Instance.list.First(m => m.title == "Notice").rewardList);
    }
}
