// Stand-in for UnityEngine.Random: random numbers from a fixed seed (reseeded by Host.Reset), so
// runs repeat. int Range excludes max, float Range includes it, as in Unity.
namespace UnityEngine
{
    public sealed class Random
    {
        private const int Seed = 12345;

        private static System.Random _random = new System.Random(Seed);

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            float t = _random.Next(0, 16777217) / 16777216f;
            return min + (max - min) * t;
        }

        /// <summary>An int from min (included) to max (excluded); min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (min == max)
            {
                return min;
            }
            if (min < max)
            {
                return min + _random.Next(max - min);
            }
            return min - _random.Next(min - max);
        }

        /// <summary>A random point inside (or on) the sphere of radius 1.</summary>
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        internal static void Reseed()
        {
            _random = new System.Random(Seed);
        }
    }
}
