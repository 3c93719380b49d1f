// Stand-in for the ParagonAI asset: the rotate-to-aim part of the AnimationScript. Not the asset's code.
namespace ParagonAI
{
    public class RotateGunScript
    {
        public AnimationScript animationScript;

        public RotateGunScript(AnimationScript animationScript)
        {
            this.animationScript = animationScript;
        }

        // Points the gun's bulletSpawn at the gun's target, if it has one.
        public void UpdateRotateToAimGunS()
        {
            GunScript gun = animationScript.gunScript;
            if (gun.targetTransform != null)
            {
                gun.bulletSpawn.LookAt(gun.targetTransform.position);
            }
        }
    }
}
