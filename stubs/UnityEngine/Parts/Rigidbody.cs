// Stand-in for the Unity engine: Rigidbody (state only, no simulation). Not Unity's code.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
    }
}
