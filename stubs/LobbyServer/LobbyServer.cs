// Lobby server stand-in: answers the game client's operations (shared/PROTOCOL.md) from the rows in Rows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using ExitGames.Client.Photon;
using IO.Operations;
using static Lobby.Rows;

namespace Lobby
{
    public partial class LobbyServer : ILocalServer
    {
        public readonly Rows Db;
        private readonly Dictionary<int, LocalConnection> online = new Dictionary<int, LocalConnection>();
        private readonly List<(LocalConnection, EventData)> outbox = new List<(LocalConnection, EventData)>();
        private static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        // Currency type (= reward item id) to the account column holding it.
        private static readonly string[] Currency = { null, "Crystals", "GoldCoin", "ActivityScore" };
        private static readonly string[] UserKeys = { "Id", "UserName", "RoleName", "RoleIcon", "RoleSign", "Crystals", "GoldCoin", "PlayerRanking", "ProtectScore", "UserSex", "EventEightDaySign", "LastEightDaySignTime", "LastBattleRoomName", "LastBattleCreatedDate", "LastBattleRoomPlayerNum", "IsOpenGuid", "InGuidLargeLevel", "InGuidSmallLevel", "GuidHeroId", "GuidSkillId1", "GuidSkillId2", "GuidSkillId3" };

        private class Session { public JsonObject User; public int Me => I(User, "Id"); }

        public LobbyServer(string seedPath, string refDataDir, string savePath) { Db = new Rows(seedPath, refDataDir, savePath); }

        /// <summary>Loads the seed (default: seed.json next to this assembly), the rows an earlier start saved in savePath and the
        /// data tables (default: Resources/RefData next to the program) and registers the server at the address PhotonPeer connects to.</summary>
        public static LobbyServer Start(string address, string savePath, string seedPath = null, string refDataDir = null)
        {
            string here = Path.GetDirectoryName(typeof(LobbyServer).Assembly.Location);
            LobbyServer server = new LobbyServer(seedPath ?? Path.Combine(here, "seed.json"), refDataDir ?? Path.Combine(AppContext.BaseDirectory, "Resources", "RefData"), savePath);
            LocalServers.Register(address, server);
            return server;
        }

        public void OnConnect(LocalConnection connection) { connection.State = new Session(); }

        public void OnDisconnect(LocalConnection connection)
        {
            Session s = (Session)connection.State;
            if (s.User == null || online.GetValueOrDefault(s.Me) != connection) return;
            LeaveTeam(s.Me);
            online.Remove(s.Me);
            Status(s.Me);
            Flush();
        }

        public void OnOperation(LocalConnection connection, byte operationCode, Dictionary<byte, object> parameters)
        {
            byte sub = parameters.Keys.FirstOrDefault(k => k != 255);
            JsonObject q = null;
            try { q = JsonNode.Parse(parameters.GetValueOrDefault(sub) as string ?? "") as JsonObject; } catch (JsonException) { }
            returnCode = 0;
            JsonNode reply = Handle(connection, (Session)connection.State, (MyOperationCode)operationCode, (MySubOperationCode)sub, q ?? new JsonObject());
            OperationResponse response = new OperationResponse { OperationCode = operationCode, ReturnCode = (short)returnCode };
            response.Parameters[sub] = reply.ToJsonString(Plain);
            response.Parameters[255] = parameters.GetValueOrDefault((byte)255);
            connection.SendResponse(response);
            Flush();
            Db.Save();
        }

