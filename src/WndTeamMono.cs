/*
 * Holds the team window's references: category tabs, the friend and chat grids with their row
 * prefabs, chat input and scrollbar, action buttons and team slots, with no logic.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 组队界面
/// </summary>
public class WndTeamMono : BaseMono
{
    public List<teamToggleInfo> toggleList;
    public GameObject friendGrid;
    /// <summary>
    /// Typed as the friend-row component, so rows built from it expose those fields directly.
    /// </summary>
    public WndTeamFriendItemMono friendPrefab;
    public GameObject chatGrid;
    public WndChatItemMono chatPrefab;
    /// <summary>
    /// Scrollbar of the chat area, kept separate from the chatGrid object.
    /// </summary>
    public Scrollbar Obj_ChatScrollbar;
    public InputField chatInput;
    public GameObject backBtn;
    public GameObject sendBtn;
    public GameObject fightBtn;
    public GameObject Btn_Invite;
    public GameObject Btn_InviteDisable;
    public Text Txt_Invite;
    /// <summary>队伍槽位（固定个数）</summary>
    public List<WndTeamItemMono> teamList;
    /// <summary>槽位中英雄模型的缩放</summary>
    public float modelScale = 1f;
}
