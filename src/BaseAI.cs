/*
 * Gives a player a NavMeshAgent: Init stores the PlayerCtrl, adds the agent to that player's
 * GameObject rather than this one, and leaves the agent stopped.
 */
using UnityEngine;
using UnityEngine.AI;
public class BaseAI : MonoBehaviour
{
    /// <summary>
    /// NavMesh组件
    /// </summary>
    public NavMeshAgent nMA;
    /// <summary>
    /// 控制单位
    /// </summary>
    public PlayerCtrl playerCtrl;
    public void Init(PlayerCtrl _playerCtrl)
    {
        playerCtrl = _playerCtrl;
        nMA = playerCtrl.gameObject.AddComponent<NavMeshAgent>();
        nMA.isStopped = true;
    }

    void Update()
    {
    }
}
