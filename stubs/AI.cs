// Stand-in for UnityEngine.AI: the NavMeshAgent type, which the scripts name and never call.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
    }
}
