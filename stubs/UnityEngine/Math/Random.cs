// Stand-in for Unity's UnityEngine.Random: shared pseudo-random source (int Range excludes max, as in Unity).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random rng = new System.Random();

        // Engine.Reset seeds it with 1.
        internal static void Seed(int seed) => rng = new System.Random(seed);

        public static float value => (float)rng.NextDouble();
        public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f);
                return v;
            }
        }
    }
}
