// Stand-in for the Unity engine: a particle system as a clock, no particles. It emits from Play for
// its duration (for ever when looping), and its particles live startLifetime seconds after the last
// emission, so IsAlive and isPlaying follow game time as the engine's would.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float rate = 10f;
        float cycle = 5f;
        float lifetime = 5f;
        bool looping = true;
        bool playsOnAwake = true;

        bool playing, everPlayed;
        bool awakeSettled;
        readonly double builtAt;
        double playStart;
        double stoppedAt = double.PositiveInfinity;
        double clearedAt = double.NegativeInfinity;

        public ParticleSystem()
        {
            builtAt = Time.timeAsDouble;
        }

        /// <summary>The emission settings; a copy that writes through to the system, as in the engine.</summary>
        public EmissionModule emission => new EmissionModule(this);

        /// <summary>The main settings; a copy that writes through to the system, as in the engine.</summary>
        public MainModule main => new MainModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            /// <summary>Particles emitted a second; 0 emits none while the system keeps playing.</summary>
            public float rateOverTimeMultiplier
            {
                get => system.rate;
                set => system.rate = value;
            }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            /// <summary>The length of one cycle, in seconds.</summary>
            public float duration
            {
                get => system.cycle;
                set => system.cycle = value;
            }

            /// <summary>Host-facing: whether the cycle repeats (true by default).</summary>
            public bool loop
            {
                get => system.looping;
                set => system.looping = value;
            }

            /// <summary>Host-facing: how long each particle lives, in seconds.</summary>
            public float startLifetimeMultiplier
            {
                get => system.lifetime;
                set => system.lifetime = value;
            }

            /// <summary>Host-facing: whether the system plays each time its object turns active (true by default).</summary>
            public bool playOnAwake
            {
                get => system.playsOnAwake;
                set => system.playsOnAwake = value;
            }
        }

        double Now => Time.timeAsDouble;
        bool Active => !destroyed && gameObject != null && gameObject.activeInHierarchy;

        // Built on an object (AddComponent, a scene's builder), a system set to play on awake plays
        // from then; settled when first used, so the builder can still turn playOnAwake off.
        ParticleSystem Settled()
        {
            if (awakeSettled) return this;
            awakeSettled = true;
            if (playsOnAwake) Restart(builtAt);
            return this;
        }

        // When emission ends: at Stop, at the end of the cycle, or never while looping.
        double EmissionEnd => System.Math.Min(stoppedAt, looping ? double.PositiveInfinity : playStart + cycle);

        bool EmittingNow => playing && Now < EmissionEnd;

        // Particles are out if some were emitted since the last Clear and the last has not died.
        bool ParticlesOut
        {
            get
            {
                if (!everPlayed || rate <= 0f) return false;
                double lastEmitted = System.Math.Min(Now, EmissionEnd);
                double firstEmitted = System.Math.Max(playStart, clearedAt);
                return lastEmitted > firstEmitted && Now < lastEmitted + lifetime;
            }
        }

        bool Alive => Active && (Settled().EmittingNow || ParticlesOut);

        /// <summary>True from Play while the system emits or its particles are out; false while its object is inactive.</summary>
        public bool isPlaying => Alive && playing;

        /// <summary>Whether this system or one below it emits or has particles out.</summary>
        public bool IsAlive()
        {
            foreach (ParticleSystem ps in WithChildren())
            {
                if (ps.Alive) return true;
            }
            return false;
        }

        /// <summary>Starts this system and those below it (a playing one carries on).</summary>
        public void Play()
        {
            foreach (ParticleSystem ps in WithChildren())
            {
                if (ps.Active && !ps.isPlaying) ps.Restart(ps.Now);
            }
        }

        /// <summary>Stops emitting, here and below; particles already out live on.</summary>
        public void Stop()
        {
            foreach (ParticleSystem ps in WithChildren())
            {
                if (!ps.Settled().playing) continue;
                ps.playing = false;
                if (ps.Now < ps.EmissionEnd) ps.stoppedAt = ps.Now;
            }
        }

        /// <summary>Removes the particles out, here and below; emission goes on if playing.</summary>
        public void Clear()
        {
            foreach (ParticleSystem ps in WithChildren()) ps.Settled().clearedAt = ps.Now;
        }

        void Restart(double at)
        {
            playing = everPlayed = true;
            playStart = at;
            stoppedAt = double.PositiveInfinity;
            clearedAt = at;
        }

        // Turning active starts afresh, as the engine stops and clears a system whose object goes off.
        internal override void HierarchyActivated()
        {
            awakeSettled = true;
            if (playsOnAwake) Restart(Now);
            else
            {
                playing = false;
                clearedAt = Now;
            }
        }

        List<ParticleSystem> WithChildren()
        {
            List<ParticleSystem> list = new List<ParticleSystem> { this };
            if (gameObject == null) return list;
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform.children)
                {
                    foreach (ParticleSystem ps in child.gameObject.GetComponents<ParticleSystem>()) list.Add(ps);
                }
            }
            return list;
        }
    }
}
