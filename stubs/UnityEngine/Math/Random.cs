// Stand-in for Unity's UnityEngine.Random (engine not available here): static random numbers backed by System.Random, seedable with InitState.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly object s_Lock = new object();
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed)
        {
            lock (s_Lock)
            {
                s_Random = new System.Random(seed);
            }
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            double t;
            lock (s_Lock)
            {
                t = s_Random.NextDouble();
            }
            return (float)(minInclusive + (maxInclusive - (double)minInclusive) * t);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            lock (s_Lock)
            {
                if (minInclusive < maxExclusive)
                {
                    return s_Random.Next(minInclusive, maxExclusive);
                }
                if (minInclusive > maxExclusive)
                {
                    return (int)(minInclusive - s_Random.NextInt64((long)minInclusive - maxExclusive));
                }
                return minInclusive;
            }
        }
    }
}
