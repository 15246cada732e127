/*
 * Hero detail view: name, description and fragment texts, a slider and symbol, a translate object,
 * close, get and arrow buttons, an anchor object, three object lists, skill widgets and a model
 * scale.
 */
using UnityEngine;
using 	UnityEngine.UI;
using System.Collections.Generic;

public class WndHeroDetailMono : BaseMono
{
    public Text heroName;
    public Text heroDes;
    public Text currentFrag;
    public Text maxFrag;
    public GameObject symbolFragObj;
    public Slider fragSlider;
    public GameObject translateObj;
    public GameObject btnClose;
    public GameObject btnGet;
    public GameObject Obj_Achors;
    public GameObject Btn_Left;
    public GameObject Btn_Right;

    /// <summary>
    /// These three lists are independent, and nothing here keeps their lengths equal.
    /// </summary>
    public List<GameObject> initHpList;
    public List<GameObject> initApList;
    public List<GameObject> initSpList;
    public Image skillIcon;
    public Text skillName;
    public Text skillDes;
    /// <summary>
    /// modelScale is a plain float with no range checked here; it is 0 in C# until assigned.
    /// </summary>
    public float modelScale;
}
