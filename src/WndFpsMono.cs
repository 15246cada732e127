/*
 * FPS and ping displays: value and unit texts for each, plus six color values.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndFpsMono : BaseMono
{
    public Text Txt_FpsValue;

    public Text Txt_PingValue;

    public Text Txt_FpsUnit;

    public Text Txt_PingUnit;

    /// <summary>
    /// The colors are stored values, not references, and nothing in this class chooses among them.
    /// </summary>
    public Color Col_FpsBelow30;

    public Color Col_FpsBetween4560;

    public Color Col_FpsBetween3045;

    public Color Col_PingBelow100;

    public Color Col_PingBetween100200;

    public Color Col_PingUp200;
}
