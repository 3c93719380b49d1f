// Stand-in for the ParagonAI asset: a hit surface (material, damage receiver). Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class Surface : MonoBehaviour
    {
        public SurfaceType surfaceType = SurfaceType.Concrete;
        public DamageBase damageBase; // Defaults to a DamageBase on this object.

        void Awake()
        {
            if (damageBase == null)
            {
                damageBase = GetComponent<DamageBase>();
            }
        }

        public SurfaceType GetSurface()
        {
            return surfaceType;
        }
    }
}
