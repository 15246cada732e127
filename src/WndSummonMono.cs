/*
 * Holds the summon window's gold, crystal and back buttons, gold text and animation object, with
 * no logic.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 召唤界面
/// </summary>
public class WndSummonMono : BaseMono
{
    public GameObject Btn_GoldSummon;
    public GameObject Btn__GoldSummon1;
    public GameObject Btn_CrystalSummon;
    public GameObject Btn_Back;
    public Text Txt_Gold;
    public GameObject Obj_Anim;
}
