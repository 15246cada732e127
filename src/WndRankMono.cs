/*
 * Ranking window: a close button, two toggle lists, each with a title object list, a grid with a
 * WndRankItemMono entry, and three title objects.
 */
using UnityEngine;
using System.Collections.Generic;
using 	UnityEngine.UI;

public class WndRankMono : BaseMono
{
    public GameObject Btn_Close;
    /// <summary>
    /// The toggle lists and title lists are separate, and no code here keeps each pair the same
    /// length.
    /// </summary>
    public List<Toggle> Tog_RankTypeList;
    public List<Toggle> Tog_RankTimeTypeList;
    public List<GameObject> Obj_RankTitleList;
    public List<GameObject> Obj_RankTimeTitleList;

    public GridLayoutGroup Grid_Parents;

    public WndRankItemMono Obj_prefabs;

    public GameObject Obj_TitleWinIncrease;

    public GameObject Obj_TitleFollowerIncrease;

    public GameObject Obj_TitleLikeIncrease;

}
