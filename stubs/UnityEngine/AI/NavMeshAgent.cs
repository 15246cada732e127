// Engine stand-in: NavMeshAgent; the project only adds it and stops it, so it keeps that flag.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public bool isStopped { get; set; }
    }
}
