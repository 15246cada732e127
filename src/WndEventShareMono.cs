/*
 * Keeps a single share button; WndEventMono holds it as ShareMono.
 */
using UnityEngine;

public class WndEventShareMono : BaseMono
{

    public GameObject Btn_Share;
}
