// Stand-in for the Unity engine: UI ScrollRect (positions only, no content layout). Not Unity's code.
namespace UnityEngine.UI
{
    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }
}
