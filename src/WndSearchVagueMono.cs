/*
 * Holds a grid, a WndSearchVagueItemMono entry and a close button.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndSearchVagueMono : BaseMono
{
    public GridLayoutGroup Grid_Parents;

    public WndSearchVagueItemMono Obj_Item;

    public GameObject Btn_Close;

}
