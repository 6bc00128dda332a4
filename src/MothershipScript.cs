/*
 * Drives one player's mothership each frame. It reads that side's combo counter from the current
 * game manager, unlocks three use crates and opens four guns as the counter passes fixed
 * thresholds, fires each open gun's shoot trigger on a timer, and plays a one-time warning when
 * health gets low. IsCoop picks whether the P1 or P2 counters, health, input and bar fill are
 * used. Update runs HandleCombos, UseComboCrate, HandleShooting and CheckForCriticalDamage in that
 * order, and spending a crate rebases the combo start numbers and clears every unlock. TakeDamage
 * keeps health, bar fill and animator in step and calls KillMothership at zero, while the Release
 * methods place pooled drops at this ship's release points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

namespace TelraVan
{
    /// <summary>
    /// Shared game state lives on TheBrain.control and its CurrentGameManager. This component holds
    /// only the per-ship combo baselines, unlock latches, gun flags and shot timers.
    /// </summary>
    public class MothershipScript : MonoBehaviour
    {
        /// <summary>
        /// False makes this P1's ship, using P1's counters, health and CurrentActivePlayer input.
        /// True makes it P2's ship, and then UseComboCrate and HandleCombos act only in ToTheDeath.
        /// It is separate from ControlTypeDetectScript's isCoop, which is read for two-player
        /// ProtectMother.
        /// </summary>
        public bool IsCoop;
        /// <summary>
        /// Receives the shoot, use and gun-open parameters and the HealthPercent float, so every
        /// parameter name used in this class has to exist on its controller.
        /// </summary>
        public Animator ThisAnimator;
        public TextMeshProUGUI RandomCrateTMP;
        public SpriteRenderer ShieldSR;
        public SpriteRenderer ProtectorsSR;
        public SpriteRenderer BigBombSR;
        public SpriteRenderer AmmoSR;
        /// <summary>
        /// Each use button is shown when its crate unlocks and hidden whenever any crate is spent
        /// or the ship is initialised.
        /// </summary>
        public GameObject LeftUseButtonGO;
        public GameObject MidUseButtonGO;
        public GameObject RightUseButtonGO;
        public Transform LeftShootTrans;
        public Transform LeftMidShootTrans;
        public Transform RightMidShootTrans;
        public Transform RightShootTrans;
        /// <summary>
        /// Spots where ReleaseLeftTrans, ReleaseMidTrans and ReleaseRightTrans place their pooled
        /// drops.
        /// </summary>
        public Transform LeftReleaseTrans;
        public Transform MidReleaseTrans;
        public Transform RightReleaseTrans;

        /// <summary>
        /// Read by HandleShooting to run shot timers, and by HandleCombos to decide whether a
        /// gun-open bool still needs writing. This class itself only clears them, in
        /// InitialiseMothership.
        /// </summary>
        public bool IsShootingLeft;
        public bool IsShootingLeftMid;
        public bool IsShootingRightMid;
        public bool IsShootingRight;

        /// <summary>
        /// Seconds counted since each gun's last shoot trigger. A value of zero or less means the
        /// next HandleShooting call fires.
        /// </summary>
        float currentLeftShootTimer;
        float currentLeftMidShootTimer;
        float currentRightMidShootTimer;
        float currentRightShootTimer;

        /// <summary>
        /// The live combo counter at the moment a crate was last spent. It is subtracted from the
        /// live counter so that unlocks need fresh progress, and it is reset to 0 when the live
        /// counter falls below it.
        /// </summary>
        public int ComboStartNumberP1;
        public int ComboStartNumberP2;

        /// <summary>
        /// Latches set once the relative combo passes 10, 20 or 30. SetAllUseImagesToLowAlpha
        /// clears all three together, and UseComboCrate ignores a button whose latch is false.
        /// </summary>
        public bool LeftComboSet;
        public bool MidComboSet;
        public bool RightComboSet;

        /// <summary>
        /// Lets the critical-damage voice play only once. Only InitialiseMothership clears it, so
        /// healing back to 10 or more does not re-arm it.
        /// </summary>
        bool criticalDamageSaid;

        /// <summary>
        /// Renderers that are switched to the red flash material on a hit and then set back to
        /// SpritesDiffuseMat.
        /// </summary>
        public List<SpriteRenderer> FlashSRList = new List<SpriteRenderer>();
        /// <summary>
        /// Seconds between successive shoot triggers for one gun, counted in scaled frame time.
        /// </summary>
        public float ShootTimerMax = 6;

        /// <summary>
        /// Returns combo progress since the last crate use. Example: a P1ComboCounter of 27 with
        /// ComboStartNumberP1 at 12 gives 15, which passes the left crate threshold (&gt;10) but
        /// not the mid one (&gt;20).
        /// </summary>
        public int CurrentComboCounterP1()
        {
            return TheBrain.control.CurrentGameManager.P1ComboCounter - ComboStartNumberP1;
        }
        /// <summary>
        /// The P2 counterpart, used in co-op ProtectMother and on P2's ship in ToTheDeath.
        /// </summary>
        public int CurrentComboCounterP2()
        {
            return TheBrain.control.CurrentGameManager.P2ComboCounter - ComboStartNumberP2;
        }
        /// <summary>
        /// Every enable resets the ship, so a re-enabled mothership starts with full health, dimmed
        /// crates, closed guns and normal materials.
        /// </summary>
        void OnEnable()
        {
            InitialiseMothership();
        }
        private void Update()
        {
            // Every step below reads CurrentGameManager, so the frame is skipped until one exists.
            if (TheBrain.control.CurrentGameManager == null)
            {
                return;
            }

            // HandleCombos sets the unlocks before UseComboCrate checks them, so a crate reached
            // and pressed in the same frame is spent at once.
            HandleCombos();

            UseComboCrate();

            HandleShooting();

            CheckForCriticalDamage();
        }

        /// <summary>
        /// All four guns run the same timer. While a gun's flag is on, its trigger fires when the
        /// timer is at or below 0, the timer then counts up by deltaTime, and once it passes
        /// ShootTimerMax it snaps back to 0 so the next frame fires again. With ShootTimerMax at 6
        /// and steady 0.02 s frames, the first shot is immediate and the next comes about 301
        /// frames (6.02 s) later. Turning the flag off zeroes the timer, so a reopened gun shoots
        /// straight away.
        /// </summary>
        public void HandleShooting()
        {
            if (IsShootingLeft)
            {
                if (currentLeftShootTimer <= 0)
                {
                    ThisAnimator.SetTrigger("ShootLeftTrig");
                }
                currentLeftShootTimer += Time.deltaTime;
                if (currentLeftShootTimer > ShootTimerMax)
                {
                    currentLeftShootTimer = 0;
                }
            }
            else
            {
                currentLeftShootTimer = 0;
            }

            if (IsShootingLeftMid)
            {
                if (currentLeftMidShootTimer <= 0)
                {
                    ThisAnimator.SetTrigger("ShootLeftMidTrig");
                }
                currentLeftMidShootTimer += Time.deltaTime;
                if (currentLeftMidShootTimer > ShootTimerMax)
                {
                    currentLeftMidShootTimer = 0;
                }
            }
            else
            {
                currentLeftMidShootTimer = 0;
            }

            if (IsShootingRightMid)
            {
                if (currentRightMidShootTimer <= 0)
                {
                    ThisAnimator.SetTrigger("ShootRightMidTrig");
                }
                currentRightMidShootTimer += Time.deltaTime;
                if (currentRightMidShootTimer > ShootTimerMax)
                {
                    currentRightMidShootTimer = 0;
                }
            }
            else
            {
                currentRightMidShootTimer = 0;
            }

            if (IsShootingRight)
            {
                if (currentRightShootTimer <= 0)
                {
                    ThisAnimator.SetTrigger("ShootRightTrig");
                }
                currentRightShootTimer += Time.deltaTime;
                if (currentRightShootTimer > ShootTimerMax)
                {
                    currentRightShootTimer = 0;
                }
            }
            else
            {
                currentRightShootTimer = 0;
            }
        }

        /// <summary>
        /// Starts a timed material swap. The flash length is in scaled seconds because the
        /// coroutine waits with WaitForSeconds.
        /// </summary>
        public void FlashWhenHit(float flashTime)
        {
            StopCoroutine("FlashNowCo");
            StartCoroutine(FlashNowCo(flashTime));
        }

        /// <summary>
        /// Sets every listed renderer to FlashRedMat, waits flashTime, then gives all of them
        /// SpritesDiffuseMat rather than each renderer's earlier material. If the object is
        /// disabled during the wait, the coroutine stops, and InitialiseMothership puts
        /// SpritesDiffuseMat back on the next enable.
        /// </summary>
        IEnumerator FlashNowCo(float flashTime)
        {
            foreach (SpriteRenderer sr in FlashSRList)
            {
                sr.material = TheBrain.control.FlashRedMat;
            }

            yield return new WaitForSeconds(flashTime);
            foreach (SpriteRenderer sr in FlashSRList)
            {
                sr.material = TheBrain.control.SpritesDiffuseMat;
            }
        }

        /// <summary>
        /// Places one pooled shield drop at LeftReleaseTrans. It tries a random child of
        /// MotherDropsShield first and, if that child is already active, takes the first inactive
        /// child in order. If every child is active, nothing is spawned, and paused or game-over
        /// frames spawn nothing.
        /// </summary>
        public void ReleaseLeftTrans()
        {
            if (TheBrain.control.IsPaused || TheBrain.control.IsInGameOver)
            {
                return;
            }

            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to childCount - 1.
            int randomIndex = Random.Range(0, TheBrain.control.MotherDropsShield.childCount);

            if (!TheBrain.control.MotherDropsShield.GetChild(randomIndex).gameObject.activeSelf)
            {
                // The position is set before activation, so anything the drop runs on enable
                // already sees the release point.
                TheBrain.control.MotherDropsShield.GetChild(randomIndex).position = LeftReleaseTrans.position;
                TheBrain.control.MotherDropsShield.GetChild(randomIndex).gameObject.SetActive(true);
            }
            else
            {
                // Fallback scan. The return stops after one activation, so each call releases at
                // most a single drop.
                for (int i = 0; i < TheBrain.control.MotherDropsShield.childCount; i++)
                {
                    if (!TheBrain.control.MotherDropsShield.GetChild(i).gameObject.activeSelf)
                    {
                        TheBrain.control.MotherDropsShield.GetChild(i).position = LeftReleaseTrans.position;
                        TheBrain.control.MotherDropsShield.GetChild(i).gameObject.SetActive(true);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same pool pattern as ReleaseLeftTrans, drawing from MotherDropsBomb and placing
        /// the drop at MidReleaseTrans.
        /// </summary>
        public void ReleaseMidTrans()
        {
            if (TheBrain.control.IsPaused || TheBrain.control.IsInGameOver)
            {
                return;
            }

            int randomIndex = Random.Range(0, TheBrain.control.MotherDropsBomb.childCount);

            if (!TheBrain.control.MotherDropsBomb.GetChild(randomIndex).gameObject.activeSelf)
            {
                TheBrain.control.MotherDropsBomb.GetChild(randomIndex).position = MidReleaseTrans.position;
                TheBrain.control.MotherDropsBomb.GetChild(randomIndex).gameObject.SetActive(true);
            }
            else
            {
                for (int i = 0; i < TheBrain.control.MotherDropsBomb.childCount; i++)
                {
                    if (!TheBrain.control.MotherDropsBomb.GetChild(i).gameObject.activeSelf)
                    {
                        TheBrain.control.MotherDropsBomb.GetChild(i).position = MidReleaseTrans.position;
                        TheBrain.control.MotherDropsBomb.GetChild(i).gameObject.SetActive(true);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same pool pattern as ReleaseLeftTrans, drawing from MotherDropsRandom and
        /// placing the drop at RightReleaseTrans.
        /// </summary>
        public void ReleaseRightTrans()
        {
            if (TheBrain.control.IsPaused || TheBrain.control.IsInGameOver)
            {
                return;
            }

            int randomIndex = Random.Range(0, TheBrain.control.MotherDropsRandom.childCount);

            if (!TheBrain.control.MotherDropsRandom.GetChild(randomIndex).gameObject.activeSelf)
            {
                TheBrain.control.MotherDropsRandom.GetChild(randomIndex).position = RightReleaseTrans.position;
                TheBrain.control.MotherDropsRandom.GetChild(randomIndex).gameObject.SetActive(true);
            }
            else
            {
                for (int i = 0; i < TheBrain.control.MotherDropsRandom.childCount; i++)
                {
                    if (!TheBrain.control.MotherDropsRandom.GetChild(i).gameObject.activeSelf)
                    {
                        TheBrain.control.MotherDropsRandom.GetChild(i).position = RightReleaseTrans.position;
                        TheBrain.control.MotherDropsRandom.GetChild(i).gameObject.SetActive(true);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Spends an unlocked crate when its use button is pressed. The buttons form an else-if
        /// chain, so at most one crate fires per frame, LeftUse beats MidUse and RightUse, and a
        /// press on a locked crate still ends the chain. Spending dims all icons, hides every
        /// button, clears all three latches and sets the start number to the current counter.
        /// Example: a counter of 35 with start 0 has all three crates unlocked. Pressing MidUse
        /// sets the start to 35 and also drops the left and right unlocks, so the left crate needs
        /// a counter above 45 again.
        /// </summary>
        public void UseComboCrate()
        {
            // On P1's ship, modes other than ProtectMother and ToTheDeath take no crate input.
            if (!IsCoop)
            {
                if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother)
                {
                    // In co-op Protect Mother the two players share one mothership, so either
                    // player's press uses the shared crate and both players' combo starts are
                    // rebased.
                    if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        // With one player, only CurrentActivePlayer's presses count, and only P1's
                        // start number is rebased.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("LeftUse"))
                        {
                            if (LeftComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ThisAnimator.SetTrigger("LeftUseTrig");
                            }
                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("MidUse"))
                        {
                            if (MidComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ThisAnimator.SetTrigger("MidUseTrig");
                            }
                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("RightUse"))
                        {
                            if (RightComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ThisAnimator.SetTrigger("RightUseTrig");
                            }
                        }
                    }
                    else
                    {
                        // Both start numbers are rebased here because HandleCombos unlocks a crate
                        // when either player's relative count passes a threshold. If only one were
                        // rebased, the other's older progress would unlock the crates again on the
                        // next frame.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("LeftUse"))
                        {
                            if (LeftComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                                ThisAnimator.SetTrigger("LeftUseTrig");
                            }
                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("MidUse"))
                        {
                            if (MidComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                                ThisAnimator.SetTrigger("MidUseTrig");
                            }
                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("RightUse"))
                        {
                            if (RightComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                                ThisAnimator.SetTrigger("RightUseTrig");
                            }
                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("LeftUse"))
                        {
                            if (LeftComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                                ThisAnimator.SetTrigger("LeftUseTrig");
                            }
                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("MidUse"))
                        {
                            if (MidComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                                ThisAnimator.SetTrigger("MidUseTrig");
                            }
                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("RightUse"))
                        {
                            if (RightComboSet)
                            {
                                SetAllUseImagesToLowAlpha();
                                ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                                ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                                ThisAnimator.SetTrigger("RightUseTrig");
                            }
                        }
                    }
                }
                else if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
                {
                    // In ToTheDeath, P1's ship reads only CurrentActivePlayer and rebases only
                    // ComboStartNumberP1.
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("LeftUse"))
                    {
                        if (LeftComboSet)
                        {
                            SetAllUseImagesToLowAlpha();
                            ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                            ThisAnimator.SetTrigger("LeftUseTrig");
                        }
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("MidUse"))
                    {
                        if (MidComboSet)
                        {
                            SetAllUseImagesToLowAlpha();
                            ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                            ThisAnimator.SetTrigger("MidUseTrig");
                        }
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("RightUse"))
                    {
                        if (RightComboSet)
                        {
                            SetAllUseImagesToLowAlpha();
                            ComboStartNumberP1 = TheBrain.control.CurrentGameManager.P1ComboCounter;
                            ThisAnimator.SetTrigger("RightUseTrig");
                        }
                    }
                }
            }
            else
            {
                // TTD P2 as it's always P2
                if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
                {
                    // Reads CurrentActiveCoopPlayer's buttons and rebases only ComboStartNumberP2.
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("LeftUse"))
                    {
                        if (LeftComboSet)
                        {
                            SetAllUseImagesToLowAlpha();
                            ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                            ThisAnimator.SetTrigger("LeftUseTrig");
                        }
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("MidUse"))
                    {
                        if (MidComboSet)
                        {
                            SetAllUseImagesToLowAlpha();
                            ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                            ThisAnimator.SetTrigger("MidUseTrig");
                        }
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("RightUse"))
                    {
                        if (RightComboSet)
                        {
                            SetAllUseImagesToLowAlpha();
                            ComboStartNumberP2 = TheBrain.control.CurrentGameManager.P2ComboCounter;
                            ThisAnimator.SetTrigger("RightUseTrig");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns combo counts into crate unlocks and open guns for the player or players that the
        /// ship and mode select. Crate unlocks use the count relative to the start number (&gt;10
        /// left, &gt;20 mid, &gt;30 right) and stay latched until a crate is spent. Guns use the
        /// raw counter (&gt;10 left-mid, &gt;20 right-mid, &gt;30 left, &gt;40 right) and close
        /// again when it falls back. Example: a raw counter of 32 with start 15 gives a relative
        /// 17, so only the left crate unlocks, while the left-mid, right-mid and left guns are
        /// open.
        /// </summary>
        public void HandleCombos()
        {
            // Repeats Update's guard, because this public method reads the game manager
            // throughout.
            if (TheBrain.control.CurrentGameManager == null)
            {
                return;
            }

            if (!IsCoop)
            {
                if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother)
                {
                    if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        // A live counter below the start number means the counter has gone down.
                        // Setting the start to 0 keeps the relative count non-negative. Example:
                        // with start 20 and the counter dropping to 3, the start becomes 0 and the
                        // relative count is 3.
                        if (TheBrain.control.CurrentGameManager.P1ComboCounter < ComboStartNumberP1)
                        {
                            ComboStartNumberP1 = 0;
                        }

                        // Each unlock is checked on its own, so a jump straight past 30 unlocks
                        // all three crates in one frame.
                        if (!LeftComboSet)
                        {
                            if (CurrentComboCounterP1() > 10)
                            {
                                TurnOnLeftUse();
                                LeftComboSet = true;
                            }
                        }

                        if (!MidComboSet)
                        {
                            if (CurrentComboCounterP1() > 20)
                            {
                                TurnOnMidUse();
                                MidComboSet = true;
                            }
                        }

                        if (!RightComboSet)
                        {
                            if (CurrentComboCounterP1() > 30)
                            {
                                TurnOnRightUse();
                                RightComboSet = true;
                            }
                        }

                        // Guns follow the raw counter, so spending a crate does not close them.
                        // The bool is written only when IsShootingLeftMid disagrees with the
                        // wanted state, and this class never sets that flag to true itself.
                        if (TheBrain.control.CurrentGameManager.P1ComboCounter > 10)
                        {
                            if (!IsShootingLeftMid)
                            {
                                ThisAnimator.SetBool("LeftMidGunOpen", true);
                            }
                        }
                        else
                        {
                            if (IsShootingLeftMid)
                            {
                                ThisAnimator.SetBool("LeftMidGunOpen", false);
                            }
                        }

                        if (TheBrain.control.CurrentGameManager.P1ComboCounter > 20)
                        {
                            if (!IsShootingRightMid)
                            {
                                ThisAnimator.SetBool("RightMidGunOpen", true);
                            }
                        }
                        else
                        {
                            if (IsShootingRightMid)
                            {
                                ThisAnimator.SetBool("RightMidGunOpen", false);
                            }
                        }

                        if (TheBrain.control.CurrentGameManager.P1ComboCounter > 30)
                        {
                            if (!IsShootingLeft)
                            {
                                ThisAnimator.SetBool("LeftGunOpen", true);
                            }
                        }
                        else
                        {
                            if (IsShootingLeft)
                            {
                                ThisAnimator.SetBool("LeftGunOpen", false);
                            }
                        }

                        if (TheBrain.control.CurrentGameManager.P1ComboCounter > 40)
                        {
                            if (!IsShootingRight)
                            {
                                ThisAnimator.SetBool("RightGunOpen", true);
                            }
                        }
                        else
                        {
                            if (IsShootingRight)
                            {
                                ThisAnimator.SetBool("RightGunOpen", false);
                            }
                        }
                    }
                    else
                    {
                        // In co-op, each player's start number is repaired separately, and any
                        // crate unlocks when either player passes its threshold.
                        if (TheBrain.control.CurrentGameManager.P1ComboCounter < ComboStartNumberP1)
                        {
                            ComboStartNumberP1 = 0;
                        }
                        if (TheBrain.control.CurrentGameManager.P2ComboCounter < ComboStartNumberP2)
                        {
                            ComboStartNumberP2 = 0;
                        }

                        if (!LeftComboSet)
                        {
                            if (CurrentComboCounterP1() > 10 || CurrentComboCounterP2() > 10)
                            {
                                TurnOnLeftUse();
                                LeftComboSet = true;
                            }
                        }

                        if (!MidComboSet)
                        {
                            if (CurrentComboCounterP1() > 20 || CurrentComboCounterP2() > 20)
                            {
                                TurnOnMidUse();
                                MidComboSet = true;
                            }
                        }

                        if (!RightComboSet)
                        {
                            if (CurrentComboCounterP1() > 30 || CurrentComboCounterP2() > 30)
                            {
                                TurnOnRightUse();
                                RightComboSet = true;
                            }
                        }

                        // A gun opens when either raw counter passes its threshold and closes only
                        // once both are at or below it.
                        if (TheBrain.control.CurrentGameManager.P1ComboCounter > 10 || TheBrain.control.CurrentGameManager.P2ComboCounter > 10)
                        {
                            if (!IsShootingLeftMid)
                            {
                                ThisAnimator.SetBool("LeftMidGunOpen", true);
                            }
                        }
                        else
                        {
                            if (IsShootingLeftMid)
                            {
                                ThisAnimator.SetBool("LeftMidGunOpen", false);
                            }
                        }

                        if (TheBrain.control.CurrentGameManager.P1ComboCounter > 20 || TheBrain.control.CurrentGameManager.P2ComboCounter > 20)
                        {
                            if (!IsShootingRightMid)
                            {
                                ThisAnimator.SetBool("RightMidGunOpen", true);
                            }
                        }
                        else
                        {
                            if (IsShootingRightMid)
                            {
                                ThisAnimator.SetBool("RightMidGunOpen", false);
                            }
                        }

                        if (TheBrain.control.CurrentGameManager.P1ComboCounter > 30 || TheBrain.control.CurrentGameManager.P2ComboCounter > 30)
                        {
                            if (!IsShootingLeft)
                            {
                                ThisAnimator.SetBool("LeftGunOpen", true);
                            }
                        }
                        else
                        {
                            if (IsShootingLeft)
                            {
                                ThisAnimator.SetBool("LeftGunOpen", false);
                            }
                        }

                        if (TheBrain.control.CurrentGameManager.P1ComboCounter > 40 || TheBrain.control.CurrentGameManager.P2ComboCounter > 40)
                        {
                            if (!IsShootingRight)
                            {
                                ThisAnimator.SetBool("RightGunOpen", true);
                            }
                        }
                        else
                        {
                            if (IsShootingRight)
                            {
                                ThisAnimator.SetBool("RightGunOpen", false);
                            }
                        }
                    }
                }
                else if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
                {
                    // P1's ship in ToTheDeath applies the same rules as single-player
                    // ProtectMother, using only P1's counter.
                    if (TheBrain.control.CurrentGameManager.P1ComboCounter < ComboStartNumberP1)
                    {
                        ComboStartNumberP1 = 0;
                    }

                    if (!LeftComboSet)
                    {
                        if (CurrentComboCounterP1() > 10)
                        {
                            TurnOnLeftUse();
                            LeftComboSet = true;
                        }
                    }

                    if (!MidComboSet)
                    {
                        if (CurrentComboCounterP1() > 20)
                        {
                            TurnOnMidUse();
                            MidComboSet = true;
                        }
                    }

                    if (!RightComboSet)
                    {
                        if (CurrentComboCounterP1() > 30)
                        {
                            TurnOnRightUse();
                            RightComboSet = true;
                        }
                    }

                    if (TheBrain.control.CurrentGameManager.P1ComboCounter > 10)
                    {
                        if (!IsShootingLeftMid)
                        {
                            ThisAnimator.SetBool("LeftMidGunOpen", true);
                        }
                    }
                    else
                    {
                        if (IsShootingLeftMid)
                        {
                            ThisAnimator.SetBool("LeftMidGunOpen", false);
                        }
                    }

                    if (TheBrain.control.CurrentGameManager.P1ComboCounter > 20)
                    {
                        if (!IsShootingRightMid)
                        {
                            ThisAnimator.SetBool("RightMidGunOpen", true);
                        }
                    }
                    else
                    {
                        if (IsShootingRightMid)
                        {
                            ThisAnimator.SetBool("RightMidGunOpen", false);
                        }
                    }

                    if (TheBrain.control.CurrentGameManager.P1ComboCounter > 30)
                    {
                        if (!IsShootingLeft)
                        {
                            ThisAnimator.SetBool("LeftGunOpen", true);
                        }
                    }
                    else
                    {
                        if (IsShootingLeft)
                        {
                            ThisAnimator.SetBool("LeftGunOpen", false);
                        }
                    }

                    if (TheBrain.control.CurrentGameManager.P1ComboCounter > 40)
                    {
                        if (!IsShootingRight)
                        {
                            ThisAnimator.SetBool("RightGunOpen", true);
                        }
                    }
                    else
                    {
                        if (IsShootingRight)
                        {
                            ThisAnimator.SetBool("RightGunOpen", false);
                        }
                    }
                }
            }
            else
            {
                // P2's ship acts only in ToTheDeath, using P2's counter and start number. In every
                // other mode HandleCombos does nothing for it.
                if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
                {
                    if (TheBrain.control.CurrentGameManager.P2ComboCounter < ComboStartNumberP2)
                    {
                        ComboStartNumberP2 = 0;
                    }

                    if (!LeftComboSet)
                    {
                        if (CurrentComboCounterP2() > 10)
                        {
                            TurnOnLeftUse();
                            LeftComboSet = true;
                        }
                    }

                    if (!MidComboSet)
                    {
                        if (CurrentComboCounterP2() > 20)
                        {
                            TurnOnMidUse();
                            MidComboSet = true;
                        }
                    }

                    if (!RightComboSet)
                    {
                        if (CurrentComboCounterP2() > 30)
                        {
                            TurnOnRightUse();
                            RightComboSet = true;
                        }
                    }

                    if (TheBrain.control.CurrentGameManager.P2ComboCounter > 10)
                    {
                        if (!IsShootingLeftMid)
                        {
                            ThisAnimator.SetBool("LeftMidGunOpen", true);
                        }
                    }
                    else
                    {
                        if (IsShootingLeftMid)
                        {
                            ThisAnimator.SetBool("LeftMidGunOpen", false);
                        }
                    }

                    if (TheBrain.control.CurrentGameManager.P2ComboCounter > 20)
                    {
                        if (!IsShootingRightMid)
                        {
                            ThisAnimator.SetBool("RightMidGunOpen", true);
                        }
                    }
                    else
                    {
                        if (IsShootingRightMid)
                        {
                            ThisAnimator.SetBool("RightMidGunOpen", false);
                        }
                    }

                    if (TheBrain.control.CurrentGameManager.P2ComboCounter > 30)
                    {
                        if (!IsShootingLeft)
                        {
                            ThisAnimator.SetBool("LeftGunOpen", true);
                        }
                    }
                    else
                    {
                        if (IsShootingLeft)
                        {
                            ThisAnimator.SetBool("LeftGunOpen", false);
                        }
                    }

                    if (TheBrain.control.CurrentGameManager.P2ComboCounter > 40)
                    {
                        if (!IsShootingRight)
                        {
                            ThisAnimator.SetBool("RightGunOpen", true);
                        }
                    }
                    else
                    {
                        if (IsShootingRight)
                        {
                            ThisAnimator.SetBool("RightGunOpen", false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the ship's starting state. It fills health when a game manager exists, restores
        /// normal materials, dims the crates, and clears the combo baselines, latches, gun flags
        /// and timers, then sets all four gun-open bools to false.
        /// </summary>
        public void InitialiseMothership()
        {
            if (TheBrain.control != null)
            {
                if (TheBrain.control.CurrentGameManager != null)
                {
                    SetHealthToMax();
                }
            }

            // Undoes any flash material left behind when the object was disabled during
            // FlashNowCo.
            foreach (SpriteRenderer sr in FlashSRList)
            {
                sr.material = TheBrain.control.SpritesDiffuseMat;
            }

            criticalDamageSaid = false;

            // Besides dimming, this hides the use buttons and clears the latches before the start
            // numbers are zeroed.
            SetAllUseImagesToLowAlpha();
            ComboStartNumberP1 = 0;
            ComboStartNumberP2 = 0;

            LeftComboSet = false;
            MidComboSet = false;
            RightComboSet = false;

            IsShootingLeft = false;
            IsShootingLeftMid = false;
            IsShootingRightMid = false;
            IsShootingRight = false;

            currentLeftShootTimer = 0;
            currentLeftMidShootTimer = 0;
            currentRightMidShootTimer = 0;
            currentRightShootTimer = 0;

            ThisAnimator.SetBool("LeftGunOpen", false);
            ThisAnimator.SetBool("LeftMidGunOpen", false);
            ThisAnimator.SetBool("RightMidGunOpen", false);
            ThisAnimator.SetBool("RightGunOpen", false);
        }
        /// <summary>
        /// Plays the critical-damage voice once health drops below 10, and queues its subtitle when
        /// subtitles are on. A health of 10 does not trigger it, but 9 does. P1's ship uses P1's
        /// voice set and passes false to AddSubToList, while P2's ship uses P2's voice set and
        /// passes true.
        /// </summary>
        public void CheckForCriticalDamage()
        {
            if (!IsCoop)
            {
                if (TheBrain.control.CurrentGameManager.CurrentP1MotherHealth < 10)
                {
                    if (!criticalDamageSaid)
                    {
                        TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.DamageCriticalVoice, transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
                        if (TheBrain.control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.DamageCriticalSubtitle);
                        }
                        criticalDamageSaid = true;
                    }
                }
            }
            else
            {
                if (TheBrain.control.CurrentGameManager.CurrentP2MotherHealth < 10)
                {
                    if (!criticalDamageSaid)
                    {
                        TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.DamageCriticalVoice, transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
                        if (TheBrain.control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + TheBrain.control.CurrentSubtitleStringHolder.DamageCriticalSubtitle);
                        }
                        criticalDamageSaid = true;
                    }
                }
            }
        }

        /// <summary>
        /// Brings the shield and protector icons to full alpha and shows the left use button.
        /// HandleCombos sets LeftComboSet alongside this call.
        /// </summary>
        public void TurnOnLeftUse()
        {
            SetImageAlpha(ShieldSR, 1f);
            SetImageAlpha(ProtectorsSR, 1f);
            LeftUseButtonGO.SetActive(true);
        }

        /// <summary>
        /// Brings the bomb and ammo icons to full alpha and shows the mid use button.
        /// </summary>
        public void TurnOnMidUse()
        {
            SetImageAlpha(BigBombSR, 1f);
            SetImageAlpha(AmmoSR, 1f);
            MidUseButtonGO.SetActive(true);
        }

        /// <summary>
        /// Brings the random-crate label to full alpha and shows the right use button.
        /// </summary>
        public void TurnOnRightUse()
        {
            SetTMPAlpha(RandomCrateTMP, 1f);
            RightUseButtonGO.SetActive(true);
        }

        /// <summary>
        /// Builds a new Color with the same RGB, because one field of a struct returned by the
        /// color property cannot be assigned in place.
        /// </summary>
        void SetImageAlpha(SpriteRenderer image, float alpha)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
        }

        void SetTMPAlpha(TextMeshProUGUI tmp, float alpha)
        {
            tmp.color = new Color(tmp.color.r, tmp.color.g, tmp.color.b, alpha);
        }

        /// <summary>
        /// Gives every crate its locked look (alpha 0.2, buttons hidden) and clears all three
        /// latches. It therefore also serves as the latch reset when a crate is spent.
        /// </summary>
        void SetAllUseImagesToLowAlpha()
        {
            SetImageAlpha(ShieldSR, 0.2f);
            SetImageAlpha(ProtectorsSR, 0.2f);
            SetImageAlpha(BigBombSR, 0.2f);
            SetImageAlpha(AmmoSR, 0.2f);
            SetTMPAlpha(RandomCrateTMP, 0.2f);

            LeftUseButtonGO.SetActive(false);
            MidUseButtonGO.SetActive(false);
            RightUseButtonGO.SetActive(false);

            LeftComboSet = false;
            MidComboSet = false;
            RightComboSet = false;
        }

        /// <summary>
        /// Fills this ship's health to MaxMotherHealth and its bar to 1. P1's ship uses the central
        /// bar outside ToTheDeath and P1MotherFill inside it, while P2's ship has a bar only in
        /// ToTheDeath.
        /// </summary>
        public void SetHealthToMax()
        {
            if (!IsCoop)
            {
                TheBrain.control.CurrentGameManager.CurrentP1MotherHealth = TheBrain.control.CurrentGameManager.MaxMotherHealth;

                // HealthPercent receives the raw health value rather than a fraction, so any
                // animator threshold on it is in health units.
                ThisAnimator.SetFloat("HealthPercent", TheBrain.control.CurrentGameManager.CurrentP1MotherHealth);

                if (TheBrain.control.CurrentGameMode != TheBrain.GameMode.ToTheDeath)
                {
                    TheBrain.control.CentralMotherFill.fillAmount = 1;
                }
                else
                {
                    TheBrain.control.P1MotherFill.fillAmount = 1;
                }
            }
            else
            {
                TheBrain.control.CurrentGameManager.CurrentP2MotherHealth = TheBrain.control.CurrentGameManager.MaxMotherHealth;

                ThisAnimator.SetFloat("HealthPercent", TheBrain.control.CurrentGameManager.CurrentP2MotherHealth);

                if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
                {
                    TheBrain.control.P2MotherFill.fillAmount = 1;
                }
            }
        }

        /// <summary>
        /// Subtracts damage from this ship's health, clamped at 0, updates the animator and the
        /// matching bar, and destroys the ship at 0. Nothing happens during game over. Example:
        /// health 7 and amount 10 give Mathf.Max(0, -3) = 0, a fill of 0 and a call to
        /// KillMothership. With max 100 and health 75 the fill is 0.75, and the float casts avoid
        /// integer division, which would give 0.
        /// </summary>
        public void TakeDamage(int amount)
        {
            if (!TheBrain.control.IsInGameOver)
            {
                if (!IsCoop)
                {
                    TheBrain.control.CurrentGameManager.CurrentP1MotherHealth = Mathf.Max(0, TheBrain.control.CurrentGameManager.CurrentP1MotherHealth - amount);

                    ThisAnimator.SetFloat("HealthPercent", TheBrain.control.CurrentGameManager.CurrentP1MotherHealth);

                    if (TheBrain.control.CurrentGameMode != TheBrain.GameMode.ToTheDeath)
                    {
                        TheBrain.control.CentralMotherFill.fillAmount = (float)TheBrain.control.CurrentGameManager.CurrentP1MotherHealth / (float)TheBrain.control.CurrentGameManager.MaxMotherHealth;
                        
                        // Reset the challenge counter
                        if (TheBrain.control.CurrentGameManager.LookingToProtectMother)
                        {
                            TheBrain.control.CurrentGameManager.P1ChallengeCounter = 0;
                            TheBrain.control.CurrentGameManager.P2ChallengeCounter = 0;
                        }
                    }
                    else
                    {
                        TheBrain.control.P1MotherFill.fillAmount = (float)TheBrain.control.CurrentGameManager.CurrentP1MotherHealth / (float)TheBrain.control.CurrentGameManager.MaxMotherHealth;
                    }

                    // With health held at 0, each later hit calls KillMothership again until
                    // IsInGameOver becomes true.
                    if (TheBrain.control.CurrentGameManager.CurrentP1MotherHealth <= 0)
                    {
                        KillMothership();
                    }
                }
                else
                {
                    // P2's ship updates a bar only in ToTheDeath, but its health, animator and
                    // destruction are handled in every mode.
                    TheBrain.control.CurrentGameManager.CurrentP2MotherHealth = Mathf.Max(0, TheBrain.control.CurrentGameManager.CurrentP2MotherHealth - amount);

                    ThisAnimator.SetFloat("HealthPercent", TheBrain.control.CurrentGameManager.CurrentP2MotherHealth);

                    if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
                    {
                        TheBrain.control.P2MotherFill.fillAmount = (float)TheBrain.control.CurrentGameManager.CurrentP2MotherHealth / (float)TheBrain.control.CurrentGameManager.MaxMotherHealth;
                    }

                    if (TheBrain.control.CurrentGameManager.CurrentP2MotherHealth <= 0)
                    {
                        KillMothership();
                    }
                }
            }
        }

        /// <summary>
        /// Outside ToTheDeath, losing the mothership force-destroys P1's ship, and P2's as well in
        /// co-op, then shows the central destroyed text. In ToTheDeath only the owning player's
        /// ship is destroyed and that side's destroyed text is shown.
        /// </summary>
        public void KillMothership()
        {
            if (TheBrain.control.CurrentGameMode != TheBrain.GameMode.ToTheDeath)
            {
                if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                {
                    TheBrain.control.P1ShipSelector.DamageToDestroyEvenIfInvincible();
                }
                else
                {
                    TheBrain.control.P1ShipSelector.DamageToDestroyEvenIfInvincible();
                    TheBrain.control.P2ShipSelector.DamageToDestroyEvenIfInvincible();
                }

                TheBrain.control.CentralMothershipDestroyedTMP.gameObject.SetActive(true);
            }
            else
            {
                if (!IsCoop)
                {
                    TheBrain.control.P1ShipSelector.DamageToDestroyEvenIfInvincible();
                    TheBrain.control.P1MothershipDestroyedTMP.gameObject.SetActive(true);
                }
                else
                {
                    TheBrain.control.P2ShipSelector.DamageToDestroyEvenIfInvincible();
                    TheBrain.control.P2MothershipDestroyedTMP.gameObject.SetActive(true);
                }
            }
        }
    }
}
