// Engine stand-in: ParticleSystem; no particles are made: a system plays from when its object becomes active, for its duration or, looping, for ever.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        // Unity's defaults for a new system.
        float duration = 5f, start;
        bool loop = true;

        public MainModule main => new MainModule(this);

        void OnEnable() => start = Time.time;

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
                if (p.loop || Time.time < p.start + p.duration) return true;
            return false;
        }

        public struct MainModule
        {
            readonly ParticleSystem ps;

            internal MainModule(ParticleSystem ps) => this.ps = ps;
            public float duration { get => ps.duration; set => ps.duration = value; }
            public bool loop { get => ps.loop; set => ps.loop = value; }
        }
    }
}
