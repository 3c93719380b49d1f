// Stand-in for the Unity engine: CanvasGroup. Not Unity's code.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    }
}
