using System.Collections;
using UnityEngine;

namespace ParagonAI
{
    /// <summary>
    /// Runs one firing cycle at a time. The cycle is cover wait, optional grenade, noise, volley,
    /// then a pause or a reload.
    /// </summary>
    public class GunScript : MonoBehaviour
    {
        public BaseScript myAIBaseScript;
        public AnimationScript animationScript;

        public AudioSource audioSource;
        public TargetScript myTargetScript; // Assigned in Awake from this object.
        private int[] enemyTeams; // Assigned once at the start of this script, used to emit noise

        public AudioClip bulletSound; // The sound the gun makes when fired
        [Range(0,1)]
        public float bulletSoundVolume = 1f; // The bulletSound volume
        public Transform bulletSpawn; // The origin point for the ray that detects our hit surface and for the bullet to actualize out of.
        public float damage = 5f; // How much damage does a bullet of this gun do on contact?
        public LayerMask layerMask; // The Layermask that our trajectory ray will detect in order to simulate where a bullet trajectory would land.
        public float flashDestroyTime = 0.3f; // How long is our bullet flash object visible for? Set to -1 if you want to simply disable the flash object and not destroy it.
        public bool isRocketLauncher; // Do we want to actualize a rocket upon firing that breaks off into a trail effect? (Major difference between RPG and Machinegun AIBehaviours)
        public GameObject secondaryFireObject; // The object we actualize upon firing that isn't the Bullet, it will be emitted from the Bullet Spawn's position.
        private bool canCurrentlyFire = true;
        public int pelletsPerShot = 1;

        [Range(0, 1)]
        public float oddsToSecondaryFire = 0.1f; // What are the odds that our gun starts firing the secondary fire object (e.g. grenade) instead of traditional cylindrilical bullets?
        public float minDistForSecondaryFire = 10f; // How far away does the target have to be for us to even fire our grenade? meters
        public float maxDistForSecondaryFire = 50f; // How far away does the target have to be for us to NOT fire a grenade? meters
        private bool canFireGrenadeAgain; // Do we want to prevent the AI from firing off more than 1 grenade in a single firing cycle?
        public bool needsLOSForSecondaryFire; // Does our secondary fire object only get fired if the AI was able to see the target?
        private Vector3 lastPosTargetSeen = Vector3.zero; // The last position of the target at any time the firing cycle detected that they had line of sight.
        private bool canThrowGrenade = true; // Is the AI allowed to throw grenades (base condition)?
        public float minTimeBetweenSecondaryFire = 4f; // How much time does our AI have in between firing, if there is any time at all (0 would be spammy, but possible!).

        public float minPauseTime = 1f; // How long is the gun paused for? (+ randomPauseTimeAdd)
        public float randomPauseTimeAdd = 2f; // How much extra time can the gun take to restart its fire cycle after a pause?
        public int minRoundsPerVolley = 1; // What is the smallest volley size we are allowed to have?
        public int maxRoundsPerVolley = 10; // What is the largest volley size we are allowed to have?
        public int minBurstsPerVolley; // Used internally, converts our minRoundsPerVolley into a value based on the shotsPerBurst
        public int maxBurstsPerVolley; // Used internally, converts our maxRoundsPerVolley into a value based on the shotsPerBurst
        public int currentRoundsPerVolley; // The remaining times to loop through this weapon's firing cycle code.
        public float rateOfFire = 2f; // ROF between non-burst shots. (e.g. What if this were a Burst-Fire weapon, this is the amt of time in seconds for the pause between tap-firing).
        public float burstFireRate = 12f; // This is the amount of shots per second our weapon fires while actively firing a burst (e.g tapping the trigger). This is a simluated weapon, despite the name "rate of fire"
        public int shotsPerBurst = 1; // How many actual AI floats do we wait for in this specific burst instance? (Makes more sense if that was confusing).

        public AudioClip reloadSound; // What reload sound plays when this firearm has reloaded.
        [Range(0,1)]
        public float reloadSoundVolume = 1f; // The reload sound's volume
        public int bulletsUntilReload = 60; // How many bullets before we completely respawn a reload sound and reset the bullets in our magazine?
        private int currentBulletsUntilReload; // How many bullets until reload?
        public float reloadTime = 2f; // Once we run out of bullets, how long do we wait until we can resume firing?

        public float inaccuracy = 1f;
        [Range(0, 90)]
        public float maxFiringAngle = 10f; // The angle in which we are allowed to fire our weapon (prevents the scenario of the AI firing while they are perpendicular and looking directly at a wall)
        [Range(0, 90)]
        public float maxSecondaryFireAngle = 40f; // The angle in which we are allowed to fire our secondary fire object (e.g. grenade) object towards our target.
        public Transform targetTransform; // The position of the engaged target NPC
        public Transform LOSTargetTransform; // The secondary position of the engaged target NPC (unused unless you are utilizing the Parts/LOSTransform prefab, which is located in Parts and is a teensy tiny bone that you can parent to your player near their shoulders, used to check if you have Line of Sight on the engaged target NPC for grenades).

