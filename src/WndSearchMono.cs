/*
 * Holds the two search panels, accurate and vague.
 */
using UnityEngine;

public class WndSearchMono : BaseMono
{
    public WndSearchAccurateMono accurateMono;
    public WndSearchVagueMono VagueMono;
}
