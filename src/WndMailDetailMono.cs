/*
 * Mail detail view: sender, title and content texts, return, read and delete buttons, and a grid
 * with a WndMailDetailItemMono entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndMailDetailMono : BaseMono
{

    public Text Txt_Sender;

    public Text Txt_Title;

    public Text Txt_Content;

    public GameObject Btn_Return;

    public GameObject Btn_Read;

    public GameObject Btn_Delete;

    public GridLayoutGroup Grid_Parents;

    public WndMailDetailItemMono Obj_Prefab;
}
