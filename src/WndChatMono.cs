/*
 * Chat window widgets: back and chat buttons, an input field, tab toggles, two prefab objects and
 * two scroll views, each with a grid and scrollbar.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WndChatMono : BaseMono
{
    public GameObject Btn_Back;
    public GameObject Btn_Chat;
    public InputField Input_Chat;
    public List<Toggle> Tog_List;
    /// <summary>
    /// Both prefab fields are plain GameObjects, not a typed entry component like chatPrefab in
    /// WndRoomMono.
    /// </summary>
    public GameObject Obj_LeftPrefab;
    public GameObject Obj_RightPrefab;
    public GameObject Obj_ChatScrollview;
    public GridLayoutGroup Obj_ChatParents;
    public Scrollbar Obj_ChatScrollbar;
    public GameObject Obj_InviteScrollview;
    public GridLayoutGroup Obj_InviteParents;
    public Scrollbar Obj_InviteScrollbar;
    public GameObject Obj_Input;
}
