/*
 * Player window: a back button, a toggle list, switch and lock buttons, and four sub-panel
 * components declared in the SubPlayer files.
 */
using UnityEngine;
using System.Collections.Generic;
using 	UnityEngine.UI;

public class WndPlayerMono : BaseMono
{

    public GameObject Btn_Back;

    public List<Toggle> Toggle_List;

    /// <summary>
    /// SubPlayerMainMono has its own Btn_Switch and Btn_Lock; these fields are separate references
    /// from those.
    /// </summary>
    public GameObject Btn_Switch;

    public GameObject Btn_Lock;

    public SubPlayerRankMono Obj_Rank;

    public SubPlayerMainMono Obj_Main;

    public SubPlayerHistoryMono Obj_History;

    public SubPlayerMainListMono Obj_MainList;
}
