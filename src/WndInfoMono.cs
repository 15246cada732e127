/*
 * Profile editing: name and sign input fields, each beside a text, two toggles named Man and
 * Women, and back and save buttons.
 */
using UnityEngine;
using 	UnityEngine.UI;

public class WndInfoMono : BaseMono
{
    public InputField Ipt_Name;
    public Text Txt_Name;

    public InputField Ipt_Sign;
    public Text Txt_Sin;

    public Toggle  Tog_Man;
    public Toggle  Tog_Women;

    public GameObject Btn_Back;

    public GameObject Btn_Save;
}