        public float timeBetweenLOSChecks = 2f; // How much time in between each line of sight check for the secondary fire object (e.g. grenade).
        public LayerMask LOSLayermask; // The Layermask that will either detect the distance to the target or allow the grenade to emit towards the target.

        private bool aware = false; // Is our target active/detected?
        [HideInInspector]
        public bool isFiring = false; // Are we in our firing cycle?
        private bool isWaiting = false; // Are we in our "end fire cycle", AKA resupplying our ammo if we are out, or just pausing some fire behaviours.

        private float rayDist; //Our distance to the target NPC

        private Collider lastHitCollider; //Last collider we hit from our ray emmitted from the gun.
        private Surface lastHitSurface; //Last surface we hit from  our ray emmitted from the gun.

        private WaitForSeconds reloadTimeWFS; //Our waitforseconds time for the reload
        private WaitForSeconds timeBetweenBurstsWFS; //Our waitforseconds time for the burst fire rateOfFire

        public float coverTransitionTime = 0.4f; // This is used if our AI is going to go back-and-forth from cover and being out of cover without breaking the current firing cycle.
        public float distInFrontOfTargetAllowedForCover = 3f; // If the AI's target is sufficiently close to the barricade, should we continue our cycle like we're in the open or should we go into a cover animation?

        public float soundRadius = 7f; // If we want our gunshots to be heard this far away per-shot, we can do that!

        void Awake()
        {
            // Needs an AudioSource on the bulletSpawn object; any source assigned in the Inspector
            // is replaced here.
            audioSource = bulletSpawn.gameObject.GetComponent<AudioSource>();
            myTargetScript = GetComponent<TargetScript>();

            isFiring = false;
            isWaiting = false;

            currentBulletsUntilReload = bulletsUntilReload;

            // Integer division truncates. With shotsPerBurst 3, min 1 becomes 0 and max 10 becomes
            // 3. A shotsPerBurst of 0 throws here.
            minBurstsPerVolley = (int)minRoundsPerVolley / shotsPerBurst;
            maxBurstsPerVolley = (int)maxRoundsPerVolley / shotsPerBurst;

            // Vector3.Angle is unsigned and measured from forward, so the Inspector value is
            // treated as the whole cone. A value of 10 allows 5 degrees either side. This halving
            // runs once per Awake.
            maxFiringAngle = maxFiringAngle / 2f; //+20 and -20 = 40 total, just what we want.
            maxSecondaryFireAngle = maxSecondaryFireAngle / 2f; //+20 and -20 = 40 total, just what we want.
        }

        void Start()
        {
            // Done in Start so every Awake in the scene has already run.
            enemyTeams = myAIBaseScript.GetEnemyIDsFromTargetObj();

            // Both waits are cached once, so later changes to reloadTime or rateOfFire have no
            // effect.
            reloadTimeWFS = new WaitForSeconds(reloadTime);
            timeBetweenBurstsWFS = new WaitForSeconds(rateOfFire);
        }

        void LateUpdate()
        {
            // Aim is updated before a cycle can start. The coroutine then runs up to its first
            // yield in this same call, so the angle checks see this frame's aim.
            animationScript.rotateGunScript.UpdateRotateToAimGunS();

            // isWaiting covers the pause or reload after isFiring is cleared, so the two flags
            // together keep a second cycle from starting.
            if (aware && !isFiring && !isWaiting)
            {
                StartCoroutine(BulletFiringCycle());
            }
        }

