/*
 * Holds delete-all and return buttons, a title text, and a grid with a WndMailItemMono entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndMailMono : BaseMono
{

    public GameObject Btn_DelectAll;

    public GameObject Btn_Return;

    public GridLayoutGroup Grid_Parent;

    public Text Txt_Title;

    public WndMailItemMono Obj_MailItem;
}
