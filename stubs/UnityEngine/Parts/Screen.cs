// Stand-in for the Unity engine: Screen and SleepTimeout. Not Unity's code.
namespace UnityEngine
{
    public static class Screen
    {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static int width { get; set; } = 854;
        public static int height { get; set; } = 480;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
