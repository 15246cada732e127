/*
 * Pairs a grid with a SubSeasonMono entry; SubPlayerHistoryMono holds it as seasonMono.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubSubPlayerHistorySeasonMono : BaseMono
{
    public GridLayoutGroup Grid_Parent;

    public SubSeasonMono Obj_Prefabs;
}
