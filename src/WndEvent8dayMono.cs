/*
 * Keeps a list of WndEvent8dayItemMono entries; WndEventMono holds it as EightDayMono.
 */
using UnityEngine;
using System.Collections.Generic;

public class WndEvent8dayMono : BaseMono
{
    public List<WndEvent8dayItemMono> itemList; 
}
