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

        public void SetMyTarget(Transform target, Transform losTarget)
        {
            engaging = true;
            targetTransform = target;
            gunScript.AssignTarget(target, losTarget);
        }

        public int[] GetEnemyIDsFromTargetObj()
        {
            return myTargetScript.enemyTeamsIDs;
        }
    }
}
