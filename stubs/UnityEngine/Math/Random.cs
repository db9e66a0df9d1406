// Stand-in for UnityEngine's Random (the engine is not rebuilt here).
using System;

namespace UnityEngine
{
    public static class Random
    {
        static int s_Seed;
        /// <summary>
        /// Seeded with 0, so every run repeats one sequence until InitState; Unity seeds randomly
        /// and uses Xorshift128, so no seed reproduces its numbers.
        /// </summary>
        static System.Random s_Rng = new System.Random(0);

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
        }

        [Obsolete("Deprecated. Use InitState() function instead.")]
        public static int seed
        {
            get => s_Seed;
            set => InitState(value);
        }

        // [0, 1], both ends included, as Unity's.
        public static float value => s_Rng.Next(0, 16777217) / 16777216f;

        public static float Range(float min, float max) => min + (max - min) * value;

        // min included, max excluded; min when they are equal.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + (int)(s_Rng.NextInt64((long)max - min));
            return max + 1 + (int)(s_Rng.NextInt64((long)min - max));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                float a = Range(0f, Mathf.PI * 2f);
                float r = Mathf.Sqrt(value);
                return new Vector2(r * Mathf.Cos(a), r * Mathf.Sin(a));
            }
        }
        public static Quaternion rotation
        {
            get
            {
                float u1 = value, u2 = Range(0f, Mathf.PI * 2f), u3 = Range(0f, Mathf.PI * 2f);
                float s1 = Mathf.Sqrt(1f - u1), s2 = Mathf.Sqrt(u1);
                return new Quaternion(s1 * Mathf.Sin(u2), s1 * Mathf.Cos(u2), s2 * Mathf.Sin(u3), s2 * Mathf.Cos(u3));
            }
        }
    }
}
