// Photon client replacement: PhotonPeer, connected to a server of this process; Service() hands its answers to the listener in order.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData eventData);
    }

    public class PhotonPeer
    {
        private readonly IPhotonPeerListener listener;
        private ILocalServer server;
        private LocalConnection connection;

        /// <summary>
        /// The protocol is ignored: every connection goes to an in-process server found by address,
        /// never over UDP or TCP.
        /// </summary>
        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType) { this.listener = listener; }

        public PeerStateValue PeerState { get; private set; }

        public bool Connect(string serverAddress, string applicationName)
        {
            if (PeerState != PeerStateValue.Disconnected) return false;
            PeerState = PeerStateValue.Connecting;
            server = LocalServers.Find(serverAddress);
            connection = new LocalConnection();
            if (server == null)
            {
                connection.Closed = true;
                connection.Outbox.Enqueue(StatusCode.ExceptionOnConnect);
                return true;
            }
            connection.Outbox.Enqueue(StatusCode.Connect);
            server.OnConnect(connection);
            return true;
        }

        public virtual bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable, byte channelId = 0)
        {
            if (PeerState != PeerStateValue.Connected || connection.Closed) return false;
            // sendReliable and channelId are ignored, and the server handles the operation at
            // once, where Photon would hold it until the next send; its answers still wait for
            // Service().
            server.OnOperation(connection, customOpCode, new Dictionary<byte, object>(customOpParameters));
            return true;
        }

        /// <summary>Delivers what was queued before this call; what the listener causes now waits for the next call.</summary>
        public void Service()
        {
            if (connection == null) return;
            Queue<object> inbox = connection.Outbox;
            for (int n = inbox.Count; n > 0 && inbox.Count > 0; n--)
            {
                object message = inbox.Dequeue();
                if (message is OperationResponse) listener.OnOperationResponse((OperationResponse)message);
                else if (message is EventData) listener.OnEvent((EventData)message);
                else
                {
                    StatusCode status = (StatusCode)message;
                    PeerState = status == StatusCode.Connect ? PeerStateValue.Connected : PeerStateValue.Disconnected;
                    listener.OnStatusChanged(status);
                }
            }
        }
    }
}
