using UnityEngine;
using UnityEngine.AI;

namespace ParagonAI
{
    /// <summary>
    /// This is a copy of the CustomAIBehaviourTemplate, stuffed with comments explaining what everything does in detail!
    /// </summary>
    public class CustomAIBehaviourTemplate : CustomAIBehaviour
    {
        /// <summary>
        /// Apart from the base call every override here is empty, so this class adds no behaviour
        /// of its own and only shows where each piece of a custom behaviour goes.
        /// </summary>
        public override void Initiate() // This function is the first part of our Custom AI Behaviour. It is ran once each time the Custom AIBehaviour is activated (as dictated by the EachFrame function).
        {
            base.Initiate(); // This is what's known as a virtual function that is carried up from the parent class "CustomAIBehaviour". There must be a base.Initiate() in each Custom AIBehaviour.
        }

        public override void AICycle() // This function is the second part of our Custom AI Behaviour and is a loop that is run every frame while our AIBehaviour is active.
        {

        }

        /// <summary>
        /// Since this check is empty, nothing here ever switches the AI into this behaviour, and
        /// the other hooks only matter once code is added.
        /// </summary>
        public override void EachFrame() // This function is ran to check if our AI should start using this AIBehaviour.
        {

        }

        public override void OnEndBehaviour() // This function is permitted to be empty, but is ran a variety of times when your AI is going to change behaviours so you can clean-up any sounds/components accordingly.
        {
            //For example you may want to have the previous behaviour's AnimationType = null or disable the last sound we played.
        }
    }
}
