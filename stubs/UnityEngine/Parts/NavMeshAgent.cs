// Stand-in for the Unity engine: NavMeshAgent, straight-line movement with no navmesh. Not Unity's code.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        bool m_HasPath;
        Vector3 m_Destination;

        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool hasPath => m_HasPath;
        public Vector3 destination { get => m_HasPath ? m_Destination : transform.position; set => SetDestination(value); }
        public float remainingDistance => m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void Resume() { isStopped = false; }
        public void Stop() { isStopped = true; }

        void Update()
        {
            if (!m_HasPath || isStopped) return;
            float left = remainingDistance - stoppingDistance;
            if (left <= 0f) return;
            transform.position = Vector3.MoveTowards(transform.position, m_Destination, Mathf.Min(speed * Time.deltaTime, left));
        }
    }
}