        IEnumerator BulletFiringCycle()
        {
            // Set before any yield so the next LateUpdate cannot start a second cycle.
            isFiring = true;

            if (myAIBaseScript.inCover)
            {
                yield return new WaitForSeconds(coverTransitionTime);
            }

            // When not engaging or while meleeing no shots are fired, but the pause or reload
            // below still runs.
            if (myAIBaseScript.engaging && !myAIBaseScript.isMeleeing)
            {
                if (LOSTargetTransform != null && targetTransform != null)
                {
                    if (!Physics.Linecast(bulletSpawn.position, LOSTargetTransform.position, LOSLayermask)) //Nothing in the way, so we can see the target and try to lob a grenade.
                    {
                        // The blocked branch below aims grenades at this stored position. It stays
                        // Vector3.zero until the target has been seen once.
                        lastPosTargetSeen = targetTransform.position; //We saw the target, so it should be in this transform.

                        canFireGrenadeAgain = true; //Enable us to call the FireOneGrenade during the burst firing sequence below...

                        FireOneGrenade(); //Fire the optional secondary fire object, e.g. a grenade or flash bang!
                        canFireGrenadeAgain = true;
                    }
                    else if (!needsLOSForSecondaryFire)
                    {
                        if (canFireGrenadeAgain)
                        {
                            FireOneGrenade(); //Fire the optional secondary fire object, e.g. a grenade or flash bang!
                        }
                        canFireGrenadeAgain = true;
                    }
                }
                
                // Noise is made once per cycle, before the volley, not once per shot.
                if (soundRadius > 0) //Set this to 0 if you don't want your gun to be heard detection-wise :)
                {
                    ControllerScript.Instance.CreateSound(bulletSpawn.position, soundRadius, enemyTeams); //Create a sound level greater than our player's footsteps!
                }

                // Waiting on the nested coroutine keeps isFiring true for the whole volley.
                yield return StartCoroutine(Fire()); //Fire our bullets!
            }

            isWaiting = true;
            isFiring = false;

            // A reloadTime of 0 or less sends every cycle down the reload branch, even with ammo
            // left. With the defaults a normal pause lasts 1 to 3 seconds.
            if (currentBulletsUntilReload > 0 && reloadTime > 0)
            {
                //We still have ammo to shoot! Let's just pause for a little bit before continuing fire...
                yield return new WaitForSeconds((minPauseTime + (Random.value * randomPauseTimeAdd)));
            }
            else
            {
                if (reloadSound != null)
                {
                    audioSource.volume = reloadSoundVolume;
                    audioSource.PlayOneShot(reloadSound);
                }
                if (animationScript != null)
                {
                    animationScript.PlayReloadAnimation();
                }

                yield return reloadTimeWFS;
                currentBulletsUntilReload = bulletsUntilReload; //Reloaded!

                // After a reload the pause is between 0 and minPauseTime.
                yield return new WaitForSeconds(minPauseTime * (Random.value)); //How long do we pause after the reload?
            }

            isWaiting = false;
        }

        IEnumerator Fire()
        {
            // Random.Range with ints excludes the maximum, so 0 and 3 give 0, 1 or 2 shots. The
            // count is capped by the ammo left. A result of 0 fires nothing this cycle.
            currentRoundsPerVolley = Mathf.Min(Random.Range(minBurstsPerVolley, maxBurstsPerVolley), currentBulletsUntilReload);

            while (currentRoundsPerVolley > 0 && enabled)
            {
                //There is a target AND we can currently fire AND are we free of LOS obstructions?
                if (targetTransform && canCurrentlyFire && !Physics.Linecast(myTargetScript.eyeTransform.position, targetTransform.position, LOSLayermask))
                {
                    FireOneShot();
                    currentRoundsPerVolley--;
                }
                else
                {
                    yield break; // Exit our entire routine because the target isn't there or blocked to our view.
                }

                //Time in-between each round of the burst.
                if (currentRoundsPerVolley > 0)
                {
                    // No wait after the last shot, so the pause or reload starts at once.
                    yield return timeBetweenBurstsWFS;
                }
            }
        }

