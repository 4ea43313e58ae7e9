// Stand-in for UnityEngine.Random (no engine here): deterministic, System.Random seeded 0 (EngineLoop.Reset re-seeds).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random(0);
        static int s_Seed;

        public static void InitState(int seed) { s_Seed = seed; s_Random = new System.Random(seed); }

        /// <summary>
        /// Unlike Unity, this never returns 1.0, because NextDouble stays below 1, so float Range
        /// never returns maxInclusive.
        /// </summary>
        public static float value => (float)s_Random.NextDouble();

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            if (minInclusive < maxExclusive) return s_Random.Next(minInclusive, maxExclusive);
            return maxExclusive + 1 + s_Random.Next(0, minInclusive - maxExclusive);
        }

    }
}
