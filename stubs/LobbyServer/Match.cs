// Lobby server stand-in: team rooms before a match (seats, robots, ready flags, invitations), friends' status, battle rooms.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using IO.Operations;
using static Lobby.Rows;

namespace Lobby
{
    public partial class LobbyServer
    {
        // Room types: 1 ranked team (one team of 3), 2 custom room (3 teams of 3), 3 robot match (alone).
        private class Room
        {
            public int Id, Type;
            public readonly List<JsonObject> Seats = new List<JsonObject>();
            public IEnumerable<int> Humans() => Seats.Where(x => I(x, "IsRobot") == 0).Select(x => I(x, "Id")).ToList();
        }

        private readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        private readonly Dictionary<int, int> states = new Dictionary<int, int>();
        private int returnCode, robotIds = 100000000;

        private Room RoomOf(int userId) => rooms.Values.FirstOrDefault(r => r.Humans().Contains(userId));

        private JsonNode Match(Session s, MyOperationCode op, MySubOperationCode sub, JsonObject q)
        {
            int me = s.Me;
            Room room = RoomOf(me);
            switch (op, sub)
            {
                case (MyOperationCode.MyTeam, MySubOperationCode.AddItem):
                    LeaveTeam(me);
                    room = rooms[me] = new Room { Id = me, Type = Group(I(q, "RoomType")) };
                    Seat(room, me, 1, 1, 0, true);
                    Changed(room, 0);
                    break;
                case (MyOperationCode.MyTeam, MySubOperationCode.GetList):
                    return Arr(Db.Table("Relations").Where(r => I(r, "UserId") == me && I(r, "Relation") == (int)RelationType.Follow).Select(r => Friend(I(r, "OtherUserId"))));
                case (MyOperationCode.MyTeam, MySubOperationCode.UpdateItem):
                    JsonObject mine = room?.Seats.FirstOrDefault(x => I(x, "Id") == me && I(x, "IsRobot") == 0);
                    if (mine != null && Taken(room, I(q, "TeamId"), I(q, "ItemId")) == null && I(q, "TeamId") <= Teams(room) && I(q, "ItemId") <= 3)
                    {
                        mine["TeamId"] = I(q, "TeamId");
                        mine["ItemId"] = I(q, "ItemId");
                        Changed(room, me);
                    }
                    return room == null ? new JsonArray() : TeamList(room);
                case (MyOperationCode.MyTeam, MySubOperationCode.DeleteItem):
                    LeaveTeam(me);
                    returnCode = 1;
                    return One(new JsonObject { ["ReturnCode"] = 1 });
                case (MyOperationCode.MyTeam, MySubOperationCode.CancelTeamWait):
                    foreach (int id in room?.Humans().Where(id => id != me) ?? new int[0]) Push(id, op, sub, One(new JsonObject { ["RoomId"] = room.Id }));
                    returnCode = 1;
                    return One(new JsonObject { ["ReturnCode"] = 1 });
                case (MyOperationCode.MyBattleTeam, MySubOperationCode.AddItem):
                    int mate = I(q, "TeamUserId");
                    if (mate != me && Player(mate) != null && !Db.Of("BattleTeam", me).Any(r => I(r, "TeamUserId") == mate))
                        Db.Add("BattleTeam", new JsonObject { ["UserId"] = me, ["TeamUserId"] = mate, ["CreatTime"] = Now });
                    break;
                case (MyOperationCode.MyBattleTeam, _):
                    return Arr(Db.Of("BattleTeam", me).OrderByDescending(r => I(r, "CreatTime")).Select(r => Friend(I(r, "TeamUserId"))));
                case (MyOperationCode.MyTeamInvite, MySubOperationCode.AddItem):
                    if (room == null) break;
                    JsonObject invite = Pick(s.User, "RoleName", "RoleIcon", "PlayerRanking", "UserSex");
                    invite["Id"] = me;
                    invite["InviteType"] = I(q, "InviteType");
                    invite["RoomId"] = room.Id;
                    invite["RoomType"] = room.Type;
                    invite["SendType"] = (int)SendType.Invite;
                    IEnumerable<int> to = I(q, "InviteType") == 2 ? online.Keys : new[] { I(q, "InviteUserId") };
                    foreach (int id in to.Where(id => id != me && RoomOf(id) != room).ToList()) Push(id, op, MySubOperationCode.AddItem, invite.DeepClone());
                    break;
                case (MyOperationCode.MyTeamInvite, MySubOperationCode.UpdateItem):
                    // The client reads Result at the top of the reply and of the event (MgrTeam.ResTeamInviteResult).
                    if (I(q, "Result") == 0)
                    {
                        Push(I(q, "InviteUserId"), op, sub, new JsonObject { ["Result"] = 0 });
                        return new JsonObject { ["Result"] = 1 };
                    }
                    rooms.TryGetValue(I(q, "RoomId"), out Room target);
                    JsonObject free = target == null || target == room ? null : Free(target, 0);
                    if (free == null) return new JsonObject { ["Result"] = 100 };
                    LeaveTeam(me);
                    // The custom room has no ready button: it starts once every seat is ready, so its players sit ready.
                    Seat(target, me, I(free, "TeamId"), I(free, "ItemId"), 0, target.Type == 2);
                    Changed(target, 0);
                    return new JsonObject { ["Result"] = 1 };
                case (MyOperationCode.MyTeamExtend, _):
                    JsonObject ready = room?.Seats.FirstOrDefault(x => I(x, "Id") == me && I(x, "IsRobot") == 0);
                    if (ready != null) { ready["IsReady"] = I(q, "IsReady") == 1; Changed(room, 0); }
                    break;
                case (MyOperationCode.MyRobotOp, MySubOperationCode.AddItem):
                    JsonObject seat = room?.Id == me ? Free(room, I(q, "TeamId")) : null;
                    if (seat == null) break;
                    List<JsonObject> heads = Db.Ref("refHeadIcon");
                    JsonObject robot = Seat(room, ++robotIds, I(seat, "TeamId"), I(seat, "ItemId"), 1, true);
                    foreach (string key in new[] { "HeroId", "SkillOneId", "SkillTwoId", "SkillThreeId" }) robot[key] = I(q, key);
                    robot["RoleIcon"] = heads.Count > 0 ? S(heads[Dice.Next(heads.Count)], "HeadIconName") : "";
                    Changed(room, 0);
                    break;
                case (MyOperationCode.MyRobotOp, MySubOperationCode.DeleteItem):
                    if (room?.Id == me && room.Seats.RemoveAll(x => I(x, "IsRobot") == 1 && I(x, "Id") == I(q, "Id")) > 0) Changed(room, 0);
                    break;
                case (MyOperationCode.MyBattleRoom, MySubOperationCode.AddItem):
                    JsonObject name = new JsonObject { ["RoomName"] = S(q, "RoomName"), ["RoomId"] = room?.Id ?? me };
                    foreach (int id in room?.Humans().Where(id => id != me) ?? new int[0])
                    {
                        Db.User(id)["LastBattleRoomName"] = S(q, "RoomName");
                        Push(id, op, sub, name.DeepClone());
                    }
                    break;
                case (MyOperationCode.MyBattleRoom, MySubOperationCode.UpdateItem):
                    s.User["LastBattleRoomName"] = S(q, "BattleRoomName");
                    s.User["LastBattleCreatedDate"] = Now;
                    s.User["LastBattleRoomPlayerNum"] = I(q, "BattlePlayerNum");
                    Status(me);
                    return One(Pick(s.User, "LastBattleRoomName", "LastBattleCreatedDate", "LastBattleRoomPlayerNum"));
                case (MyOperationCode.MyBattleRoom, MySubOperationCode.DeleteItem):
                    s.User["LastBattleRoomName"] = "";
                    s.User["LastBattleCreatedDate"] = 0;
                    Status(me);
                    break;
            }
            return new JsonArray();
        }

