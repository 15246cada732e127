// PUN classic replacement: PhotonView and its RPCs (targets that include this client run here at once; others reach no one).
using UnityEngine;

public enum PhotonTargets { All, MasterClient }

[System.AttributeUsage(System.AttributeTargets.Method)]
public class PunRPC : System.Attribute { }

public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

/// <summary>Nothing is streamed: no other client could read it.</summary>
public class PhotonStream { }

public struct PhotonMessageInfo { }

public class PhotonView : MonoBehaviour
{
    /// <summary>Owner's actor number * 1000 + a number of its own; owner 0 is the room (scene objects).</summary>
    public int viewID;

    public object[] instantiationData { get; internal set; }

    public PhotonPlayer owner => PhotonNetwork.room?.players.Find(p => p.ID == viewID / 1000);

    public bool isMine => viewID / 1000 == PhotonNetwork.player.ID || viewID / 1000 == 0 && PhotonNetwork.isMasterClient;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (Sendable(methodName) && (target == PhotonTargets.All || PhotonNetwork.isMasterClient)) Execute(methodName, parameters);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (Sendable(methodName) && targetPlayer == PhotonNetwork.player) Execute(methodName, parameters);
    }

    private static bool Sendable(string methodName)
    {
        if (PhotonNetwork.room != null) return true;
        Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
        return false;
    }

    private void Execute(string methodName, object[] parameters)
    {
        bool found = false;
        foreach (MonoBehaviour target in GetComponents<MonoBehaviour>())
            found |= PhotonHandler.Call(target, methodName, parameters ?? new object[0], true);
        if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with [PunRPC] that takes these arguments.");
    }
}
