/*
 * Holds an icon and a toggle object; WndIconMono uses it as Obj_Item.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndIconItemMono : BaseMono
{

    public Image Icon;

    public GameObject Obj_Toggle;
}
