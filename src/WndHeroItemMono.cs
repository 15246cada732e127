/*
 * One hero entry: a name, an icon, current and max fragment counts, a slider and symbol, and
 * select and mask objects. WndHeroMono, WndHeroEditMono and WndRobotMatchMono all use it as their
 * entry type.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndHeroItemMono : BaseMono
{
    public Text heroName;
    public Image heroIcon;
    public GameObject heroTranslate;
    public Text heroCurCount;
    public Text heroMaxCount;
    public Slider heroSlider;
    public GameObject heroFragSymbol;

    public GameObject Tog_Select;

    public GameObject Obj_Mask;
 
}
