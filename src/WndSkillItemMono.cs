/*
 * One skill entry with the same fields as WndHeroItemMono, minus Tog_Select.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndSkillItemMono : BaseMono
{
    public Text skillName;
    public Image skillIcon;
    public GameObject skillTranslate;
    public Text skillCurCount;
    public Text skillMaxCount;
    public Slider skillSlider;
    public GameObject skillFragSymbol;

    public GameObject Obj_Mask;
}
