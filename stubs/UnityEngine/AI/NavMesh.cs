// Stand-in for UnityEngine.AI: no navigation is computed. The whole world counts as navigable, so
// an enabled agent is on the mesh and any point samples to itself; agents keep what is set.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination { get; set; }
        public bool isStopped { get; set; }
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float stoppingDistance { get; set; }
        public float baseOffset { get; set; }
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public Vector3 nextPosition { get; set; }
        /// <summary>
        /// Always zero in this stub, unlike Unity, where it points along the computed path toward
        /// the destination.
        /// </summary>
        public Vector3 desiredVelocity { get { return Vector3.zero; } }
        public Vector3 velocity { get; set; }
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        /// <summary>
        /// Straight-line distance in this stub, while Unity measures what remains along the path.
        /// </summary>
        public float remainingDistance { get { return Vector3.Distance(transform.position, destination); } }

        public bool SetDestination(Vector3 target) { destination = target; return true; }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            nextPosition = newPosition;
            return true;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}
