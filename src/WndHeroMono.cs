/*
 * Holds a WndHeroItemMono prefab, a grid object and a list of heroToggleInfo records.
 */
using UnityEngine;
using System.Collections.Generic;

public class WndHeroMono : BaseMono
{
    public WndHeroItemMono prefab;
    public GameObject grid;
    public List<heroToggleInfo> toggleList;
}

/// <summary>
/// Marked Serializable so the records in toggleList are serialized along with the component.
/// </summary>
[System.Serializable]
public class heroToggleInfo
{
    public HeroToggleType heroType;
    public GameObject Obj;
    public GameObject toggleObj;
    public GameObject toggleImg;
}
