// Photon client replacement: the in-process servers that PhotonPeer.Connect reaches by address (e.g. "127.0.0.1:5055").
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public interface ILocalServer
    {
        void OnConnect(LocalConnection connection);
        void OnOperation(LocalConnection connection, byte operationCode, Dictionary<byte, object> parameters);
    }

    public static class LocalServers
    {
        private static readonly Dictionary<string, ILocalServer> servers = new Dictionary<string, ILocalServer>();

        public static void Register(string address, ILocalServer server) { servers[address] = server; }

        public static ILocalServer Find(string address)
        {
            ILocalServer server;
            return servers.TryGetValue(address, out server) ? server : null;
        }
    }

    /// <summary>One connected peer as its server sees it; what the server sends is queued for the
    /// peer and delivered, in order, by the peer's next Service().</summary>
    public class LocalConnection
    {
        /// <summary>Whatever the server keeps for this connection (e.g. the logged-in account).</summary>
        public object State;
        internal readonly Queue<object> Outbox = new Queue<object>();
        /// <summary>Set when the peer never reached the server: what is sent then goes nowhere.</summary>
        internal bool Closed;

        public void SendResponse(OperationResponse response) { if (!Closed) Outbox.Enqueue(response); }
        public void SendEvent(EventData eventData) { if (!Closed) Outbox.Enqueue(eventData); }
    }
}
