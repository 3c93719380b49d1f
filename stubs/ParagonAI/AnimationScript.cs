// Stand-in for the ParagonAI asset: the AI's animation hooks and gun aiming. Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class AnimationScript : MonoBehaviour
    {
        public GunScript gunScript;
        public RotateGunScript rotateGunScript;

        void Awake()
        {
            rotateGunScript = new RotateGunScript(this);
        }

        // No animation here: the reload and the shot play nothing.
        public void PlayReloadAnimation()
        {
        }

        public void PlayFiringAnimation()
        {
        }
    }
}