        private JsonNode Handle(LocalConnection c, Session s, MyOperationCode op, MySubOperationCode sub, JsonObject q)
        {
            if (op == MyOperationCode.MyFunctionClose) return Arr(Db.Table("FunctionClose"));
            if (op == MyOperationCode.MyUsers && (sub == MySubOperationCode.GetList || sub == MySubOperationCode.AddItem)) return Login(c, s, q);
            if (s.User == null) return new JsonObject { ["LoginStatus"] = 0 }; // the client logs in again
            JsonObject u = s.User;
            int me = s.Me;
            switch (op, sub)
            {
                case (MyOperationCode.MyUsers, MySubOperationCode.GetMyUsersItemInfo):
                    string name = S(q, "RoleName").Trim().ToLowerInvariant();
                    return Arr(name == "" ? new JsonObject[0] : Players().Where(r => S(r, "RoleName").ToLowerInvariant().Contains(name))
                        .OrderBy(r => S(r, "RoleName").ToLowerInvariant() != name).Select(r => Pick(r, UserKeys)));
                case (MyOperationCode.MyUsers, MySubOperationCode.UpdateRoleNameInfo):
                    string roleName = S(q, "RoleName").Trim();
                    if (roleName == "" || Players().Any(r => r != u && S(r, "RoleName") == roleName)) return One(new JsonObject { ["ErrorCode"] = 0 });
                    u["RoleName"] = roleName;
                    u["RoleSign"] = S(q, "RoleSign");
                    u["UserSex"] = I(q, "UserSex");
                    JsonObject named = Pick(u, "RoleName", "RoleSign", "UserSex");
                    named["ErrorCode"] = 1;
                    return One(named);
                case (MyOperationCode.MyUsers, MySubOperationCode.UpdateRoleIcon):
                    u["RoleIcon"] = S(q, "RoleIcon");
                    return One(Pick(u, "RoleIcon"));
                case (MyOperationCode.MyUsers, MySubOperationCode.GetCurUserCurrency):
                    return One(Pick(u, "Crystals", "GoldCoin"));
                case (MyOperationCode.MyUsers, MySubOperationCode.UpdateEightDaySign):
                    JsonObject day = Db.RefRow("refEventEightDayList", "Id", I(u, "EventEightDaySign"));
                    if (day != null && Day(Now) > Day(I(u, "LastEightDaySignTime")))
                    {
                        Reward(me, Grant(u, S(day, "RewardList")));
                        if (q.ContainsKey("EventEightDaySign")) u["EventEightDaySign"] = I(q, "EventEightDaySign");
                        u["LastEightDaySignTime"] = Now;
                    }
                    return One(Pick(u, "EventEightDaySign", "LastEightDaySignTime"));
                case (MyOperationCode.MyUsers, _):
                    return One(Pick(u, UserKeys));
                case (MyOperationCode.MyCommons, MySubOperationCode.GetServerTime):
                    return One(new JsonObject { ["ServerTime"] = Now });
                case (MyOperationCode.MyCommons, _):
                    Daily(u);
                    return Arr(Db.Table("CommonValues").Select(v => new JsonObject { ["ValueType"] = S(v, "ValueType"), ["ValueContent"] = u.ContainsKey(S(v, "ValueType")) ? I(u, S(v, "ValueType")) : I(v, "ValueContent") }));
                case (MyOperationCode.MyCurrency, _):
                    Daily(u);
                    return Arr(Enumerable.Range(1, Currency.Length - 1).Select(t => new JsonObject { ["CurrencyType"] = t, ["CurrencyCount"] = I(u, Currency[t]) }));
                case (MyOperationCode.MyMails, _):
                    return Mails(u, sub, q);
                case (MyOperationCode.MyItems, _):
                    return Arr(Db.Of("Items", me));
                case (MyOperationCode.MyHeros, MySubOperationCode.AddItem):
                    return Exchange(me, "Heroes", "refHerosList", "HeroId", I(q, "HeroId"), "HeroExchangeCost");
                case (MyOperationCode.MySkills, MySubOperationCode.AddItem):
                    return Exchange(me, "Skills", "refSkillsList", "SkillId", I(q, "SkillId"), "SkillExchangeCost");
                case (MyOperationCode.MyHeros, _):
                    return Arr(Db.Of("Heroes", me));
                case (MyOperationCode.MySkills, _):
                    return Arr(Db.Of("Skills", me));
                case (MyOperationCode.MyHeroCombatConfig, _):
                    JsonObject combat = Loadout(me);
                    if (sub == MySubOperationCode.UpdateItem)
                        foreach (string key in new[] { "HeroId", "SkillOneId", "SkillTwoId", "SkillThreeId" }) combat[key] = I(q, key);
                    return One(Pick(combat, "HeroId", "SkillOneId", "SkillTwoId", "SkillThreeId"));
                case (MyOperationCode.MySummon, _):
                    return Summon(u, I(q, "UseType") == 0 ? 0 : 1);
                case (MyOperationCode.MyRelations, _):
                    return Relations(me, sub, q);
                case (MyOperationCode.MyLikes, _):
                    int liked = I(q, "OtherUserId");
                    if (sub == MySubOperationCode.AddItem)
                    {
                        if (liked == me || Player(liked) == null || Db.Table("Likes").Any(r => I(r, "UserId") == me && I(r, "OtherUserId") == liked))
                            return One(new JsonObject { ["ErroCode"] = 0 });
                        Db.Add("Likes", new JsonObject { ["UserId"] = me, ["OtherUserId"] = liked, ["CreatTime"] = Now });
                    }
                    return Arr(Db.Table("Likes").Where(r => I(r, "OtherUserId") == liked).Select(r => new JsonObject
                    {
                        ["UserId"] = I(r, "UserId"), ["OtherUserId"] = liked,
                        ["RoleName"] = S(Db.User(I(r, "UserId")), "RoleName"), ["RolerIcon"] = S(Db.User(I(r, "UserId")), "RoleIcon"),
                    }));
                case (MyOperationCode.MyRanks, _):
                    return Ranks(sub, Math.Clamp(I(q, "RankType"), 0, 2));
                case (MyOperationCode.MyFightRecords, MySubOperationCode.AddItem):
                    q["UserId"] = me;
                    q["FightTime"] = Now;
                    Db.Add("FightRecords", q);
                    return new JsonArray();
                case (MyOperationCode.MyFightRecords, _):
                    return Arr(Db.Of("FightRecords", I(q, "UserId")).OrderByDescending(r => I(r, "FightTime")));
                case (MyOperationCode.MyReports, _):
                    q["UserId"] = me;
                    q["CreatTime"] = Now;
                    Db.Add("Reports", q);
                    return new JsonArray();
                case (MyOperationCode.MyChats, _):
                    if (S(q, "sendMsg") != "") Chat(u, (SendType)I(q, "sendType"), S(q, "sendMsg"), S(q, "toName"));
                    return new JsonArray();
                case (MyOperationCode.MyTasks, _):
                case (MyOperationCode.MyDayTask, _):
                case (MyOperationCode.MyTaskReward, _):
                    Daily(u);
                    return Tasks(u, op, sub, q);
                case (MyOperationCode.MyBattleResult, _):
                    return BattleResult(u, sub, q);
                case (MyOperationCode.MyGuid, _):
                    if (I(u, "InGuidLargeLevel") < 3) { u["InGuidLargeLevel"] = I(u, "InGuidLargeLevel") + 1; u["InGuidSmallLevel"] = 1; }
                    else u["IsOpenGuid"] = 0;
                    return One(Pick(u, "IsOpenGuid", "InGuidLargeLevel", "InGuidSmallLevel"));
                default:
                    return Match(s, op, sub, q);
            }
        }

