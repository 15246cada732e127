/*
 * Extension methods on a Photon Room that share game settings by storing them in the room's custom
 * properties under fixed string keys. Each setter sends a one-entry Hashtable through
 * SetCustomProperties, and each getter reads CustomProperties and casts the value back to the type
 * its setter stored.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public static class RoomDataExtensions {
    public const short TeamCount = 3;
    public const string RoomMap = "RoomMap";
    public const string RoomMasterStep = "RoomMasterStep";
    public const string TeamID_Dic = "TeamID_Dic";
    public const string TeamPosID_Dic = "TeamPosID_Dic";

    public static Dictionary< int, int > GetTeamID_Dic( this Room room )
    {
        // The stored value must really be a Dictionary<int, int>, or this cast throws
        // InvalidCastException.
        return (Dictionary<int, int>)room.CustomProperties[TeamID_Dic];
    }

    public static Dictionary< int, int > GetTeamPosID_Dic( this Room room )
    {
        return (Dictionary<int, int>)room.CustomProperties[TeamPosID_Dic];
    }

    public static string GetRoomMapName(this Room room) {
        return (string)room.CustomProperties[RoomMap];
    }

    public static void SetRoomMapName(this Room room, string mapName) {
        room.SetCustomProperties(new Hashtable() {
            { RoomMap, mapName }
        });
    }

    public static int GetRoomMasterStep( this Room room ) {
        return (int)room.CustomProperties[RoomMasterStep];
    }

    public static void SetRoomMasterStep(this Room room, int step) {
        room.SetCustomProperties(new Hashtable() {
            { RoomMasterStep, step }
        });
    }

    //用来记录loading 场景时的json信息
    public static string GetJson( this Room room, int v_id )
    {
        // The key is v_id's decimal text, so id 7 reads property "7". SetJson builds its key the
        // same way, so the two stay matched.
        return (string)room.CustomProperties[v_id.ToString()];
    }

    public static void SetJson(this Room room , int v_id , string str )
    {
        room.SetCustomProperties(new Hashtable() {
            { v_id.ToString(), str }
        });
    }
}
