// Stand-in for the Unity engine: navigation without a navigation mesh; a path is the straight line from start to end.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus { PathComplete, PathInvalid }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
        public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            path.status = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public class NavMeshAgent : Behaviour // moves only through Move and Warp: the program steers it
    {
        public Vector3 destination { get; private set; }
        public NavMeshPath path = new NavMeshPath();
        public float remainingDistance => Vector3.Distance(transform.position, destination);

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            path = new NavMeshPath();
            return CalculatePath(target, path);
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) => NavMesh.CalculatePath(transform.position, targetPosition, NavMesh.AllAreas, path);
        public void Warp(Vector3 newPosition) => transform.position = newPosition;
        public void Move(Vector3 offset) => transform.position += offset;
    }
}