        private JsonNode Login(LocalConnection c, Session s, JsonObject q)
        {
            string device = S(q, "PassWord") != "" ? S(q, "PassWord") : S(q, "UserName");
            if (device == "") return One(new JsonObject { ["LoginStatus"] = 0 });
            JsonObject u = Players().FirstOrDefault(r => S(r, "UserName") == device) ?? Register(device);
            if (s.User != null && s.User != u) OnDisconnect(c);
            s.User = u;
            online[s.Me] = c;
            Daily(u);
            Status(s.Me);
            return One(Pick(u, UserKeys));
        }

        /// <summary>A new account: a copy of the template (Id 0) and of every row that names it.</summary>
        private JsonObject Register(string device)
        {
            int id = Db.NextId("Users");
            foreach (string table in Db.Names)
                foreach (JsonObject row in Db.Table(table).ToList())
                {
                    bool template = table == "Users" ? I(row, "Id") == 0 : Zero(row, "UserId") || Zero(row, "OtherUserId");
                    if (!template) continue;
                    JsonObject copy = row.DeepClone().AsObject();
                    foreach (string key in new[] { "UserId", "OtherUserId" }) if (Zero(copy, key)) copy[key] = id;
                    if (copy.ContainsKey("Id")) copy["Id"] = table == "Users" ? id : Db.NextId(table);
                    Db.Add(table, copy);
                }
            JsonObject u = Db.User(id);
            u["UserName"] = device;
            u["RoleName"] = S(u, "RoleName") + id;
            u["Day"] = Day(Now);
            return u;
        }

