// Stand-in for the ParagonAI asset: the scene controller (target registry, AI noise). Not the asset's code.
using System.Collections.Generic;
using UnityEngine;

namespace ParagonAI
{
    public class ControllerScript : MonoBehaviour
    {
        public static ControllerScript Instance;

        public List<TargetScript> targets = new List<TargetScript>();

        void Awake()
        {
            Instance = this;
        }

        public void Register(TargetScript target)
        {
            if (!targets.Contains(target))
            {
                targets.Add(target);
            }
        }

        public void Unregister(TargetScript target)
        {
            targets.Remove(target);
        }

        // No AI here reacts to noise.
        public void CreateSound(Vector3 position, float radius, int[] teams)
        {
        }
    }
}
