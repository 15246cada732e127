// Photon client replacement: what a server sends to the peer (operation responses and events).
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class OperationResponse
    {
        public byte OperationCode;
        /// <summary>
        /// Photon's OperationResponse also carries a DebugMessage string next to the return code,
        /// and this one has only the code.
        /// </summary>
        public short ReturnCode;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte parameterCode]
        {
            get { object value; Parameters.TryGetValue(parameterCode, out value); return value; }
            set { Parameters[parameterCode] = value; }
        }
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters = new Dictionary<byte, object>();

        public object this[byte key]
        {
            get { object value; Parameters.TryGetValue(key, out value); return value; }
            set { Parameters[key] = value; }
        }
    }
}
