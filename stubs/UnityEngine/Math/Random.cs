// Part of the Unity engine stand-in: UnityEngine.Random, backed by one shared System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random rng = new System.Random();

        // A float in [0, 1], both ends included.
        public static float value => rng.Next(0, 16777217) / 16777216f;

        // Both ends included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // Max excluded; equal bounds give min, and reversed bounds give a value in (max, min].
        public static int Range(int min, int max)
        {
            if (min < max) return rng.Next(min, max);
            if (min == max) return min;
            return rng.Next(max + 1, min + 1);
        }
    }
}
