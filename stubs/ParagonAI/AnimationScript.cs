// Stand-in for the ParagonAI asset: the AI's animation hooks and gun aiming. Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class AnimationScript : MonoBehaviour
    {
        public GunScript gunScript;
        public Animator animator; // Optional; gets the Reload and Fire triggers.
        public RotateGunScript rotateGunScript;

        void Awake()
        {
            if (gunScript == null)
            {
                gunScript = GetComponentInChildren<GunScript>();
            }
            if (animator == null)
            {
                animator = GetComponentInChildren<Animator>();
            }
            rotateGunScript = new RotateGunScript(this);
        }

        public void PlayReloadAnimation()
        {
            if (animator != null)
            {
                animator.SetTrigger("Reload");
            }
        }

        public void PlayFiringAnimation()
        {
            if (animator != null)
            {
                animator.SetTrigger("Fire");
            }
        }
    }
}
