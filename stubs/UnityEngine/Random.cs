// Stand-in for the Unity engine: random numbers from one generator with a seed the host can set,
// so a run is the same every time.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random generator = new System.Random(0);

        /// <summary>Starts the sequence again from a seed (0 at the program's start).</summary>
        public static void InitState(int seed) => generator = new System.Random(seed);

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);

        /// <summary>An int from min up to but not including max; min when max is not above it.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);

        /// <summary>A float from 0 to 1.</summary>
        public static float value => (float)generator.NextDouble();

        /// <summary>A point inside the sphere of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f) return p;
                }
            }
        }
    }
}
