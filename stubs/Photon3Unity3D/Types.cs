// TEMPORARY: the Photon helper replaces these with full files.
using System.Collections.Generic;
namespace ExitGames.Client.Photon
{
    public class OperationResponse { public byte OperationCode; public short ReturnCode; public string DebugMessage; public Dictionary<byte, object> Parameters = new Dictionary<byte, object>(); }
    public class EventData { public byte Code; public Dictionary<byte, object> Parameters = new Dictionary<byte, object>(); }
}
