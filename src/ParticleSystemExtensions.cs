using UnityEngine;

namespace TelraVan
{
    /// <summary>
    /// Shorthands for the particle system modules the scripts change: the emission rate and the
    /// main module's duration.
    /// </summary>
    public static class ParticleSystemExtensions
    {
        /// <summary>
        /// Sets how many particles the system emits per second; 0 stops new particles while the
        /// ones already out finish their lives.
        /// </summary>
        public static void SetEmissionRate(this ParticleSystem particleSystem, float emissionRate)
        {
            var emission = particleSystem.emission;
            emission.rateOverTimeMultiplier = emissionRate;
        }

        /// <summary>
        /// The length of one cycle of the system, in seconds.
        /// </summary>
        public static float GetDuration(this ParticleSystem particleSystem)
        {
            return particleSystem.main.duration;
        }
    }
}