        void FireOneShot()
        {
            if (targetTransform)
            {
                // Ammo is spent whether or not the ray hits anything.
                currentBulletsUntilReload--;
                // True when the target lies inside the half-angle cone. Such shots aim at the
                // target offset by up to 1 m. Other shots go straight along the muzzle.
                bool inaccuratePosition = Vector3.Angle(bulletSpawn.forward, targetTransform.position - bulletSpawn.position) < maxFiringAngle;
                Vector3 direction;

                if (inaccuratePosition) //Prevent it from shooting absurd shots where there's something in the way but we actually are totally free to shoot... still...?
                {
                    direction = ((targetTransform.position + Random.insideUnitSphere) - bulletSpawn.position).normalized; //The spread of our bullets
                }
                else
                {
                    direction = bulletSpawn.forward; //No spread...
                }
                Ray ray = new Ray(bulletSpawn.position, direction);
                RaycastHit hit;

                // Hits beyond 1000 m count as misses.
                if (Physics.Raycast(ray, out hit, 1000f, layerMask))
                {

                    SurfaceType surfaceMaterial; //We're going to assign this value from our hit collider's surface, so we can't use = SurfaceType.None in case our hit object is missing a surface.
                    bool playEffects = true;

                    // lastHitCollider is only stored together with a Surface, so this branch
                    // always has one. A hit collider is never null, so the first hit always takes
                    // the other branch.
                    if (hit.collider == lastHitCollider) //If we hit the same surface as the entire duration of this routine, there's no need for a GetComponent call or anything, we'll be able to reference the last surface since no other surfaces were hit up until now...
                    {
                        surfaceMaterial = lastHitSurface.GetSurface();

                        if (lastHitSurface.damageBase != null)
                        {
                            // The direction passed points from the hit point back to the shooter.
                            lastHitSurface.damageBase.ApplyDamage(damage, transform.position - hit.point, transform.position, transform, false, false);
                            // Damageable surfaces still get a mark below, but without its effects.
                            playEffects = false;
                        }
                    }
                    else //Otherwise, collect the material for the bullet marks and animation.
                    {
                        Surface tmp = hit.collider.GetComponent<Surface>();

                        if (tmp != null) //If there is a component, assign it as the last components and last collider...
                        {
                            lastHitSurface = tmp;
                            lastHitCollider = hit.collider;
                            surfaceMaterial = lastHitSurface.GetSurface();

                            if (tmp.damageBase != null)
                            {
                                tmp.damageBase.ApplyDamage(damage, transform.position - hit.point, transform.position, transform, false, false);
                                playEffects = false;
                            }
                        }
                        else //It's not a proper surface
                        {
                            // Colliders without a Surface take no damage and are marked as
                            // concrete.
                            surfaceMaterial = SurfaceType.Concrete; //Default surface type
                        }
                    }

                    // The player gets health damage and no bullet mark.
                    if (hit.collider == GameMgr.Instance.playerCol)
                    {
                        MoveController.Instance.healthController.BulletDamage(damage, transform.position - GameMgr.Instance.playerCol.transform.position);
                    }
                    else
                    {
                        BulletMarkManager.Instance.GetBulletMark(surfaceMaterial, hit.point, Quaternion.FromToRotation(Vector3.up, hit.normal), hit.transform, playEffects);
                    }

                    // The fourth argument scales with hit distance. A hit at 50 m passes 0.5.
                    BulletPool.Instance.GetBullet(bulletSpawn.position, direction, hit.point, hit.distance * 0.01f, true);
                }
                else
                {
                    BulletPool.Instance.GetBullet(bulletSpawn.position, direction, Vector3.zero, 1f, false);
                }

                audioSource.volume = bulletSoundVolume;
                audioSource.PlayOneShot(bulletSound);

                if (animationScript != null)
                {
                    animationScript.PlayFiringAnimation();
                }
            }
        }

        void FireOneGrenade()
        {
            // Compared against the halved angle, so the default 40 allows 20 degrees either side.
            if (Random.value < oddsToSecondaryFire && canThrowGrenade && Vector3.Angle(bulletSpawn.forward, (lastPosTargetSeen - bulletSpawn.position)) < maxSecondaryFireAngle)
            {
                float curDist = Vector3.Distance(lastPosTargetSeen, bulletSpawn.position);

                // Strict bounds, so targets at exactly 10 or 50 m get no grenade.
                if (curDist < maxDistForSecondaryFire && curDist > minDistForSecondaryFire)
                {
                    canFireGrenadeAgain = false;

                    // Blocks further grenades for minTimeBetweenSecondaryFire seconds, even if the
                    // pooled object has no GrenadeScript.
                    StartCoroutine(SetTimeUntilNextGrenade());

                    GameObject newGO = PoolManager.Instance.GetObject("GrenadeEnemy");
                    // Position and rotation are set before SetActive, so anything run on enable
                    // sees the muzzle pose.
                    newGO.transform.position = bulletSpawn.position;
                    newGO.transform.LookAt(lastPosTargetSeen);

                    GrenadeScript tmp = newGO.GetComponent<GrenadeScript>();

                    if (tmp != null)
                    {
                        tmp.gameObject.SetActive(true);
                        tmp.SetTarget(lastPosTargetSeen);
                    }
                }
            }
        }

        /// <summary>
        /// A running volley stops at its next shot, because the target check fails. The pause or
        /// reload still completes.
        /// </summary>
        public void EndEngage()
        {
            targetTransform = null;
            aware = false;
        }

        public void AssignTarget(Transform newTarget, Transform newLOSTarget) //For external scripts to assign our firearm who they should target status-wise, and who they should check for line of sight on if the weapon is equipped with a Grenade or anything else that's not a regular bullet!
        {
            targetTransform = newTarget;
            LOSTargetTransform = newLOSTarget;
            // The next LateUpdate starts a cycle if none is running.
            aware = true;
        }

        /// <summary>
        /// Turning firing off ends the current volley at its next shot but does not stop new cycles
        /// from starting.
        /// </summary>
        public void SetCanCurrentlyFire(bool b)
        {
            canCurrentlyFire = b;
        }

        IEnumerator SetTimeUntilNextGrenade()
        {
            canThrowGrenade = false;

            yield return new WaitForSeconds(minTimeBetweenSecondaryFire);

            canThrowGrenade = true;
        }
    }
}
