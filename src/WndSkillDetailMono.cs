/*
 * Skill detail view: name, description and fragment texts, an icon, a slider, translate and symbol
 * objects, and close and get buttons.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndSkillDetailMono : BaseMono
{
    public Text skillName;
    public Image skillIcon;
    public Text skillDes;
    public Text currentFrag;
    public Text maxFrag;
    public Slider fragSlider;
    public GameObject translateObj;
    public GameObject symbolFragObj;
    public GameObject btnClose;
    public GameObject btnGet;
}
