/*
 * Room window: toggle records, a friend grid and entry, a chat grid, entry, scrollbar and input,
 * back, send and fight buttons, slot records, and three add-robot buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WndRoomMono : BaseMono
{
    public List<teamToggleInfo> toggleList;
    public GameObject friendGrid;
    public WndTeamFriendItemMono friendPrefab;
    public GameObject chatGrid;
    public WndChatItemMono chatPrefab;
    public Scrollbar Obj_ChatScrollbar;
    public InputField chatInput;
    public GameObject backBtn;
    public GameObject sendBtn;
    public GameObject fightBtn;
    public List<RoomItemInfo> itemList;

    public GameObject btnAddRobot_1;
    public GameObject btnAddRobot_2;
    public GameObject btnAddRobot_3;
}

/// <summary>
/// Marked Serializable so each RoomItemInfo in itemList is serialized with the component.
/// </summary>
[System.Serializable]
public class RoomItemInfo
{
    /// <summary>
    /// itemId and teamId are plain ints; no range or uniqueness is checked here.
    /// </summary>
    public int itemId;
    public int teamId;
    public WndRoomItemMono itemMono;
}
