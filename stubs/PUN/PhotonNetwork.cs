// PUN classic replacement: PhotonNetwork for one local client, with the room server kept in memory here.
using System.Collections;
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NetworkingPeer
{
    public int DisconnectTimeout;
    /// <summary>The room server runs in this process, in no cloud region.</summary>
    public CloudRegionCode CloudRegion = CloudRegionCode.none;
}

public static class PhotonNetwork
{
    private enum State { Disconnected, Connecting, OnMaster, Joining, Joined, Leaving }
    private static State state;
    private static readonly List<Room> rooms = new List<Room>();
    private static readonly List<GameObject> instantiated = new List<GameObject>();

    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static readonly PhotonPlayer player = new PhotonPlayer();
    public static bool autoJoinLobby = true;
    public static bool automaticallySyncScene;

    public static Room room { get; private set; }
    public static bool connected => state >= State.OnMaster;
    public static bool isMasterClient => room != null && room.masterClientId == player.ID;
    public static PhotonPlayer[] playerList => room == null ? new PhotonPlayer[0] : room.players.ToArray();
    public static string playerName { get => player.NickName; set => player.NickName = value; }

    /// <summary>Milliseconds; no network lies between this client and its room server.</summary>
    public static int GetPing() => 0;

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (state != State.Disconnected) { Debug.LogWarning("ConnectUsingSettings() failed: the client is already connecting or connected."); return false; }
        state = State.Connecting;
        PhotonHandler.Later(ToMaster);
        return true;
    }

    // The client reaches the master server after connecting and again after leaving a room.
    private static void ToMaster()
    {
        state = State.OnMaster;
        PhotonHandler.Broadcast(autoJoinLobby ? "OnJoinedLobby" : "OnConnectedToMaster");
    }

    public static bool JoinLobby(TypedLobby typedLobby)
    {
        if (!OnMaster("JoinLobby")) return false;
        PhotonHandler.Later(() => PhotonHandler.Broadcast("OnJoinedLobby"));
        return true;
    }

    public static RoomInfo[] GetRoomList() => rooms.FindAll(r => r.IsVisible).ToArray();

    /// <summary>
    /// Of the options, only MaxPlayers and the custom properties reach the room, and the lobby and
    /// expectedUsers are ignored. PUN also applies IsVisible and IsOpen from the options and
    /// reserves slots for expected users.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby, string[] expectedUsers = null)
    {
        if (!OnMaster("CreateRoom")) return false;
        roomOptions = roomOptions ?? new RoomOptions();
        Room created = new Room { Name = roomName ?? System.Guid.NewGuid().ToString(), maxPlayers = roomOptions.MaxPlayers };
        if (roomOptions.CustomRoomProperties != null)
            foreach (DictionaryEntry e in roomOptions.CustomRoomProperties) created.CustomProperties[e.Key] = e.Value;
        Request(() => { rooms.Add(created); Enter(created, true); });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!OnMaster("JoinRoom")) return false;
        Request(() =>
        {
            Room found = rooms.Find(r => r.Name == roomName);
            if (found == null) Fail("OnPhotonJoinRoomFailed", 32758, "Game does not exist");
            else if (!Joinable(found)) Fail("OnPhotonJoinRoomFailed", 32765, "Game closed or full");
            else Enter(found, false);
        });
        return true;
    }

    /// <summary>
    /// The matchmaking mode, lobby, SQL filter and expected users are ignored here. The first
    /// visible, open, not-full room that matches the size and properties is taken, whereas PUN
    /// chooses by the given matchmaking mode.
    /// </summary>
    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers, MatchmakingMode matchingType, TypedLobby typedLobby, string sqlLobbyFilter, string[] expectedUsers = null)
    {
        if (!OnMaster("JoinRandomRoom")) return false;
        Request(() =>
        {
            Room found = rooms.Find(r => r.IsVisible && Joinable(r) && (expectedMaxPlayers == 0 || r.maxPlayers == expectedMaxPlayers) && Matches(r, expectedCustomRoomProperties));
            if (found == null) Fail("OnPhotonRandomJoinFailed", 32760, "No match found");
            else Enter(found, false);
        });
        return true;
    }

    public static bool LeaveRoom()
    {
        if (state != State.Joined) { Debug.LogWarning("PhotonNetwork.room is null. You don't have to call LeaveRoom() when you're not in one."); return false; }
        state = State.Leaving;
        PhotonHandler.Later(() =>
        {
            room.players.Remove(player);
            if (room.PlayerCount == 0) rooms.Remove(room);
            foreach (GameObject go in instantiated) if (go != null) Object.Destroy(go);
            instantiated.Clear();
            room = null;
            player.ID = -1;
            state = State.Connecting;
            PhotonHandler.Broadcast("OnLeftRoom");
            PhotonHandler.Later(ToMaster);
        });
        return true;
    }

    /// <summary>
    /// Only loads the scene locally. PUN's LoadLevel also pauses the message queue and, with
    /// automaticallySyncScene set on the master client, makes the room's other clients load the
    /// same level.
    /// </summary>
    public static void LoadLevel(string levelName) { SceneManager.LoadScene(levelName); }

    /// <summary>
    /// The group is ignored here, whereas PUN assigns it to the new object's views.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data = null)
        => Spawn(prefabName, position, rotation, data, player.ID);

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (isMasterClient) return Spawn(prefabName, position, rotation, data, 0);
        Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room.");
        return null;
    }

    /// <summary>
    /// Only destroys the object locally. It skips PUN's check that the view belongs to this client
    /// or is the master client's scene object, and no other client is told.
    /// </summary>
    public static void Destroy(PhotonView targetView) { Object.Destroy(targetView.gameObject); }

    private static bool OnMaster(string operation)
    {
        if (state == State.OnMaster) return true;
        Debug.LogError(operation + " failed. Client is not on the master server (state: " + state + ").");
        return false;
    }

    private static void Request(System.Action answer)
    {
        state = State.Joining;
        PhotonHandler.Later(answer);
    }

    private static void Fail(string callback, short code, string message)
    {
        state = State.OnMaster;
        PhotonHandler.Broadcast(callback, new object[] { code, message });
    }

    private static bool Joinable(Room r) => r.IsOpen && (r.maxPlayers == 0 || r.PlayerCount < r.maxPlayers);

    private static bool Matches(Room r, Hashtable expected)
    {
        if (expected != null)
            foreach (DictionaryEntry e in expected) if (!Equals(r.CustomProperties[e.Key], e.Value)) return false;
        return true;
    }

    private static void Enter(Room r, bool created)
    {
        player.ID = ++r.lastActorNumber;
        r.players.Add(player);
        if (r.masterClientId == 0) r.masterClientId = player.ID;
        room = r;
        state = State.Joined;
        if (created) PhotonHandler.Broadcast("OnCreatedRoom");
        PhotonHandler.Broadcast("OnJoinedRoom");
    }

    // The prefab's views carry their new ids while it is copied, so the copy's Awake already knows its owner.
    private static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, object[] data, int owner)
    {
        GameObject prefab = state == State.Joined ? Resources.Load(prefabName) as GameObject : null;
        PhotonView[] views = prefab == null ? new PhotonView[0] : prefab.GetComponentsInChildren<PhotonView>(true);
        if (views.Length == 0)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". It must be in a room, found by Resources.Load and carry a PhotonView.");
            return null;
        }
        instantiated.RemoveAll(go => go == null);
        HashSet<int> used = new HashSet<int>();
        foreach (GameObject go in instantiated)
            foreach (PhotonView v in go.GetComponentsInChildren<PhotonView>(true)) used.Add(v.viewID);
        foreach (PhotonView v in views)
        {
            int id = owner * 1000 + 1;
            while (used.Contains(id)) id++;
            used.Add(id);
            v.viewID = id;
        }
        GameObject copy = Object.Instantiate(prefab, position, rotation);
        foreach (PhotonView v in views) v.viewID = 0;
        foreach (PhotonView v in copy.GetComponentsInChildren<PhotonView>(true)) v.instantiationData = data;
        instantiated.Add(copy);
        return copy;
    }
}
