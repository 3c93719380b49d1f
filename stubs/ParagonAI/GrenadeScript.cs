// Stand-in for the ParagonAI asset: a thrown grenade (flies to its target point). Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class GrenadeScript : MonoBehaviour
    {
        public float speed = 10f;
        public Vector3 target;
        private bool hasTarget;

        public void SetTarget(Vector3 newTarget)
        {
            target = newTarget;
            hasTarget = true;
        }

        void Update()
        {
            if (hasTarget)
            {
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            }
        }
    }
}
