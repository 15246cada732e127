/*
 * Holds one text field for hint content.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndHintMono : BaseMono
{
    public Text Txt_HintContent;
}
