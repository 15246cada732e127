/*
 * Requests the next guid step from MgrGuid when a player entering this trigger passes the checks
 * below; leaving the trigger does nothing.
 */
using UnityEngine;

public class SingleGuidSystem : MonoBehaviour
{

    MeshRenderer guidMR;

    void Awake()
    {
        guidMR = GetComponent<MeshRenderer>();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            PlayerCtrl pc = other.GetComponent<PlayerCtrl>();
            // Requires a locally owned player, the listener's IsOpenGuid flag, and both UserInfo
            // flags equal to 1.
            if (pc.photonView.isMine && MyIOPhotonListener.instance.IsOpenGuid && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.IsOpenGuid == 1 && BaseMgrSingleton<MgrLogin>.Instance.UserInfo.InGuidLargeLevel == 1)
            {
                BaseMgrSingleton<MgrGuid>.Instance.ReqGuidForNext();
            }
        }
    }
    void OnTriggerExit(Collider other)
    {
    }
}
