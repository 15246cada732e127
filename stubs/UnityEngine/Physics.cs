namespace UnityEngine
{
    public static partial class Physics
    {
        // Called by the engine loop after each fixed step's FixedUpdate calls (trigger enter/stay/exit).
        internal static void Simulate(float dt) { }
    }
}
