/*
 * Holds cancel and reconnect button objects.
 */
using 	UnityEngine;

public class WndReConnectMono : BaseMono
{
    public GameObject btnCancel;
    public GameObject btnReconnect;
}
