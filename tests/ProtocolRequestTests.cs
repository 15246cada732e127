/*
 * Tests drive the client's request queue end to end against an in-process recording server. Each
 * test calls Connect to register a fresh server under its own address, reset the static queues and
 * open a UDP peer. It then queues a request, flushes it with PushProtocolRequset and inspects what
 * the server recorded. The checks cover how the JSON body round-trips, that a repeated operation
 * and sub-operation pair is held back while it is pending, and what the sign-in reward request
 * carries.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using IO.Operations;
using Xunit;

public class ProtocolRequestTests
{
    /// <summary>Records what reaches the server and answers nothing.</summary>
    class RecordingServer : ILocalServer
    {
        /// <summary>
        /// Holds one entry per operation that reaches the server, in arrival order, so index 0 is
        /// the first request sent.
        /// </summary>
        public readonly List<(byte op, Dictionary<byte, object> parameters)> Received = new List<(byte, Dictionary<byte, object>)>();
        public void OnConnect(LocalConnection connection) { }
        public void OnOperation(LocalConnection connection, byte operationCode, Dictionary<byte, object> parameters) { Received.Add((operationCode, parameters)); }
        public void OnDisconnect(LocalConnection connection) { }
    }

    class SilentListener : IPhotonPeerListener
    {
        public void DebugReturn(DebugLevel level, string message) { }
        public void OnOperationResponse(OperationResponse operationResponse) { }
        public void OnStatusChanged(StatusCode statusCode) { }
        public void OnEvent(EventData eventData) { }
    }

    /// <summary>
    /// The queues and the peer are static and shared by every test, so both lists are cleared and a
    /// new peer replaces the old one. The server is registered under the same address the peer then
    /// connects to.
    /// </summary>
    static RecordingServer Connect(string address)
    {
        RecordingServer server = new RecordingServer();
        LocalServers.Register(address, server);
        BaseProtocolRequest.protocolList.Clear();
        BaseProtocolRequest.netWattingList.Clear();
        MyIOPhotonListener.peer = new PhotonPeer(new SilentListener(), ConnectionProtocol.Udp);
        MyIOPhotonListener.peer.Connect(address, "test");
        MyIOPhotonListener.peer.Service();
        return server;
    }

    [Fact]
    public void RequestBodyReadsBackWithEveryKeyAndValue()
    {
        RecordingServer server = Connect("127.0.0.1:6101");
        JsonValue body = new JsonValue();
        // The name mixes an escaped quote and a non-ASCII character, so the assertions below check
        // that both survive serialisation unchanged.
        body.Add("RoleName", "Ann \"the\" 安");
        body.Add("UserSex", 2);
        body.Add("AutoReg", true);
        // A byte value is expected to read back as the int 1.
        body.Add("Tog1", (byte)1);
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyUsers, MySubOperationCode.UpdateRoleNameInfo, body);
        BaseProtocolRequest.PushProtocolRequset();

        Assert.Single(server.Received);
        Assert.Equal((byte)MyOperationCode.MyUsers, server.Received[0].op);
        JsonValue read = JsonUtility.ToObjectFromJS((string)server.Received[0].parameters[(byte)MySubOperationCode.UpdateRoleNameInfo]);
        // Keys must come back in insertion order, not sorted order.
        Assert.Equal(new[] { "RoleName", "UserSex", "AutoReg", "Tog1" }, read.GetKeys());
        Assert.Equal("Ann \"the\" 安", read.Get("RoleName").GetString());
        Assert.Equal(2, read.Get("UserSex").GetInt());
        Assert.True(read.Get("AutoReg").GetBoolean());
        Assert.Equal(1, read.Get("Tog1").GetInt());
        // Besides the body keyed by the sub-operation code, the sent request must also carry an
        // entry under key 255.
        Assert.True(server.Received[0].parameters.ContainsKey(255));
    }

    [Fact]
    public void SecondSendOfAPendingPairIsDroppedUntilItsReplyArrives()
    {
        RecordingServer server = Connect("127.0.0.1:6102");
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyCommons, MySubOperationCode.GetServerTime, new JsonValue());
        BaseProtocolRequest.SendProtocalContent(MyOperationCode.MyCommons, MySubOperationCode.GetServerTime, new JsonValue());
        // Pushing twice shows that the duplicate is dropped, not merely held for a later flush.
        BaseProtocolRequest.PushProtocolRequset();
        BaseProtocolRequest.PushProtocolRequset();
        Assert.Single(server.Received);
        // An empty JsonValue serialises to "{}".
        Assert.Equal("{}", (string)server.Received[0].parameters[(byte)MySubOperationCode.GetServerTime]);
    }

    // Claiming the sign-in on day 3 sends day 3's rewards; the server's day turned at 00:00 UTC+8 since the last one.
    [Fact]
    public void TheSignInSendsTheClaimedDaysRewards()
    {
        // Game.Start runs before the MgrLogin and MgrEvent instances are read.
        Game.Start();
        UserInfo user = BaseMgrSingleton<MgrLogin>.Instance.UserInfo;
        user.EventEightDaySign = 2;
        user.LastEightDaySignTime = 1766070000; // 2025-12-18 23:00 UTC+8
        BaseMgrSingleton<MgrLogin>.Instance.serverTime = 1766077200; // 2025-12-19 01:00 UTC+8
        RecordingServer server = Connect("127.0.0.1:6103");
        // With a stored count of 2 and an argument of 2, the request must report EventEightDaySign
        // 3, one past the stored count.
        BaseMgrSingleton<MgrEvent>.Instance.RequestEightDaySignReward(2);
        BaseProtocolRequest.PushProtocolRequset();

        JsonValue read = JsonUtility.ToObjectFromJS((string)server.Received[0].parameters[(byte)MySubOperationCode.UpdateEightDaySign]);
        Assert.Equal("1001:5", read.Get("RewardList").GetString());
        Assert.Equal(3, read.Get("EventEightDaySign").GetInt());
    }
}
