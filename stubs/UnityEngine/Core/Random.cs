// Stand-in for Unity's UnityEngine.Random: seedable pseudo-random numbers.
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_random = new System.Random();

        /// <summary>
        /// A given seed yields the System.Random sequence for that seed, not the numbers Unity's
        /// own generator gives for it.
        /// </summary>
        public static void InitState(int seed) { s_random = new System.Random(seed); }


        // int: min inclusive, max exclusive (max if max <= min); float: both inclusive.
        public static int Range(int min, int max) { return max <= min ? min : s_random.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }

        public static Vector2 insideUnitCircle
        {
            get
            {
                while (true)
                {
                    Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
