/*
 * Pairs a grid with a SubRankPointMono entry; SubPlayerHistoryMono holds it as matchMono.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubSubPlayerHistoryMatchMono : BaseMono
{
    public GridLayoutGroup Grid_Parents;
    public SubRankPointMono obj_Prefabs;
}
