// Stand-in for Unity's NavMeshAgent: no navigation mesh; each frame, while enabled and not
// stopped, it moves its transform straight toward the destination at its speed. Disabling it
// drops its path, as in Unity.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        public bool isStopped;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal override void Disabled() => hasPath = false;

        public void Stop() => isStopped = true;
        public void Resume() => isStopped = false;

        internal override void Tick()
        {
            if (!hasPath || isStopped) return;
            float distance = Vector3.Distance(destination, transform.position), step = speed * Time.deltaTime;
            transform.position = distance <= step ? destination : transform.position + (destination - transform.position) * (step / distance);
        }
    }
}
