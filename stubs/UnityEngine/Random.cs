// Stand-in for the Unity engine: Random (engine random numbers, seedable).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static int s_iSeed = Environment.TickCount;
        private static System.Random s_pRandom = new System.Random(s_iSeed);

        // Setting the seed restarts the sequence: same seed, same numbers.
        public static int seed
        {
            get { return s_iSeed; }
            set { s_iSeed = value; s_pRandom = new System.Random(value); }
        }

        // Uniform in [0, 1], both ends inclusive.
        public static float value
        {
            get { return s_pRandom.Next(0x1000001) / (float)0x1000000; }
        }

        // Both ends inclusive.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // min inclusive, max exclusive; min when min == max; (max, min] when max < min.
        public static int Range(int min, int max)
        {
            if (min == max) return min;
            if (min < max) return min + s_pRandom.Next(max - min);
            return max + 1 + s_pRandom.Next(min - max);
        }
    }
}