        private static int Group(int type) => type == 2 || type == 3 ? type : 1;

        private static int Teams(Room room) => room.Type == 2 ? 3 : 1;

        private static JsonObject Taken(Room room, int team, int item) => room.Seats.FirstOrDefault(x => I(x, "TeamId") == team && I(x, "ItemId") == item);

        /// <summary>The first free seat (in the given team, or in any), as {TeamId, ItemId}; null when full.</summary>
        private static JsonObject Free(Room room, int team)
        {
            int size = room.Type == 3 ? 1 : 3;
            for (int t = 1; t <= Teams(room); t++)
                for (int i = 1; i <= size; i++)
                    if ((team == 0 || team == t) && Taken(room, t, i) == null) return new JsonObject { ["TeamId"] = t, ["ItemId"] = i };
            return null;
        }

        private static JsonObject Seat(Room room, int id, int team, int item, int robot, bool ready)
        {
            JsonObject seat = new JsonObject { ["Id"] = id, ["TeamId"] = team, ["ItemId"] = item, ["IsRobot"] = robot, ["IsReady"] = ready };
            room.Seats.Add(seat);
            return seat;
        }

        private JsonObject TeamList(Room room) => new JsonObject
        {
            ["RoomId"] = room.Id,
            ["RoomType"] = room.Type,
            ["TeamList"] = new JsonArray(room.Seats.Select(seat =>
            {
                bool robot = I(seat, "IsRobot") == 1;
                JsonObject u = Db.User(robot ? room.Id : I(seat, "Id")), kit = robot ? seat : Loadout(I(seat, "Id"));
                JsonObject row = new JsonObject
                {
                    ["Id"] = I(seat, "Id"), ["RoomId"] = room.Id, ["RoomName"] = S(Db.User(room.Id), "LastBattleRoomName"),
                    ["TeamId"] = I(seat, "TeamId"), ["ItemId"] = I(seat, "ItemId"), ["UserName"] = robot ? "" : S(u, "UserName"),
                    ["RoleName"] = robot ? "" : S(u, "RoleName"), ["RoleIcon"] = robot ? S(seat, "RoleIcon") : S(u, "RoleIcon"),
                    ["PlayerRanking"] = I(u, "PlayerRanking"), ["IsReady"] = I(seat, "IsReady") == 1,
                };
                row["IsRobot"] = robot ? (JsonNode)1 : "";
                foreach (string key in new[] { "HeroId", "SkillOneId", "SkillTwoId", "SkillThreeId" }) row[key] = I(kit, key).ToString();
                return (JsonNode)row;
            }).ToArray()),
        };

