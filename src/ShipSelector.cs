/*
 * Drives one player's in-game ship: it keeps a set of ship objects, shows only the one matching
 * that player's chosen index, and tracks hits, shield and death for it. OnEnable reads P1Ship or
 * P2Ship from TheBrain.control depending on IsCoop, copies that ship's hit count and starting
 * shield, and clears the kill guard. The damage methods spend the shield first and then
 * HitsRemaining, and call KillPlayer at zero, which spawns pooled effects and hides every ship.
 * Each frame Update also advances this player's combo timer on the current game manager and
 * redraws its HUD ring.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TelraVan
{
    public class ShipSelector : MonoBehaviour
    {
        /// <summary>
        /// Ship objects indexed by the player's ship number. PlayerShipList is filled from this
        /// list in the same order, so one index points into both.
        /// </summary>
        public List<GameObject> ThisShipGOList = new List<GameObject>();
        /// <summary>
        /// False makes this selector use player one's ship index, HUD, pools, sounds and combo;
        /// true makes it use player two's.
        /// </summary>
        public bool IsCoop;
        /// <summary>
        /// Where the ship object at index P1Ship is parked, with its position and rotation, after
        /// KillPlayer.
        /// </summary>
        public Transform PoolTransform;
        public List<PlayerShip> PlayerShipList = new List<PlayerShip>();
        /// <summary>
        /// Passed to the camera shaker when the player dies; setting it to Vector3.zero skips the
        /// shake entirely.
        /// </summary>
        [Tooltip("intensity, duration, decay")]
        public Vector3 CameraShakeOnDestroy = new Vector3(0.2f, 0.2f, 0.2f);
        public bool HasShield = false;
        /// <summary>
        /// Overwritten from the selected ship's Hits once PlayerShipList is filled, so the
        /// inspector value only counts when that lookup is skipped.
        /// </summary>
        public int MaxHits = 1;
        /// <summary>
        /// Reset to MaxHits on every enable; reaching zero or below triggers KillPlayer.
        /// </summary>
        [HideInInspector]
        public int HitsRemaining = 1;

        public int BigBombNumber;

        /// <summary>
        /// When true, both TakeDamage overloads and DamageToDestroy do nothing; the two other
        /// destroy methods ignore it.
        /// </summary>
        public bool IsInvinsible = false;

        /// <summary>
        /// Makes KillPlayer run once per life; only OnEnable clears it.
        /// </summary>
        private bool beenKilled;

        // Start is called before the first frame update
        void Start()
        {
            // Each ship object needs a PlayerShip component or this entry is null. Unity runs
            // Start after the first OnEnable, so on the first activation this list is still empty
            // and SelectAndSetUpShip skips reading hits and shield.
            for (int i = 0; i < ThisShipGOList.Count; i++)
            {
                PlayerShipList.Add(ThisShipGOList[i].GetComponent<PlayerShip>());
            }
        }

        void OnEnable()
        {
            // Player one reads P1Ship and player two reads P2Ship; both need a current game
            // manager, so without one no ship is chosen.
            if(IsCoop == false)
            {
                if(TheBrain.control != null && TheBrain.control.CurrentGameManager != null)
                {
                    SelectAndSetUpShip(TheBrain.control.P1Ship, false);
                }
                
            }
            else if(IsCoop == true)
            {
                if(TheBrain.control != null && TheBrain.control.CurrentGameManager != null)
                {
                    SelectAndSetUpShip(TheBrain.control.P2Ship, true);
                }
                
            }
            // Set again after selection so it matches whatever MaxHits the selection left,
            // including when the lookup was skipped.
            HitsRemaining = MaxHits;
            // Moves every ship, active or not, onto this selector's position so the chosen one
            // appears here.
            CentreAllShips();
            beenKilled = false;
        }

        private void Update()
        {
            // While the start menu is up, all ships are hidden every frame, overriding any
            // selection made in OnEnable.
            if (TheBrain.control.isInStartMenu)
            {
                TurnOffAllShips();
            }

            // The fuel display is only refreshed in Survival, with IsCoop choosing which player's
            // display.
            if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.Survival)
            {

                if (IsCoop == false)
                {
                    TheBrain.control.UpdateFuelHUD(false);
                }
                else
                {
                    TheBrain.control.UpdateFuelHUD(true);
                }
            }

            ComboCounter();
        }

        public void ComboCounter()
        {
            if (TheBrain.control != null && TheBrain.control.CurrentGameManager != null)
            {
                if (IsCoop == false)
                {
                    // The timer only runs while a combo is active; once it passes ComboTimerMax
                    // the combo is reset and the timer goes back to zero.
                    if (TheBrain.control.CurrentGameManager.P1ComboCounter > 0)
                    {
                        TheBrain.control.CurrentGameManager.P1ComboTimer += Time.deltaTime;
                        if (TheBrain.control.CurrentGameManager.P1ComboTimer > TheBrain.control.CurrentGameManager.ComboTimerMax)
                        {
                            TheBrain.control.CurrentGameManager.ResetCombo(false);
                            TheBrain.control.CurrentGameManager.P1ComboTimer = 0;
                        }
                    }

                    if (TheBrain.control.CurrentGameMode != TheBrain.GameMode.Survival)
                    {
                        // The ring drains from full to empty as the timer rises: with
                        // ComboTimerMax 2 and a timer of 1.5, fill is |0.75 - 1| = 0.25 and keeps
                        // the player colour; at 1.6 it is 0.2 and turns red.
                        TheBrain.control.P1ComboTimerImage.fillAmount = Mathf.Abs(TheBrain.control.CurrentGameManager.P1ComboTimer / TheBrain.control.CurrentGameManager.ComboTimerMax - 1);

                        if (TheBrain.control.P1ComboTimerImage.fillAmount < 0.25f)
                        {
                            TheBrain.control.P1ComboTimerImage.color = Color.red;
                        }
                        else
                        {
                            TheBrain.control.P1ComboTimerImage.color = TheBrain.control.PlayerOneColour;
                        }


                    }

                }
                else
                {
                    // Same steps as player one, using the P2 counter, timer and ring and player
                    // two's colour.
                    if (TheBrain.control.CurrentGameManager.P2ComboCounter > 0)
                    {
                        TheBrain.control.CurrentGameManager.P2ComboTimer += Time.deltaTime;
                        if (TheBrain.control.CurrentGameManager.P2ComboTimer > TheBrain.control.CurrentGameManager.ComboTimerMax)
                        {
                            TheBrain.control.CurrentGameManager.ResetCombo(true);
                            TheBrain.control.CurrentGameManager.P2ComboTimer = 0;

                        }
                    }

                    if (TheBrain.control.CurrentGameMode != TheBrain.GameMode.Survival)
                    {
                        TheBrain.control.P2ComboTimerImage.fillAmount = Mathf.Abs(TheBrain.control.CurrentGameManager.P2ComboTimer / TheBrain.control.CurrentGameManager.ComboTimerMax - 1);

                        if (TheBrain.control.P2ComboTimerImage.fillAmount < 0.25f)
                        {
                            TheBrain.control.P2ComboTimerImage.color = Color.red;
                        }
                        else
                        {
                            TheBrain.control.P2ComboTimerImage.color = TheBrain.control.PlayerTwoColour;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Shows the chosen ship, then copies its hit count and starting shield into this selector.
        /// selectedShip indexes both ThisShipGOList and PlayerShipList, so it must be below both
        /// counts.
        /// </summary>
        public void SelectAndSetUpShip(int selectedShip, bool isCoop)
        {
            if (TheBrain.control.CurrentGameManager != null)
            {
                SelectShip(selectedShip, isCoop);
            }

            if (PlayerShipList != null && PlayerShipList.Count > 0 && TheBrain.control.CurrentGameManager != null)
            {
                MaxHits = PlayerShipList[selectedShip].Hits;
            }
            
            HitsRemaining = MaxHits;

            // HasShield is only rewritten when the list is filled and a game manager exists;
            // otherwise the previous value stays.
            if (PlayerShipList != null && PlayerShipList.Count > 0 && TheBrain.control.CurrentGameManager != null)
            {
                if (PlayerShipList[selectedShip].HasShieldAtStart == true)
                {
                    HasShield = true;
                }
                else
                {
                    HasShield = false;
                }
            }

        }

        /// <summary>
        /// Player one always hides all ships and shows the chosen one. For player two, when the
        /// control detector reports no co-op game, every ship is hidden instead, so the second
        /// player's ship stays off.
        /// </summary>
        public void SelectShip(int selectedShip, bool isCoop)
        {
            if (isCoop == false)
            {
                foreach (GameObject thisShip in ThisShipGOList)
                {
                    thisShip.SetActive(false);
                }

                ThisShipGOList[selectedShip].SetActive(true);
            }
            else
            {
                if(ControlTypeDetectScript.controlDetectStatic.isCoop == false)
                {
                    TurnOffAllShips();
                }
                else
                {
                    foreach (GameObject thisShip in ThisShipGOList)
                    {
                        thisShip.SetActive(false);
                    }

                    ThisShipGOList[selectedShip].SetActive(true);
                }
                
            }
            
            
        }

        public void TurnOffAllShips()
        {
            foreach (GameObject thisShip in ThisShipGOList)
            {
                thisShip.SetActive(false);
            }
        }

        public void CentreAllShips()
        {
            foreach (GameObject thisShip in ThisShipGOList)
            {
                thisShip.transform.position = transform.position;
            }
        }

        /// <summary>
        /// A shielded hit removes the shield and plays its burst sound on that player's ship at
        /// pitch 1 for player one or 1.1 for player two, leaving HitsRemaining unchanged; an
        /// unshielded hit spends one.
        /// </summary>
        public void TakeDamage()
        {
            if(IsInvinsible == false)
            {
                if (HasShield == true)
                {
                    RemoveShield();

                    if (IsCoop == false)
                    {
                        TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerShieldExplodeAC, PlayerShipList[TheBrain.control.P1Ship].transform, 1, TheBrain.control.VLowVol);
                    }
                    else
                    {
                        TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerShieldExplodeAC, PlayerShipList[TheBrain.control.P2Ship].transform, 1.1f, TheBrain.control.VLowVol);
                    }

                }
                else
                {
                    HitsRemaining--;
                }

                // Checked after both branches, so a shielded hit still kills if HitsRemaining was
                // already at or below zero.
                if (HitsRemaining <= 0)
                {
                    KillPlayer();



                }
            }
            
        }

        /// <summary>
        /// Like the parameterless overload, but subtracts damage instead of one, and a shield break
        /// also resets that player's combo. With MaxHits 3 and damage 2, the first unshielded call
        /// leaves 1 and the second kills.
        /// </summary>
        public void TakeDamage(int damage)
        {
            if (IsInvinsible == false)
            {
                if (HasShield == true)
                {
                    RemoveShield();

                    if (IsCoop == false)
                    {
                        TheBrain.control.CurrentGameManager.ResetCombo(false);
                        TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerShieldExplodeAC, PlayerShipList[TheBrain.control.P1Ship].transform, 1, TheBrain.control.VLowVol);
                    }
                    else
                    {
                        TheBrain.control.CurrentGameManager.ResetCombo(true);
                        TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.PlayerShieldExplodeAC, PlayerShipList[TheBrain.control.P2Ship].transform, 1.1f,TheBrain.control.VLowVol);
                    }

                }
                else
                {
                    HitsRemaining -= damage;
                }

                if (HitsRemaining <= 0)
                {
                    KillPlayer();
                }
            }
            
        }

        /// <summary>
        /// Kills outright whatever hits remain, but still honours IsInvinsible; any shield is
        /// removed first so its explosion and voice still play.
        /// </summary>
        public void DamageToDestroy()
        {
            if(IsInvinsible == false)
            {
                if (HasShield == true)
                {
                    RemoveShield();
                }
                HitsRemaining = 0;
                KillPlayer();
            }
           
        }
        
        /// <summary>
        /// Same body as DamageToDestroyEvenIfInvincible: neither checks IsInvinsible.
        /// </summary>
        public void DamageToDestroyBarriersAtStart()
        {
            if (HasShield == true)
            {
                RemoveShield();
            }
            HitsRemaining = 0;
            KillPlayer();
        }
        
        public void DamageToDestroyEvenIfInvincible()
        {
            if (HasShield == true)
            {
                RemoveShield();
            }
            HitsRemaining = 0;
            KillPlayer();
        }


        /// <summary>
        /// The voice runs before HasShield is set because PlayShieldVoice only speaks when the
        /// player had no shield, so picking up a second shield is silent.
        /// </summary>
        public void GainShield()
        {
            PlayShieldVoice();

            HasShield = true;
            TheBrain.control.CurrentGameManager.CheckShield = true;
        }

        /// <summary>
        /// Spawns a small explosion from this player's pool at their ship, schedules the
        /// lost-shield voice, then clears the shield and sets CheckShield on the game manager.
        /// </summary>
        public void RemoveShield()
        {
            if (IsCoop== false)
            {
                // Uses the first inactive pooled child; if every child is active, no explosion is
                // shown.
                for (int i = 0; i < TheBrain.control.P1SmallExplodePool.childCount; i++)
                {
                    if (TheBrain.control.P1SmallExplodePool.GetChild(i).gameObject.activeSelf == false)
                    {
                        TheBrain.control.P1SmallExplodePool.GetChild(i).position = ThisShipGOList[TheBrain.control.P1Ship].transform.position;
                        TheBrain.control.P1SmallExplodePool.GetChild(i).gameObject.SetActive(true);
                        break;

                    }
                }
            }
            else
            {
                for (int j = 0; j < TheBrain.control.P2SmallExplodePool.childCount; j++)
                {
                    if (TheBrain.control.P2SmallExplodePool.GetChild(j).gameObject.activeSelf == false)
                    {
                        TheBrain.control.P2SmallExplodePool.GetChild(j).position = ThisShipGOList[TheBrain.control.P2Ship].transform.position;
                        TheBrain.control.P2SmallExplodePool.GetChild(j).gameObject.SetActive(true);
                        break;

                    }
                }
            }

            // The 0.6 second delay means PlayShieldLostVoice checks HitsRemaining and ship
            // visibility at that later time, so a hit that kills the player in between suppresses
            // the line.
            Invoke("PlayShieldLostVoice", 0.6f);

            HasShield = false;
            TheBrain.control.CurrentGameManager.CheckShield = true;
        }

        public void PlayShieldVoice()
        {
            if(IsCoop == false)
            {
                // Speaks only when this player's voice setting is above zero and their chosen ship
                // is visible; the subtitle goes to player one's list (false) or player two's
                // (true).
                if (HasShield == false && TheBrain.control._dataToSave.P1Voice > 0 && ThisShipGOList[TheBrain.control.P1Ship].gameObject.activeSelf == true)
                {
                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.ShieldVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                    if (TheBrain.control.SubsOn)
                    {
                        ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.ShieldSubtitle);

                    }
                }
            }
            else
            {
                if (HasShield == false && TheBrain.control._dataToSave.P2Voice > 0 && ThisShipGOList[TheBrain.control.P2Ship].gameObject.activeSelf == true)
                {
                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.ShieldVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                    if (TheBrain.control.SubsOn)
                    {
                        ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + TheBrain.control.CurrentSubtitleStringHolder.ShieldSubtitle);
                    }
                }
            }
           
        }

        public void PlayShieldLostVoice()
        {
            if (IsCoop == false)
            {
                // Remaining hits and a visible ship mean the player survived the hit that broke
                // the shield; KillPlayer hides all ships, which also blocks the line.
                if (HitsRemaining > 0 && ThisShipGOList[TheBrain.control.P1Ship].activeSelf == true && TheBrain.control._dataToSave.P1Voice > 0)
                {
                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.ShieldLostVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                    if (TheBrain.control.SubsOn)
                    {
                        ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.ShieldLostSubtitle);
                    }
                }
            }
            else
            {
                if (HitsRemaining > 0 && ThisShipGOList[TheBrain.control.P2Ship].activeSelf == true && TheBrain.control._dataToSave.P2Voice > 0)
                {
                    TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.ShieldLostVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                    if (TheBrain.control.SubsOn)
                    {
                        ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + TheBrain.control.CurrentSubtitleStringHolder.ShieldLostSubtitle);
                    }
                }
            }

        }

        /// <summary>
        /// The first call plays the explosion sound, resets that player's combo, vibrates their
        /// pad, spawns a pooled explosion at their ship, shakes the camera and hides the ships;
        /// later calls do nothing until OnEnable clears beenKilled.
        /// </summary>
        public void KillPlayer()
        {
            if (beenKilled == false)
            {
                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.GetAudioClip(TheBrain.AudioClipType.pExplode), transform, 0.9f, 1.1f, 0.2f, 0.26f);
                if (IsCoop == false)
                {
                    TheBrain.control.CurrentGameManager.ResetCombo(false);
                    ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(false, TheBrain.JoypadVibrationMotor.both, 0.6f, 0.2f);


                    // The first inactive child of the explode pool is moved to the ship and
                    // switched on; if the pool has no inactive child, no explosion appears.
                    for (int i = 0; i < TheBrain.control.SetParticlePool(TheBrain.ParticlePoolType.PlayerExplode).childCount; i++)
                    {
                        if (TheBrain.control.SetParticlePool(TheBrain.ParticlePoolType.PlayerExplode).GetChild(i).gameObject.activeSelf == false)
                        {
                            TheBrain.control.SetParticlePool(TheBrain.ParticlePoolType.PlayerExplode).GetChild(i).position =
                                ThisShipGOList[TheBrain.control.P1Ship].transform.position;
                            TheBrain.control.SetParticlePool(TheBrain.ParticlePoolType.PlayerExplode).GetChild(i).gameObject.SetActive(true);
                            break;



                        }
                    }


                }
                else
                {
                    TheBrain.control.CurrentGameManager.ResetCombo(true);
                    ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, TheBrain.JoypadVibrationMotor.both, 0.6f, 0.2f);

                    for (int i = 0; i < TheBrain.control.SetParticlePool(TheBrain.ParticlePoolType.Player2Explode).childCount; i++)
                    {
                        if (TheBrain.control.SetParticlePool(TheBrain.ParticlePoolType.Player2Explode).GetChild(i).gameObject.activeSelf == false)
                        {
                            TheBrain.control.SetParticlePool(TheBrain.ParticlePoolType.Player2Explode).GetChild(i).position =
                                ThisShipGOList[TheBrain.control.P2Ship].transform.position;
                            TheBrain.control.SetParticlePool(TheBrain.ParticlePoolType.Player2Explode).GetChild(i).gameObject.SetActive(true);
                            break;



                        }
                    }


                }
                // shake camera here
                if (CameraShakeOnDestroy != Vector3.zero)
                {
                    TheBrain.control.CurrentGameManager.MainCamShaker.Shake(CameraShakeOnDestroy, 1f);
                }


                // The ship at index P1Ship is parked at PoolTransform, then TurnOffAllShips hides
                // every ship in the list.
                ThisShipGOList[TheBrain.control.P1Ship].SetActive(false);

                ThisShipGOList[TheBrain.control.P1Ship].transform.position = PoolTransform.position;
                ThisShipGOList[TheBrain.control.P1Ship].transform.rotation = PoolTransform.rotation;

                beenKilled = true;

                TurnOffAllShips();
            }

        }
    }


}
