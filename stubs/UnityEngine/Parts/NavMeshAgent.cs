// Stand-in for the Unity engine: NavMeshAgent, straight-line movement with no navmesh. Not Unity's code.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        bool m_HasPath;
        bool m_Stopped;
        Vector3 m_Destination;

        public float speed { get; set; } = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void Resume() { m_Stopped = false; }

        void Update()
        {
            if (!m_HasPath || m_Stopped) return;
            transform.position = Vector3.MoveTowards(transform.position, m_Destination, speed * Time.deltaTime);
        }
    }
}