        /// <summary>Sends the team list to the room's players (all but one, whose reply carries it) and their friends' status.</summary>
        private void Changed(Room room, int except)
        {
            foreach (int id in room.Humans())
            {
                if (id != except) Push(id, MyOperationCode.MyTeam, MySubOperationCode.UpdateItem, TeamList(room));
                Status(id);
            }
        }

        private void LeaveTeam(int me)
        {
            Room room = RoomOf(me);
            if (room == null) return;
            if (room.Id == me)
            {
                rooms.Remove(me);
                foreach (int id in room.Humans().Where(id => id != me))
                {
                    Push(id, MyOperationCode.MyTeam, MySubOperationCode.DeleteItem, One(new JsonObject { ["RoomId"] = me }));
                    Status(id);
                }
            }
            else
            {
                room.Seats.RemoveAll(x => I(x, "IsRobot") == 0 && I(x, "Id") == me);
                Changed(room, 0);
            }
            Status(me);
        }

        private int State(int id) => !online.ContainsKey(id) ? (int)PlayerStatus.OffLine
            : S(Db.User(id), "LastBattleRoomName") != "" ? (int)PlayerStatus.OnBattle
            : RoomOf(id) != null ? (int)PlayerStatus.OnTeam : (int)PlayerStatus.OnLine;

        private JsonObject Friend(int id)
        {
            JsonObject row = Pick(Db.User(id), "Id", "UserName", "RoleName", "RoleIcon", "PlayerRanking");
            row["PlayerStatus"] = State(id);
            return row;
        }

        /// <summary>Tells the online players who follow this one (FriendType 0) or played with them (1) their new status.</summary>
        private void Status(int me)
        {
            if (states.GetValueOrDefault(me, -1) == State(me)) return;
            states[me] = State(me);
            foreach (int id in online.Keys.Where(id => id != me).ToList())
            {
                bool friend = Db.Table("Relations").Any(r => I(r, "UserId") == id && I(r, "OtherUserId") == me && I(r, "Relation") == (int)RelationType.Follow);
                bool mate = Db.Of("BattleTeam", id).Any(r => I(r, "TeamUserId") == me);
                for (int type = 0; type < 2; type++)
                    if (type == 0 ? friend : mate)
                        Push(id, MyOperationCode.MyBattleTeam, MySubOperationCode.UpdateItem, new JsonObject { ["FriendType"] = type, ["FriendId"] = me, ["FriendState"] = State(me) });
            }
        }
    }
}
