/*
 * Returns a finished particle effect to a pool, hides it or destroys it. Awake reads the system's
 * duration and asks TheBrain for the pool transform matching PoolToAddToEnum. Each Update then
 * checks whether the main system is still alive. With a pool, a finished effect has its main and
 * extra systems cleared, is deactivated and moved to the pool transform, and may also be
 * reparented and re-rotated. Without a pool, the flags decide whether the object is deactivated or
 * destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TelraVan
{
    public class ParticlesReset : MonoBehaviour
    {
        [HideInInspector] public ParticleSystem _particleSystem;
        public float _duration;
        public bool DestroyParticles;
        public bool Reparent;
        public bool TurnOffPartcilesNoPool;
        /// <summary>
        /// These extra systems are cleared together with the main one whenever the effect is turned
        /// off.
        /// </summary>
        public List<ParticleSystem> OtherParticleSystemsList = new List<ParticleSystem>();
        public bool AddToPool = true;
        public TheBrain.ParticlePoolType PoolToAddToEnum;
        private Transform PoolToAddTo;
        public bool ReturnToStartRotation;
        public bool ReturnToPoolTransformRotation;
        public bool AutoSetStartRotation;

        public Vector3 startRotationEuler;

        private void Awake()
        {
            if (AutoSetStartRotation)
            {
                // This captures the rotation at wake-up, which ReturnToStartRotation restores on
                // every recycle.
                startRotationEuler = this.transform.eulerAngles;
            }
            _particleSystem = this.gameObject.GetComponent<ParticleSystem>();
            _duration = _particleSystem.GetDuration();
            if(PoolToAddTo == null)
            {
                // PoolToAddTo is private and unset until here, so the lookup always runs; a null
                // result sends Update down the no-pool branch.
                PoolToAddTo = TheBrain.control.SetParticlePool(PoolToAddToEnum);
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            if(DestroyParticles)
            {
                // Schedules destruction one duration after Start, independent of the checks in
                // Update.
                Destroy(this.gameObject, _duration);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if(PoolToAddTo == null)
            {
                if (TurnOffPartcilesNoPool)
                {
                    if (_particleSystem.IsAlive() == false)
                    {
                        _particleSystem.Clear();

                        if (OtherParticleSystemsList.Count > 0)
                        {
                            foreach (ParticleSystem ps in OtherParticleSystemsList)
                            {
                                ps.Clear();
                            }
                        }
                        this.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // This path destroys the object on the first Update where it is reached,
                    // without checking IsAlive.
                    if (DestroyParticles)
                    {
                        Destroy(this.gameObject);
                    }
                }
            }
            else
            {
                // The effect is recycled only once IsAlive reports no living particles.
                if (_particleSystem.IsAlive() == false)
                {
                    // Clearing removes leftover particles, so a reused effect starts empty when
                    // reactivated.
                    _particleSystem.Clear();

                    if(OtherParticleSystemsList.Count > 0)
                    {
                        foreach(ParticleSystem ps in OtherParticleSystemsList)
                        {
                            ps.Clear();
                        }
                    }
                    // Deactivating stops Update, so the effect then waits at the pool position
                    // until something reactivates it.
                    this.gameObject.SetActive(false);
                    this.gameObject.transform.position = PoolToAddTo.position;
                    if(Reparent)
                    {
                        this.gameObject.transform.parent = PoolToAddTo;
                    }
                    // ReturnToStartRotation takes precedence when both rotation flags are set.
                    if(ReturnToStartRotation)
                    {
                        this.transform.eulerAngles = startRotationEuler;
                    }
                    else if(ReturnToPoolTransformRotation)
                    {
                        this.gameObject.transform.rotation = PoolToAddTo.rotation;
                    }
                }
            }
        }
    }
}
