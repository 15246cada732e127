/*
 * Holds close and confirm buttons, a grid and a WndIconItemMono entry.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndIconMono : BaseMono
{
    public GameObject Btn_Close;
    public GameObject Btn_Confirm;

    public WndIconItemMono Obj_Item;
    public UnityEngine.UI.GridLayoutGroup Grid_Parents;
}
