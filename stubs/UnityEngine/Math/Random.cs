// Engine stand-in: Random, Unity's random numbers (int Range excludes max, float Range and value include it).
namespace UnityEngine
{
    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        const int Steps = 1 << 24;

        public static float value => rng.Next(0, Steps + 1) / (float)Steps;
        public static float Range(float min, float max) => min + (max - min) * value;
        public static int Range(int min, int max) =>
            min < max ? min + rng.Next(max - min) : min > max ? min - rng.Next(min - max) : min;
    }
}
