// Stand-in for the Unity engine: Screen and SleepTimeout. Not Unity's code.
namespace UnityEngine
{
    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
