/*
 * Pairs a friend-source tab type with a GameObject; marked serializable so Unity can store it.
 */
using UnityEngine;

/// <summary>
/// 组队/房间界面的好友来源页签
/// </summary>
[System.Serializable]
public class teamToggleInfo
{
    public teamToggleType teamType;
    public GameObject teamObj;
}
