/*
 * Runs the boss's central hit area. It takes damage only while the linked Boss1Script is in
 * phase2, tints its sprites redder as health falls and flashes them white on each hit. Once health
 * reaches zero it asks the boss script to destroy the boss. OnEnable restores full health, white
 * tint and the normal material, so a re-enabled object starts fresh.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TelraVan
{   
    public class BossCentreScript : MonoBehaviour
    {
        public float Health = 1f;
        public List<SpriteRenderer> ThisSRList = new List<SpriteRenderer>();
        public TheBrain.ParticlePoolType ParticlePoolType = TheBrain.ParticlePoolType.Enemy1Explode;
        public Boss1Script ThisBossScript;
        public int DestroyedByPlayer = 1;
        /// <summary>
        /// Set by the first lethal hit, so DestroyBoss runs only once even though later phase2 hits
        /// keep pushing Health below zero.
        /// </summary>
        private bool HasBeenDestroyed = false;
        /// <summary>
        /// Holds the running flash coroutine so that a new hit can cancel it before starting
        /// another.
        /// </summary>
        private Coroutine FlashCo;

        void OnEnable()
        {
            HasBeenDestroyed = false;
            if(ThisSRList.Count > 0)
            {
                foreach(SpriteRenderer ThisSR in ThisSRList)
                {
                    // Restores the normal material in case the object was disabled mid-flash,
                    // which would otherwise leave the white material on.
                    ThisSR.material = TheBrain.control.SpritesDiffuseMat;
                }
            }
            foreach(SpriteRenderer ThisSR in ThisSRList)
            {
                ThisSR.color = Color.white;
            }
            Health = 1f;
            DestroyedByPlayer = 1;
        }
        public void TakeDamage(int player)
        {
            // Outside phase2 a hit changes nothing: no health loss, combo, vibration, sound or
            // flash.
            if(ThisBossScript.CurrentBossPhase != Boss1Script.BossPhase.phase2)
            {
                return;
            }
            // Each hit removes 0.05, so roughly twenty phase2 hits take the core from 1 down to 0.
            Health -= 0.05f;
            if(Health <= 0f)
            {
                if(!HasBeenDestroyed)
                {
                    ThisBossScript.DestroyBoss(player);
                    HasBeenDestroyed = true;
                }
            }
            else
            {
                // Player 1 maps to false and every other player number to true, for both the combo
                // counter and the joypad vibration.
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
                foreach(SpriteRenderer ThisSR in ThisSRList)
                {
                    // Green and blue follow Health, so the tint deepens toward red: at Health 0.5
                    // the colour is (1, 0.5, 0.5).
                    ThisSR.color = new Color(1f, Health, Health, 1f);
                }
            }
        }
        public void FlashOnHit()
        {
            // Stopping the earlier flash keeps its pending TurnShipFlashOff from ending the new
            // flash early.
            if(FlashCo != null)
            {
                StopCoroutine(FlashCo);
            }
            FlashCo = StartCoroutine(InvincibleStartFlashCo());
        }
        IEnumerator InvincibleStartFlashCo()
        {
            TurnShipFlashOn();
            // The flash swaps the material rather than the colour, so the damage tint stays
            // through the flash.
            yield return new WaitForSeconds(0.30f);
            TurnShipFlashOff();
        }
        void TurnShipFlashOn()
        {
            if(ThisSRList.Count > 0)
            {
                foreach(SpriteRenderer ThisSR in ThisSRList)
                {
                    ThisSR.material = TheBrain.control.FlashWhiteMat;
                }
            }
        }
        void TurnShipFlashOff()
        {
            if(ThisSRList.Count > 0)
            {
                foreach(SpriteRenderer ThisSR in ThisSRList)
                {
                    ThisSR.material = TheBrain.control.SpritesDiffuseMat;
                }
            }
        }
    }
}
