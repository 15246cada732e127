/*
 * Gathers the widgets of a paged list view: buttons, like-count and page texts, a grid, an entry
 * component and a no-tips object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubPlayerMainListMono : BaseMono
{
    public GameObject Btn_Like;

    public Text Txt_Symbol;

    public GameObject Btn_Left;

    public GameObject Btn_Right;

    public GridLayoutGroup Grid_Parents;

    /// <summary>
    /// Typed as SubPlayerMainListItemMono rather than as a plain GameObject.
    /// </summary>
    public SubPlayerMainListItemMono Prefabs;

    public GameObject Btn_SendLike;

    public Text Txt_LikeCount;

    public Text Txt_CurPage;

    public Text Txt_MaxPage;

    public GameObject Obj_NoTips;
}
