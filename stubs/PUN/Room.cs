// PUN classic replacement: rooms, players and the options of a room request, as the room server keeps them.
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class PhotonPlayer
{
    public int ID { get; internal set; } = -1;
    public string NickName { get; set; } = "";
}

public class RoomInfo
{
    public string Name { get; internal set; }
}

public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal byte maxPlayers;
    internal int masterClientId, lastActorNumber;

    public Hashtable CustomProperties { get; } = new Hashtable();
    public bool IsOpen { get; set; } = true;
    public bool IsVisible { get; set; } = true;
    public int PlayerCount => players.Count;

    /// <summary>Applied here at once (a null value removes the key); OnPhotonCustomRoomPropertiesChanged follows next frame.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        Hashtable changed = new Hashtable();
        foreach (DictionaryEntry e in propertiesToSet)
        {
            if (!(e.Key is string)) continue;
            changed[e.Key] = e.Value;
            if (e.Value == null) CustomProperties.Remove(e.Key);
            else CustomProperties[e.Key] = e.Value;
        }
        PhotonHandler.Later(() => PhotonHandler.Broadcast("OnPhotonCustomRoomPropertiesChanged", changed));
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby;
    public bool CheckUserOnJoin;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

/// <summary>
/// Only FillRoom exists here, while PUN also offers serial and random matching.
/// </summary>
public enum MatchmakingMode : byte { FillRoom }
