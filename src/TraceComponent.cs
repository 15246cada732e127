/*
 * Expanding search sphere for a TraceSystem. BeginTrace grows it from zero to scale 20 over one
 * second with DOTween. The first enemy player it touches, checked on the caster's owning client,
 * stops the growth, disables the collider, shrinks it to zero and goes to
 * targetTS.BeginFollowPlayer.
 */
using UnityEngine;
using DG.Tweening;

public class TraceComponent : MonoBehaviour {

    bool needTrace = false;
    TraceSystem targetTS;
    PlayerCtrl fromPC;
    Tweener myTweener;

    public void BeginTrace(TraceSystem ts, PlayerCtrl pc)
    {
        fromPC = pc;
        transform.localScale = Vector3.zero;
        targetTS = ts;
        needTrace = true;
        myTweener = this.transform.DOScale(Vector3.one * 20, 1f);
    }

    void OnTriggerEnter(Collider other)
    {
        if (!needTrace)
        {
            return;
        }
        if (other.gameObject != null)
        {
            if (other.tag == "Player")
            {
                PlayerCtrl pc = other.gameObject.GetComponent<PlayerCtrl>();
                if (pc != null && fromPC.photonView.isMine && fromPC.SideID != pc.SideID)
                {
                    DebugGame.Log("找到玩家",DebugColor.Null);
                    // Cleared so only one player is handed over per BeginTrace.
                    needTrace = false;
                    if(myTweener!=null && myTweener.IsPlaying())
                    {
                        myTweener.Kill();
                    }
                    transform.GetComponent<SphereCollider>().enabled = false;
                    transform.localScale = Vector3.zero;
                    targetTS.BeginFollowPlayer(pc);
                }
            }
        }
    }
}
