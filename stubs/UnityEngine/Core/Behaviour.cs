// Stand-in for the Unity engine: Behaviour, a component that can be enabled and disabled. Not Unity's code.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Engine.EnabledChanged(this);
            }
        }
        internal override bool IsOn => enabledFlag;
    }
}
