// Stand-in for the Unity engine: Rigidbody (state only, no simulation). Not Unity's code.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }

        // A continuous force over one default physics step (0.02 s).
        public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }
    }
}
