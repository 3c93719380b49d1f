/*
 * Drives a hostage that stands up and follows the player once the player touches it. Update walks
 * it toward the player while it is farther than range and stops it inside range. Damage lowers hp;
 * when hp drops below zero, the animator stops, the rigidbodies stop being kinematic so the body
 * falls, and Dethed fires.
 */
using ParagonAI;
using UnityEngine;
using UnityEngine.AI;

public class Hostage : DamageBase
{
    public System.Action Dethed;

    public System.Action OnRescueHostage;
    public Animator ani;
    public NavMeshAgent agent;
    public Rigidbody[] rigs;

    public bool secure;

    [HideInInspector]
    public Transform player;

    public float hp = 100;

    public float range = 5;

    float speed;

    void Start()
    {
        // Squared once so Update can compare against sqrMagnitude without a square root: range 5
        // becomes 25.
        range *= range;
    }

  
    void Update()
    {
        if (secure)
        {
            if ((player.position - transform.position).sqrMagnitude > range)
            {
                // speed remembers the last setting, so the Walk or Idle trigger fires only when
                // the speed changes, not on every frame.
                if (speed != 3)
                {
                    speed = 3;
                    ani.SetTrigger("Walk");
                    agent.speed = 3;
                }
                agent.SetDestination(player.position);
                agent.Resume();
            }
            else
            {
                if (speed != 0)
                {
                    speed = 0;
                    ani.SetTrigger("Idle");
                    agent.speed = 0;
                }
            }
           
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" && !secure)
        {
            secure = true;
            ani.SetTrigger("Up");
            OnRescueHostage();
        }
    }

    public override void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
    {
        // Death triggers only below zero, so exactly 0 hp survives. Later hits after death do
        // nothing.
        if (hp < 0) return;
        hp -= damage;
        if (hp < 0)
        {
            ani.enabled = false;
            for (int i = 0; i < rigs.Length; i++)
            {
                rigs[i].isKinematic = false;
            }
            Dethed();
        }
    }

}
