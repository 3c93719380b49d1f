// Stand-in for the Unity engine: Random, on one System.Random. Not Unity's code.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }

        // NextDouble is below 1, but its float rounding can reach 1, so the range is [0, 1].
        public static float value => (float)rng.NextDouble();

        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * value;

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(value * 2f - 1f, value * 2f - 1f, value * 2f - 1f);
                while (v.sqrMagnitude > 1f);
                return v;
            }
        }
    }
}
