/*
 * Reward window: a grid with a WndRewardItemMono entry, a close button, four objects and an
 * animation time.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndRewardMono : BaseMono
{
    public UnityEngine.UI.GridLayoutGroup Grid_Parents;

    public GameObject Btn_Close;

    public WndRewardItemMono Obj_Item;

    public GameObject Obj_RewardParents;

    public GameObject Obj_Bg;

    public GameObject Obj_ModelParents;

    public GameObject OBJ_Model;

    /// <summary>
    /// AnimTime is a plain float with no unit stated here; it is 0 until assigned.
    /// </summary>
    public float AnimTime;
}
