/*
 * Relation window: a title text, back and search buttons, tab toggles, an input field with a text,
 * a grid with a WndRelationItemMono entry, two panels and a red toggle object.
 */
using UnityEngine;
using 	UnityEngine.UI;
using System.Collections.Generic;

public class WndRelationMono : BaseMono
{
    public Text Txt_Title;

    public GameObject Btn_Back;

    public List<Toggle> toggleList;

    public InputField Ipt_Content;

    public Text Txt_Traslate;

    public GameObject Btn_Search;

    public GridLayoutGroup Grid_Parent;

    public WndRelationItemMono Obj_Item;

    public GameObject Obj_PanelSearch;

    public GameObject Obj_PanelScrollview;

    /// <summary>
    /// Obj_FollowerRedTog is a single window-level object, separate from the per-row
    /// Obj_NewFollower.
    /// </summary>
    public GameObject Obj_FollowerRedTog;
}
