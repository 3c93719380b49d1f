// Stand-in for the ParagonAI asset: the AI's base script (parts, speeds, target, death event). Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class BaseScript : MonoBehaviour
    {
        public HealthScript healthScript;
        public GunScript gunScript;
        public TargetScript myTargetScript;
        public AnimationScript animationScript;

        public float maxSpeed = 3f;
        public float alertSpeed = 2f;
        public float idleSpeed = 1f;

        public Transform targetTransform;
        public Transform keyTransform;
        public AIType myAIType;
        public IdleBehaviour myIdleBehaviour;

        public bool inCover;
        public bool engaging;
        public bool isMeleeing;

        public OnAIDeth AiDeth; // Raised once by the HealthScript when this AI dies.

        void Awake()
        {
            if (healthScript == null)
            {
                healthScript = GetComponent<HealthScript>();
            }
            if (gunScript == null)
            {
                gunScript = GetComponentInChildren<GunScript>();
            }
            if (myTargetScript == null)
            {
                myTargetScript = GetComponent<TargetScript>();
            }
            if (animationScript == null)
            {
                animationScript = GetComponentInChildren<AnimationScript>();
            }
            if (healthScript != null && healthScript.myAIBaseScript == null)
            {
                healthScript.myAIBaseScript = this;
            }
            if (gunScript != null)
            {
                if (gunScript.myAIBaseScript == null)
                {
                    gunScript.myAIBaseScript = this;
                }
                if (gunScript.animationScript == null)
                {
                    gunScript.animationScript = animationScript;
                }
            }
        }

        public void SetMyTarget(Transform target, Transform losTarget)
        {
            engaging = true;
            targetTransform = target;
            if (gunScript != null)
            {
                gunScript.AssignTarget(target, losTarget);
            }
        }

        public int[] GetEnemyIDsFromTargetObj()
        {
            if (myTargetScript == null)
            {
                myTargetScript = GetComponent<TargetScript>();
            }
            return myTargetScript != null ? myTargetScript.enemyTeamsIDs : new int[0];
        }
    }
}