        private static bool Zero(JsonObject row, string key) => row.ContainsKey(key) && I(row, key) == 0;

        private IEnumerable<JsonObject> Players() => Db.Table("Users").Where(r => I(r, "Id") != 0);

        // Relations between players; the template's rows (user 0) are only copied for new accounts.
        private IEnumerable<JsonObject> Links() => Db.Table("Relations").Where(r => !Zero(r, "UserId") && !Zero(r, "OtherUserId"));

        private JsonObject Player(int id) => id == 0 ? null : Db.User(id);

        private JsonObject Loadout(int me) => Db.Of("Combat", me).FirstOrDefault() ?? Db.Add("Combat", new JsonObject { ["UserId"] = me });

        private JsonObject Item(int me, int itemId) => Db.Of("Items", me).FirstOrDefault(r => I(r, "ItemId") == itemId)
            ?? Db.Add("Items", new JsonObject { ["UserId"] = me, ["ItemId"] = itemId, ["ItemCount"] = 0, ["ItemGetTime"] = Now });

        private static void Add(JsonObject row, string key, int count) { row[key] = I(row, key) + count; }

        /// <summary>Gives "itemId:count;..." to the account; returns the rows the client's reward list reads.</summary>
        private JsonArray Grant(JsonObject u, string rewards)
        {
            JsonArray rows = new JsonArray();
            foreach (string[] f in rewards.Split(';', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(':')))
            {
                int id = N(f[0]), count = N(f[1]);
                JsonObject row = new JsonObject { ["ItemId"] = id, ["ItemAddCount"] = count, ["ItemeExchangeCount"] = 0, ["IsExchange"] = 0, ["ItemGetTime"] = Now };
                if (id > 0 && id < Currency.Length)
                {
                    Add(u, Currency[id], count);
                    row["SummonType"] = id == (int)EnumCurrency.ActivityScore ? 4 : 3;
                    row["Id"] = 0;
                    row["ItemCount"] = I(u, Currency[id]);
                }
                else
                {
                    JsonObject item = Item(I(u, "Id"), id);
                    Add(item, "ItemCount", count);
                    item["ItemGetTime"] = Now;
                    row["SummonType"] = 0;
                    row["Id"] = I(item, "Id");
                    row["ItemCount"] = I(item, "ItemCount");
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>Pushes granted rows; with the window flag the client lists them in its reward window at once.</summary>
        private void Reward(int me, JsonArray rows, bool window = true)
        {
            if (rows.Count == 0) return;
            if (window) rows[0]["ErrorCode"] = 1;
            Push(me, MyOperationCode.MyItems, MySubOperationCode.AddReward, rows);
        }

        private JsonNode Mails(JsonObject u, MySubOperationCode sub, JsonObject q)
        {
            int me = I(u, "Id");
            JsonObject mail = Db.Of("Mails", me).FirstOrDefault(r => I(r, "Id") == I(q, "Id"));
            switch (sub)
            {
                case MySubOperationCode.UpdateItem:
                    if (mail != null && S(mail, "MailHasRead") == "")
                    {
                        mail["MailHasRead"] = "1";
                        Reward(me, Grant(u, S(mail, "MailRewardString")));
                    }
                    break;
                case MySubOperationCode.DeleteItem:
                    bool all = I(q, "IsALL") == 1;
                    int gone = Db.Table("Mails").RemoveAll(r => I(r, "UserId") == me && S(r, "MailHasRead") != "" && (all || r == mail));
                    return One(new JsonObject { ["Id"] = all ? -1 : gone > 0 ? I(q, "Id") : 0 });
                case MySubOperationCode.AddItem:
                    int to = Player(I(q, "MailSendToId")) != null ? I(q, "MailSendToId") : me;
                    JsonObject sent = Pick(q, "MailTitle", "MailContent", "MailRewardString", "MailSenderName", "MailSenderIcon");
                    sent["UserId"] = to;
                    sent["MailSendTime"] = Now;
                    sent["MailHasRead"] = "";
                    Push(to, MyOperationCode.MyMails, MySubOperationCode.AddItem, One(Db.Add("Mails", sent)));
                    return new JsonArray();
            }
            return Arr(Db.Of("Mails", me));
        }

        private JsonNode Exchange(int me, string table, string refTable, string key, int id, string costKey)
        {
            JsonObject def = Db.RefRow(refTable, key, id);
            if (def == null || Db.Of(table, me).Any(r => I(r, key) == id)) return One(new JsonObject { ["ErrorCode"] = 2 });
            JsonObject chips = Item(me, I(def, "CostItemId"));
            if (I(chips, "ItemCount") < I(def, costKey)) return One(new JsonObject { ["ErrorCode"] = 0 });
            Add(chips, "ItemCount", -I(def, costKey));
            Push(me, MyOperationCode.MyItems, MySubOperationCode.AddItem, One(chips));
            JsonObject row = Db.Add(table, new JsonObject { ["UserId"] = me, [key] = id, ["Created"] = Now });
            JsonObject reply = Pick(row, "Id", "UserId", key, "Created");
            reply["ErrorCode"] = 1;
            return One(reply);
        }

        /// <summary>Gold draws a skill, crystals a hero or a skill; one already owned is paid back in gold.</summary>
        private JsonNode Summon(JsonObject u, int useType)
        {
            int me = I(u, "Id");
            string purse = useType == 0 ? "GoldCoin" : "Crystals";
            int cost = I(Db.Settings["SummonCost"], useType);
            List<JsonObject> pool = Db.Ref("refItemsList").Where(r => S(r, "ItemType") == "SkillChip" || useType == 1 && S(r, "ItemType") == "Hero").ToList();
            if (I(u, purse) < cost || pool.Count == 0) return One(new JsonObject { ["ErrorCode"] = 0, ["CurrencyType"] = useType });
            Add(u, purse, -cost);
            JsonObject pick = pool[Dice.Next(pool.Count)];
            bool hero = S(pick, "ItemType") == "Hero";
            string table = hero ? "Heroes" : "Skills", key = hero ? "HeroId" : "SkillId";
            int id = I(pick, "ItemCompoundId");
            bool owned = Db.Of(table, me).Any(r => I(r, key) == id);
            if (owned) Add(u, "GoldCoin", I(pick, "ItemExchangePrice"));
            else Db.Add(table, new JsonObject { ["UserId"] = me, [key] = id, ["Created"] = Now });
            Push(me, MyOperationCode.MyItems, MySubOperationCode.AddReward, One(new JsonObject
            {
                ["ItemId"] = id, ["ItemAddCount"] = 1, ["ItemeExchangeCount"] = owned ? 1 : 0, ["IsExchange"] = owned ? 1 : 0,
                ["SummonType"] = hero ? 1 : 2, ["Id"] = 0, ["ItemCount"] = 1, ["ItemGetTime"] = Now,
            }));
            return One(Pick(u, "Crystals", "GoldCoin"));
        }

        private JsonNode Relations(int me, MySubOperationCode sub, JsonObject q)
        {
            int other = I(q, "OtherUserId");
            switch (sub)
            {
                case MySubOperationCode.AddItem:
                    Db.Table("Relations").RemoveAll(r => I(r, "UserId") == me && I(r, "OtherUserId") == other);
                    if (I(q, "Relation") != (int)RelationType.None && other != me && Player(other) != null)
                        Db.Add("Relations", new JsonObject { ["UserId"] = me, ["OtherUserId"] = other, ["Relation"] = I(q, "Relation"), ["CreatTime"] = Now, ["IsRead"] = 0 });
                    return One(Pick(q, "OtherUserId", "Relation"));
                case MySubOperationCode.UpdateItem:
                    foreach (JsonObject r in Db.Table("Relations").Where(r => I(r, "OtherUserId") == me)) r["IsRead"] = 1;
                    return One(new JsonObject { ["UserId"] = me });
            }
            int user = I(q, "UserId");
            JsonArray rows = One(new JsonObject { ["IsCurPlayer"] = I(q, "IsCurPlayer") });
            foreach (JsonObject r in Links().Where(r => I(r, "UserId") == user || I(r, "OtherUserId") == user))
            {
                JsonObject a = Db.User(I(r, "UserId")), b = Db.User(I(r, "OtherUserId"));
                JsonObject row = Pick(r, "UserId", "Relation", "OtherUserId", "CreatTime", "IsRead");
                row["RoleName"] = S(a, "RoleName"); row["PlayerRanking"] = I(a, "PlayerRanking"); row["RoleIcon"] = S(a, "RoleIcon");
                row["RoleName2"] = S(b, "RoleName"); row["PlayerRanking2"] = I(b, "PlayerRanking"); row["RoleIcon2"] = S(b, "RoleIcon");
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>Boards computed from the rows: tier, match score, first places, followers and likes per period.</summary>
        private JsonNode Ranks(MySubOperationCode sub, int rankType)
        {
            int now = Now;
            int[] since = { now - (now + 8 * 3600) % 86400, now - 7 * 86400, int.MinValue };
            string[] period = { "MaxDay", "MaxWeek", "Max" };
            List<JsonObject> rows = Players().Select(u =>
            {
                int id = I(u, "Id");
                JsonObject row = Pick(u, "PlayerRanking", "RoleIcon", "RoleName");
                for (int p = 0; p < 3; p++)
                {
                    IEnumerable<JsonObject> fights = Db.Of("FightRecords", id).Where(r => I(r, "FightTime") >= since[p]);
                    row[period[p] + "Scores"] = fights.Sum(r => I(r, "FightScore"));
                    row[period[p] + "Firsts"] = fights.Count(r => I(r, "FightRanking") == 1);
                    row[period[p] + "Follower"] = Links().Count(r => I(r, "OtherUserId") == id && I(r, "Relation") == (int)RelationType.Follow && I(r, "CreatTime") >= since[p]);
                    row[period[p] + "Like"] = Db.Table("Likes").Count(r => I(r, "OtherUserId") == id && I(r, "CreatTime") >= since[p]);
                }
                return row;
            }).ToList();
            string key = sub switch
            {
                MySubOperationCode.GetRankList => "PlayerRanking",
                MySubOperationCode.GetPointRankList => period[rankType] + "Scores",
                MySubOperationCode.GetWinRankList => period[rankType] + "Firsts",
                MySubOperationCode.GetFollowerRankList => period[rankType] + "Follower",
                _ => period[rankType] + "Like",
            };
            JsonArray reply = One(new JsonObject { ["RankType"] = sub == MySubOperationCode.GetRankList ? 0 : rankType });
            foreach (JsonObject row in rows.OrderByDescending(r => I(r, key)).Take(Math.Max(1, I(Db.Settings, "RankListSize")))) reply.Add(row);
            return reply;
        }

        private void Chat(JsonObject u, SendType type, string text, string toName)
        {
            JsonObject line = Pick(u, "RoleName", "PlayerRanking", "UserSex", "RoleIcon");
            line["Id"] = I(u, "Id");
            line["SendType"] = (int)type;
            line["SendMsg"] = text;
            line["sendTime"] = Now;
            // Only an invitation carries the sender's room; the client shows a line with a room id as one.
            if (type == SendType.Invite)
            {
                line["RoomId"] = RoomOf(I(u, "Id"))?.Id ?? 0;
                line["RoomType"] = RoomOf(I(u, "Id"))?.Type ?? 0;
            }
            IEnumerable<int> to = type == SendType.Room ? RoomOf(I(u, "Id"))?.Humans() ?? new[] { I(u, "Id") }
                : toName != "" ? Players().Where(r => S(r, "RoleName") == toName).Select(r => I(r, "Id")).Append(I(u, "Id"))
                : online.Keys;
            foreach (int id in to.Distinct().ToList()) Push(id, MyOperationCode.MyChats, MySubOperationCode.AddItem, line.DeepClone());
        }

        /// <summary>Once a day: tasks back to 0, the day tasks and the reward box start over, activity points and refreshes reset.</summary>
        private void Daily(JsonObject u)
        {
            int today = Day(Now);
            if (I(u, "Day") == today) return;
            u["Day"] = today;
            u["ActivityScore"] = 0;
            u["TaskRefreshTime"] = I(Db.Table("CommonValues").FirstOrDefault(v => S(v, "ValueType") == "TaskRefreshTime"), "ValueContent");
            u["DayTaskIndex"] = Db.Ref("refDayTaskList").Select(r => I(r, "DayTaskIndex")).DefaultIfEmpty(1).Min();
            u["DayTaskStartTime"] = Now;
            u["TaskRewardId"] = Db.Ref("RefTaskRewardList").Select(r => I(r, "TaskRewardId")).DefaultIfEmpty(1).Min();
            foreach (JsonObject t in Db.Of("Tasks", I(u, "Id"))) t["TaskStatus"] = 0;
        }

        private JsonNode Tasks(JsonObject u, MyOperationCode op, MySubOperationCode sub, JsonObject q)
        {
            int me = I(u, "Id");
            List<JsonObject> tasks = Db.Of("Tasks", me).ToList();
            if (op == MyOperationCode.MyTasks)
            {
                JsonObject task = tasks.FirstOrDefault(t => I(t, "TaskId") == I(q, "TaskId"));
                JsonObject def = Db.RefRow("RefTasksList", "TaskId", I(q, "TaskId"));
                if (sub == MySubOperationCode.AddItem && task != null && def != null && I(task, "TaskStatus") >= N(S(def, "TaskLevelContent")))
                {
                    task["TaskStatus"] = -1;
                    Reward(me, Grant(u, S(def, "TaskReward")));
                }
                JsonArray rows = Arr(tasks.Select(t => Pick(t, "TaskId", "TaskStatus")));
                if (sub != MySubOperationCode.UpdateItem) return rows;
                List<JsonObject> fresh = Db.Ref("RefTasksList").Where(r => tasks.All(t => I(t, "TaskId") != I(r, "TaskId"))).ToList();
                if (task != null && I(task, "TaskStatus") != -1 && I(u, "TaskRefreshTime") > 0 && fresh.Count > 0)
                {
                    Add(u, "TaskRefreshTime", -1);
                    task["TaskId"] = I(fresh[Dice.Next(fresh.Count)], "TaskId");
                    task["TaskStatus"] = 0;
                    rows = Arr(tasks.Select(t => Pick(t, "TaskId", "TaskStatus")));
                }
                if (rows.Count > 0) rows[0]["ValueContent"] = I(u, "TaskRefreshTime");
                return rows;
            }
            if (op == MyOperationCode.MyDayTask)
            {
                JsonObject current = DayTasks(u).FirstOrDefault(r => I(r, "DayTaskTime") == 0 && I(r, "DayTaskId") == I(q, "DayTaskId"));
                if (sub == MySubOperationCode.AddItem && current != null)
                {
                    JsonObject def = Db.RefRow("refDayTaskList", "DayTaskId", I(current, "DayTaskId"));
                    Reward(me, Grant(u, S(def, "DayTaskRewardList")));
                    u["DayTaskIndex"] = I(def, "DayTaskIndex") + 1;
                    u["DayTaskStartTime"] = Now;
                }
                return Arr(DayTasks(u));
            }
            JsonObject box = Db.RefRow("RefTaskRewardList", "TaskRewardId", I(u, "TaskRewardId"));
            if (sub == MySubOperationCode.AddItem && box != null && I(u, "ActivityScore") >= I(box, "TaskTagetScore"))
            {
                Add(u, "ActivityScore", -I(box, "TaskTagetScore"));
                int[] show = S(box, "TaskRewardShow").Split(':').Select(N).Concat(new int[4]).ToArray();
                string rewards = $"{Array.IndexOf(Currency, "GoldCoin")}:{Dice.Next(show[0], Math.Max(show[0], show[1]) + 1)}";
                foreach ((string type, int count) in new[] { ("Hero", show[2]), ("SkillChip", show[3]) })
                {
                    List<JsonObject> chips = Db.Ref("refItemsList").Where(r => S(r, "ItemType") == type).ToList();
                    if (count > 0 && chips.Count > 0) rewards += $";{I(chips[Dice.Next(chips.Count)], "ItemId")}:{count}";
                }
                Reward(me, Grant(u, rewards));
                if (Db.RefRow("RefTaskRewardList", "TaskRewardId", I(u, "TaskRewardId") + 1) != null) Add(u, "TaskRewardId", 1);
            }
            JsonObject reply = new JsonObject { ["TaskRewardId"] = I(u, "TaskRewardId") };
            if (sub == MySubOperationCode.AddItem) reply["CurrencyCount"] = I(u, "ActivityScore");
            return One(reply);
        }

        /// <summary>Day tasks in turn: earlier ones claimed (-1), the current one counting down to 0 (claimable), later ones waiting.</summary>
        private List<JsonObject> DayTasks(JsonObject u) => Db.Ref("refDayTaskList").Select(d =>
        {
            int index = I(d, "DayTaskIndex"), current = I(u, "DayTaskIndex");
            int left = index < current ? -1 : index > current ? I(d, "DayTaskTime") : Math.Max(0, I(d, "DayTaskTime") - (Now - I(u, "DayTaskStartTime")));
            return new JsonObject { ["DayTaskId"] = I(d, "DayTaskId"), ["DayTaskTime"] = left };
        }).ToList();

        private JsonNode BattleResult(JsonObject u, MySubOperationCode sub, JsonObject q)
        {
            int me = I(u, "Id");
            if (sub == MySubOperationCode.UpdateItem)
            {
                u["PlayerRanking"] = Math.Clamp(I(q, "ChangeRank"), 0, Math.Max(0, Db.Ref("refRanksList").Count - 1));
                u["ProtectScore"] = I(q, "ProtectScore");
                return One(Pick(u, "PlayerRanking", "ProtectScore"));
            }
            int rank = I(q, "BattleRank");
            JsonArray gold = Db.Settings["BattleGold"] as JsonArray ?? new JsonArray();
            int reward = rank >= 1 && rank <= gold.Count ? I(gold, rank - 1) : 0;
            Add(u, "GoldCoin", reward + I(q, "OtherAddGold"));
            Db.Add("FightRecords", new JsonObject
            {
                ["UserId"] = me, ["FightSeason"] = I(q, "FightSeason"), ["FightType"] = I(q, "FightType"), ["KillCount"] = I(q, "BattleKillNum"),
                ["DeathCount"] = I(q, "BattleBeKillNum"), ["AssistCount"] = I(q, "BattleAssistNum"), ["FightTime"] = Now,
                ["FightDuringTime"] = I(q, "FightDuringTime"), ["FightScore"] = I(q, "BattleScore"), ["FightRanking"] = rank,
            });
            Daily(u);
            // Task progress by the task's TaskContent; any other content is a skill type counted by the client (Task6Value).
            foreach (JsonObject task in Db.Of("Tasks", me).Where(t => I(t, "TaskStatus") >= 0))
                Add(task, "TaskStatus", S(Db.RefRow("RefTasksList", "TaskId", I(task, "TaskId")), "TaskContent") switch
                {
                    "Match" => 1, "Win" => rank == 1 ? 1 : 0, "Kill" => I(q, "BattleKillNum"), "Assist" => I(q, "BattleAssistNum"),
                    "Score" => I(q, "BattleScore"), "Single" => I(q, "FightType") == 1 ? 1 : 0, "Team" => I(q, "FightType") == 2 ? 1 : 0,
                    "Robot" => I(q, "FightType") == 3 ? 1 : 0, "" => 0, _ => I(q, "Task6Value"),
                });
            Push(me, MyOperationCode.MyTasks, MySubOperationCode.UpdateItem, Arr(Db.Of("Tasks", me).Select(t => Pick(t, "TaskId", "TaskStatus"))));
            return One(new JsonObject { ["RewardCount"] = reward, ["OtherAddGold"] = I(q, "OtherAddGold") });
        }

        private static JsonArray Arr(IEnumerable<JsonObject> rows) => new JsonArray(rows.Select(r => (JsonNode)r.DeepClone()).ToArray());

        private static JsonArray One(JsonObject row) => new JsonArray(row.DeepClone());

        private void Push(int userId, MyOperationCode op, MySubOperationCode sub, JsonNode body)
        {
            if (!online.TryGetValue(userId, out LocalConnection c)) return;
            EventData e = new EventData { Code = (byte)op };
            e.Parameters[(byte)sub] = body.ToJsonString(Plain);
            outbox.Add((c, e));
        }

        private void Flush()
        {
            foreach ((LocalConnection c, EventData e) in outbox) c.SendEvent(e);
            outbox.Clear();
        }
    }
}
