// Stand-in for the ParagonAI asset: the base of custom AI behaviours (hooks only). Not the asset's code.
using UnityEngine;

namespace ParagonAI
{
    public class CustomAIBehaviour : MonoBehaviour
    {
        public virtual void Initiate()
        {
        }

        public virtual void AICycle()
        {
        }

        public virtual void EachFrame()
        {
        }

        public virtual void OnEndBehaviour()
        {
        }
    }
}
