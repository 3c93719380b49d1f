// Stand-in for the ParagonAI asset: the AI's health (first-hit callback, death event, destroy). Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class HealthScript : DamageBase
    {
        public float health = 100f;
        public BaseScript myAIBaseScript;
        public System.Action onDamage; // Runs on the first hit, then is cleared.

        private bool dead;

        public override void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
        {
            if (dead)
            {
                return;
            }
            health -= damage;

            if (onDamage != null)
            {
                System.Action handler = onDamage;
                onDamage = null;
                handler();
            }

            if (health <= 0)
            {
                dead = true;
                if (myAIBaseScript.AiDeth != null)
                {
                    myAIBaseScript.AiDeth(isPlayer, myAIBaseScript.myTargetScript.myTeamID);
                }
                Destroy(gameObject);
            }
        }
    }
}
