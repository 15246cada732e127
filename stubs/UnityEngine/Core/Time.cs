// Engine stand-in: Time, the simulated clock that EngineLoop.Step advances (the wall clock is never read).
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, fixedNow, real;
        static float delta;
        static bool inFixed;

        // Inside FixedUpdate, as in Unity, time is the fixed clock and deltaTime the fixed step.
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        public static float time => (float)(inFixed ? fixedNow : now);
        public static float realtimeSinceStartup => (float)real;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            delta = dt * timeScale;
            now += delta;
            real += dt;
        }

        internal static void BeginFixed() { fixedNow += fixedDeltaTime; inFixed = true; }
        internal static void EndFixed() => inFixed = false;

        internal static void Reset()
        {
            now = fixedNow = real = 0;
            delta = 0f;
            timeScale = 1f;
            frameCount = 0;
            inFixed = false;
        }
    }
}
