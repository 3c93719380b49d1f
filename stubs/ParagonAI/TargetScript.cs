// Stand-in for the ParagonAI asset: a targetable team member (team ids, eye, registry entry). Not the asset's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ParagonAI
{
    public class TargetScript : MonoBehaviour
    {
        public int myTeamID;
        public int[] enemyTeamsIDs = new int[0];
        public Transform eyeTransform; // Defaults to this transform.
        public Transform myLOSTarget; // Defaults to this transform.

        // The registered targets whose team is an enemy team, in registration order.
        public List<TargetScript> enemyTargets
        {
            get
            {
                List<TargetScript> list = new List<TargetScript>();
                if (ControllerScript.Instance == null)
                {
                    return list;
                }
                foreach (TargetScript t in ControllerScript.Instance.targets)
                {
                    if (t != null && t != this && Array.IndexOf(enemyTeamsIDs, t.myTeamID) >= 0)
                    {
                        list.Add(t);
                    }
                }
                return list;
            }
        }

        void Awake()
        {
            if (eyeTransform == null)
            {
                eyeTransform = transform;
            }
            if (myLOSTarget == null)
            {
                myLOSTarget = transform;
            }
        }

        void Start()
        {
            // AIs register themselves; the player is registered by the game through RegisterID.
            if (GetComponent<BaseScript>() != null)
            {
                RegisterID();
            }
        }

        public void RegisterID()
        {
            ControllerScript.Instance.Register(this);
        }

        // Noticing needs no memory here: SetMyTarget on the BaseScript engages.
        public void NoticeATarget(TargetScript target)
        {
        }

        void OnDestroy()
        {
            if (ControllerScript.Instance != null)
            {
                ControllerScript.Instance.Unregister(this);
            }
        }
    }
}
