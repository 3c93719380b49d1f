// Stand-in for the ParagonAI asset: a hit surface (material, damage receiver). Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class Surface : MonoBehaviour
    {
        public SurfaceType surfaceType;
        public DamageBase damageBase;

        public SurfaceType GetSurface()
        {
            return surfaceType;
        }
    }
}
