/*
 * Runs a destructible boss gun. Each hit costs about a third of its health, flashes it white and
 * tints it red, and the hit that empties health calls DestroyGun. DestroyGun acts once: it awards
 * combo, score and vibration, can shake the camera, shows a pooled explosion, plays a sound and
 * spawns pickups through CheckDrops. It then lowers the boss's GunsAlive count and deactivates the
 * gun. Particles and pickups come from pools on TheBrain.control, used by finding an inactive
 * child, placing it and activating it. OnEnable resets health, tint and material so the gun can be
 * reused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TelraVan
{  
    public class BossGunScript : MonoBehaviour
    {
        public SpriteRenderer ThisSR;
        public float Health = 1f;
        public TheBrain.ParticlePoolType ParticlePoolType = TheBrain.ParticlePoolType.Enemy1Explode;
        public Boss1Script ThisBossScript;
        public int DestroyedByPlayer = 1;
        public int ScoreToGive = 200;
        /// <summary>
        /// Packed as x intensity, y duration, z decay for CameraShaker; the zero vector turns the
        /// shake off.
        /// </summary>
        [Tooltip("intensity, duration, decay")]
        public Vector3 CameraShakeOnDestroy = Vector3.zero;
        /// <summary>
        /// Percent chance of a Level1DropsPool drop: 0 never drops and 100 or more always does.
        /// </summary>
        public int DropChance = 0;
        private bool HasBeenDestroyed;
        private Coroutine FlashCo;

        void Awake()
        {
            // Falls back to a SpriteRenderer on the same object, because OnEnable, the flash
            // methods and TakeDamage all use ThisSR without a null check.
            if(ThisSR == null)
            {
                ThisSR = gameObject.GetComponent<SpriteRenderer>();
            }
        }
        void OnEnable()
        {
            HasBeenDestroyed = false;
            ThisSR.color = Color.white;
            Health = 1f;
            DestroyedByPlayer = 1;
            // Resets the material in case the gun was deactivated during a flash.
            ThisSR.material = TheBrain.control.SpritesDiffuseMat;
        }
        public void FlashOnHit()
        {
            if(FlashCo != null)
            {
                // Cancelling the earlier flash keeps its pending TurnShipFlashOff from cutting the
                // new 0.3 second flash short.
                StopCoroutine(FlashCo);
            }
            FlashCo = StartCoroutine(InvincibleStartFlashCo());
        }
        IEnumerator InvincibleStartFlashCo()
        {
            TurnShipFlashOn();
            yield return new WaitForSeconds(0.30f);
            TurnShipFlashOff();
        }
        void TurnShipFlashOn()
        {
            ThisSR.material = TheBrain.control.FlashWhiteMat;
        }
        void TurnShipFlashOff()
        {
            ThisSR.material = TheBrain.control.SpritesDiffuseMat;
        }
        public void TakeDamage(int player)
        {
            // Clamped at zero, so three hits destroy the gun: health goes 1 to 0.66 to 0.32, then
            // 0.32 minus 0.34 clamps to 0.
            Health = Mathf.Max(0f, Health - 0.34f);
            if(Health <= 0f)
            {
                DestroyGun(player);
            }
            else
            {
                // Player 1 maps to false and any other number to true, for the combo counter and
                // the vibration alike.
                if(player == 1)
                {
                    TheBrain.control.CurrentGameManager.IncrementComboCounter(false);
                    ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, TheBrain.JoypadVibrationMotor.both, 0.4f, .2f);
                }
                else
                {
                    TheBrain.control.CurrentGameManager.IncrementComboCounter(true);
                    ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, TheBrain.JoypadVibrationMotor.both, 0.4f, .2f);
                }
                FlashOnHit();
                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.MetalHit, transform, 0.7f, 1.2f, 0.2f, 0.3f);
                // The tint follows Health: after one hit the colour is (1, 0.66, 0.66), and after
                // two it is (1, 0.32, 0.32).
                ThisSR.color = new Color(1f, Health, Health, 1f);
            }
        }
        public void DestroyGun(int player)
        {
            // DestroyGun is public and can be called without TakeDamage; this flag turns every
            // call after the first into a no-op, so rewards and the GunsAlive decrement happen
            // once.
            if(HasBeenDestroyed == false)
            {
                HasBeenDestroyed = true;
                if(player == 1)
                {
                    TheBrain.control.CurrentGameManager.IncrementComboCounter(false);
                    ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, TheBrain.JoypadVibrationMotor.both, 0.4f, 0.4f);
                }
                else
                {
                    TheBrain.control.CurrentGameManager.IncrementComboCounter(true);
                    ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, TheBrain.JoypadVibrationMotor.both, 0.4f, 0.4f);
                }
                if(CameraShakeOnDestroy != Vector3.zero)
                {
                    // The timed overload shakes for one second and then zeroes the shake.
                    TheBrain.control.CurrentGameManager.MainCamShaker.Shake(CameraShakeOnDestroy, 1f);
                }
                CheckDrops(player);
                // The first argument is true for any player other than 1, matching the combo
                // mapping above.
                TheBrain.control.AddScore(player != 1, ScoreToGive);
                if(ParticlePoolType != TheBrain.ParticlePoolType.none)
                {
                    // Uses the first inactive child of the chosen particle pool; when every child
                    // is already active, no explosion is shown.
                    for(int i = 0; i < TheBrain.control.SetParticlePool(ParticlePoolType).childCount; i++)
                    {
                        if(TheBrain.control.SetParticlePool(ParticlePoolType).GetChild(i).gameObject.activeSelf == false)
                        {
                            TheBrain.control.SetParticlePool(ParticlePoolType).GetChild(i).position = transform.position;
                            TheBrain.control.SetParticlePool(ParticlePoolType).GetChild(i).gameObject.SetActive(true);
                            break;
                        }
                    }
                }
                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.EnemyExplode3AC, transform, 1f, TheBrain.control.MidVol);
                // Lowers the owning boss's count of live guns; HasBeenDestroyed makes this happen
                // once per gun.
                ThisBossScript.GunsAlive--;
                // Deactivating the object also stops its flash coroutine, and OnEnable restores
                // the gun's state if it is enabled again.
                gameObject.SetActive(false);
            }
        }
        public void CheckDrops(int player)
        {
            // Integer Random.Range excludes its upper bound, so this rolls 1 to 5 ammo pickups.
            int RandLength = UnityEngine.Random.Range(1, 6);
            for(int i = 0; i < RandLength; i++) //check for ammo drops
            {
                for(int d = 0; d < TheBrain.control.AmmoPoolSmall.childCount; d++)
                {
                    // Each pickup takes the first inactive child; if the pool runs out, fewer
                    // pickups appear than were rolled.
                    if(TheBrain.control.AmmoPoolSmall.GetChild(d).gameObject.activeSelf == false)
                    {
                        // Scatters the pickup within 0.4 units of the gun on x and y, keeping the
                        // gun's z.
                        TheBrain.control.AmmoPoolSmall.GetChild(d).position = new Vector3(UnityEngine.Random.Range(transform.position.x-0.4f, transform.position.x+0.4f), UnityEngine.Random.Range(transform.position.y-0.4f, transform.position.y+0.4f), transform.position.z);
                        TheBrain.control.AmmoPoolSmall.GetChild(d).gameObject.SetActive(true);
                        if(ControlTypeDetectScript.controlDetectStatic.isCoop)
                        {
                            // In coop the pickup is set to follow whoever destroyed the gun.
                            // AmmoSmallList is indexed by the child index d, so its order must
                            // match the pool's children.
                            if(player == 1)
                            {
                                TheBrain.control.AmmoSmallList[d].PlayerToFollow = 1;
                                TheBrain.control.AmmoSmallList[d].PlayerToFollowSet = true;
                            }
                            else
                            {
                                TheBrain.control.AmmoSmallList[d].PlayerToFollow = 2;
                                TheBrain.control.AmmoSmallList[d].PlayerToFollowSet = true;
                            }
                        }
                        break;
                    }
                }
            }
            // Rolls 1 to 3 fuel pickups, placed and assigned the same way as the ammo.
            RandLength = UnityEngine.Random.Range(1, 4);
            for(int i = 0; i < RandLength; i++) //check for fuel drops
            {
                for(int d = 0; d < TheBrain.control.FuelPoolSmall.childCount; d++)
                {
                    if(TheBrain.control.FuelPoolSmall.GetChild(d).gameObject.activeSelf == false)
                    {
                        TheBrain.control.FuelPoolSmall.GetChild(d).position = new Vector3(UnityEngine.Random.Range(transform.position.x-0.4f, transform.position.x+0.4f), UnityEngine.Random.Range(transform.position.y-0.4f, transform.position.y+0.4f), transform.position.z);
                        TheBrain.control.FuelPoolSmall.GetChild(d).gameObject.SetActive(true);
                        if(ControlTypeDetectScript.controlDetectStatic.isCoop)
                        {
                            if(player == 1)
                            {
                                // Same alignment rule: FuelSmallList[d] must belong to
                                // FuelPoolSmall child d.
                                TheBrain.control.FuelSmallList[d].PlayerToFollow = 1;
                                TheBrain.control.FuelSmallList[d].PlayerToFollowSet = true;
                            }
                            else
                            {
                                TheBrain.control.FuelSmallList[d].PlayerToFollow = 2;
                                TheBrain.control.FuelSmallList[d].PlayerToFollowSet = true;
                            }
                        }
                        break;
                    }
                }
            }
            // The roll is 0 to 99 and must be below DropChance, so DropChance 25 succeeds on rolls
            // 0 to 24, a 25 percent chance.
            RandLength = UnityEngine.Random.Range(0, 100);
            if(RandLength < DropChance) //drops for boss 1
            {
                // Tries one random slot first. If that slot is already active, the else branch
                // takes the first inactive slot instead, and if none is free nothing drops.
                RandLength = UnityEngine.Random.Range(0, TheBrain.control.Level1DropsPool.childCount);
                if(TheBrain.control.Level1DropsPool.GetChild(RandLength).gameObject.activeSelf == false)
                {
                    if(ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if(player == 1)
                        {
                            // The CollectableScript sits on the drop's first child, not on the
                            // pooled object itself.
                            TheBrain.control.Level1DropsPool.GetChild(RandLength).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 1;
                            TheBrain.control.Level1DropsPool.GetChild(RandLength).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                        }
                        else
                        {
                            TheBrain.control.Level1DropsPool.GetChild(RandLength).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 2;
                            TheBrain.control.Level1DropsPool.GetChild(RandLength).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                        }
                    }
                    else
                    {
                        // Outside coop the drop always follows player 1, whoever destroyed the
                        // gun.
                        TheBrain.control.Level1DropsPool.GetChild(RandLength).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 1;
                        TheBrain.control.Level1DropsPool.GetChild(RandLength).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                    }
                    TheBrain.control.Level1DropsPool.GetChild(RandLength).position = transform.position;
                    TheBrain.control.Level1DropsPool.GetChild(RandLength).gameObject.SetActive(true);
                }
                else
                {
                    // Fallback linear search. The first free drop gets the same follow setup,
                    // position and activation as the random slot above.
                    for(int i = 0; i < TheBrain.control.Level1DropsPool.childCount; i++)
                    {
                        if(TheBrain.control.Level1DropsPool.GetChild(i).gameObject.activeSelf == false)
                        {
                            if(ControlTypeDetectScript.controlDetectStatic.isCoop)
                            {
                                if(player == 1)
                                {
                                    TheBrain.control.Level1DropsPool.GetChild(i).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 1;
                                    TheBrain.control.Level1DropsPool.GetChild(i).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                                }
                                else
                                {
                                    TheBrain.control.Level1DropsPool.GetChild(i).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 2;
                                    TheBrain.control.Level1DropsPool.GetChild(i).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                                }
                            }
                            else
                            {
                                TheBrain.control.Level1DropsPool.GetChild(i).GetChild(0).GetComponent<CollectableScript>().PlayerToFollow = 1;
                                TheBrain.control.Level1DropsPool.GetChild(i).GetChild(0).GetComponent<CollectableScript>().PlayerToFollowSet = true;
                            }
                            TheBrain.control.Level1DropsPool.GetChild(i).position = transform.position;
                            TheBrain.control.Level1DropsPool.GetChild(i).gameObject.SetActive(true);
                            break;
                        }
                    }
                }
            }
        }
    }
}
