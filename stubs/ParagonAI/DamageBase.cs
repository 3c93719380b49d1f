// Stand-in for the ParagonAI asset: the base of anything that takes damage. Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class DamageBase : MonoBehaviour
    {
        public virtual void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
        {
        }
    }
}
