/*
 * Holds per-match state for a one- or two-player shooter match and drives its HUD through the
 * shared `control` object. OnEnable resets every counter, challenge flag, pool and HUD label, then
 * places and shows HUD elements for the current game mode. RunClock adds Time.deltaTime once the
 * start press is seen, formats an HH:MM:SS clock and, in ToTheDeath, runs a ten-second red
 * countdown with beeps and a closing gong. Kill totals minus a per-player baseline pick how many
 * punishment buttons show. Each escaped enemy goes through IncrementEscapedCount, then
 * LaunchAttackOnMother, then ActivateMotherAttackEnemy, which wakes one pooled attacker at a spawn
 * point under TopHolder.
 */
using UnityEngine;
using static TelraVan.TheBrain;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace TelraVan {

public partial class GameManagerScript : MonoBehaviour {
    public float StartLoadingPause;
    public GameMode GameMode;
    public Transform PlayerOneStartTrans;
    public Transform PlayerTwoStartTrans;
    public bool IsInBoss = false;
    public bool BossDefeated;
    public int P1TotalKillCount = 0;
    public int P2TotalKillCount = 0;
    /// <summary>
    /// Baseline taken from P1TotalKillCount; CurrentTotalPunishmentKills subtracts it, so only
    /// kills after this mark count toward P1's punishment buttons.
    /// </summary>
    public int P1PunishmentStartKillCount = 0;
    /// <summary>
    /// Same baseline for P2, subtracted from P2TotalKillCount.
    /// </summary>
    public int P2PunishmentStartKillCount = 0;
    public bool HasTurnedOffLoadingScreen = false;
    /// <summary>
    /// One-shot flags for the countdown beeps in RunClock: Counted2 through Counted10 each stop
    /// their second's beep from replaying on later frames within that second. Counted11 guards the
    /// gong at full time.
    /// </summary>
    public bool Counted10;
    public bool Counted9;
    public bool Counted8;
    public bool Counted7;
    public bool Counted6;
    public bool Counted5;
    public bool Counted4;
    public bool Counted3;
    public bool Counted2;
    public bool Counted1;
    public bool SaidExtraTime;
    public bool Counted11;
    public PlayerType WinningPlayer;
    /// <summary>
    /// Seconds within the current minute, kept as a float that gains Time.deltaTime. RunClock sets
    /// it back to 0 once its floor reaches 60.
    /// </summary>
    public float CurrentSecond;
    public int CurrentMinute = 0;
    public int CurrentHour = 0;
    /// <summary>
    /// Reset to false in OnEnable. While startPressDetected is false, RunClock shows 00:00:00 and
    /// does not advance.
    /// </summary>
    bool readyForStartPress;
    bool startPressDetected;
    /// <summary>
    /// Spawn-point index last used for a mother attacker, so the next pick can avoid the same
    /// point. Outside ToTheDeath both players share it; in ToTheDeath it is P1's only.
    /// </summary>
    public int LastMotherPunishmentTrans;
    /// <summary>
    /// P2's last spawn-point index in ToTheDeath, kept separate so the two players' repeat checks
    /// do not interfere.
    /// </summary>
    public int LastMotherPunishmentTransP2;
    bool isRelaunching;
    public int CurrentP1MotherHealth;
    public int CurrentP2MotherHealth;
    public int P1ComboCounter;
    public int P2ComboCounter;
    public int P1EscapedEnemiesCount;
    public int P2EscapedEnemiesCount;
    public float P1ComboTimer;
    public float P2ComboTimer;
    public bool LevelHasStarted = false;
    public int CurrentScore;
    public int CurrentScoreP2;
    bool CheckedWinner = false;

    public bool PauseChallenge = false;
    public float pauseChallengeCounter;

    public CameraShaker MainCamShaker;

    bool CursorSetToTarget;


    [Space(5f)]
    [Header("CHALLENGE STUFF")]
    public float P1EnemyKillCount;
    public float P2EnemyKillCount;
    public float P1ChallengeCounter;
    public float P2ChallengeCounter;
    public bool LookingForAstroids;
    public bool LookingForEnemies;
    public bool LookingForEnemiesOnly;
    public bool LookingForEnemyProjectiles;
    public bool LookingToProtectMother;
    public bool LookingForBigBombKills;
    public bool LookingForBigShotKills;
    public bool IsLookingForCombos;
    public int NumberOfBigshotKillRequired;
    bool Check_SteamAch;



    public Transform CurrentEnemyPool;

    bool RunningGameModeCoroutine = false;
    public bool HasClearedEnemies = false;
    public bool HasCheckedScores = false;
    public bool CheckBigBombs = false;
    public bool CheckShield = false;

    /// <summary>
    /// Starts the SetStartLoadingPauseCo coroutine once, when the component first starts.
    /// </summary>
    private void Start () {
        StopCoroutine (SetStartLoadingPauseCo ());
        StartCoroutine (SetStartLoadingPauseCo ());
    }
    //------------------------STARTUP--------------------------
    void OnEnable () {

        ControlTypeDetectScript.controlDetectStatic.ClearAllSubs();
        // Turns the tick-tock sound off here because RunClock only switches it on during a
        // ToTheDeath final countdown. This way a match never starts with it running.
        control.TickTockTimerOnInPause = false;
        control.TickTockASGO.SetActive (false);
        control.SteamPanelOnMenuScript.CancelInvoke ();
        control.SteamPanelOnMenuScript.StopAllCoroutines ();
        control.SteamPanelOnMenuScript.gameObject.SetActive (false);
        Check_SteamAch = false;

        BossDefeated = false;
        IsInBoss = false;

        VisibleEnemyList.Clear ();

        //CHALLENGE STUFF
        P1EnemyKillCount = 0;
        P2EnemyKillCount = 0;
        P1ChallengeCounter = 0;
        P2ChallengeCounter = 0;
        LookingForAstroids = false;
        LookingForEnemies = false;
        LookingForEnemiesOnly = false;
        LookingForEnemyProjectiles = false;
        LookingToProtectMother = false;
        LookingForBigBombKills = false;
        LookingForBigShotKills = false;
        IsLookingForCombos = false;
        NumberOfBigshotKillRequired = 0;
        pauseChallengeCounter = 0;

        PauseChallenge = false;



        HasTurnedOffLoadingScreen = false;
        // Clears the stored game-over score and writes zeroed score, combo and escaped labels in
        // the current language, so the HUD shows 0 before any scoring event updates it.
        control.GameOverScore = "";
        control.CentralScoreTMP.text = control.CurrentLanguageStringHolder.Score + ": 0";
        control.P1ScoreTMP.text = "P1 " + control.CurrentLanguageStringHolder.Score + ": 0";
        control.P2ScoreTMP.text = "P2 " + control.CurrentLanguageStringHolder.Score + ": 0";
        control.P1ComboTMP.text = control.CurrentLanguageStringHolder.Combo + ": 0";
        control.P2ComboTMP.text = control.CurrentLanguageStringHolder.Combo + ": 0";
        control.CentralMothershipDestroyedTMP.gameObject.SetActive (false);
        control.P1MothershipDestroyedTMP.gameObject.SetActive (false);
        control.P2MothershipDestroyedTMP.gameObject.SetActive (false);
        P1TotalKillCount = 0;
        P1PunishmentStartKillCount = 0;
        P2TotalKillCount = 0;
        P2PunishmentStartKillCount = 0;
        CheckedWinner = false;
        WinningPlayer = PlayerType.none;
        // Enemy spacing goes back to its starting range, so any difficulty ramp from the previous
        // match does not carry over.
        EnemyGapMin = StartEnemyGapMin;
        EnemyGapMax = StartEnemyGapMax;
        control.LoadingAnimator.SetBool ("IsReady", false);
        readyForStartPress = false;
        startPressDetected = false;
        control.UnpausedSnapshot.TransitionTo (0.02f);
        P1EscapedEnemiesCount = 0;
        control.P1EscapedTMP.text = control.CurrentLanguageStringHolder.Escaped + ": 0";
        P2EscapedEnemiesCount = 0;
        control.P2EscapedTMP.text = control.CurrentLanguageStringHolder.Escaped + ": 0";
        isRelaunching = false;
        // The relaunch countdown starts at 15, and both relaunch labels are written with 15 to
        // match, then hidden until needed.
        CurrentRelaunchWaitMax = 15;
        currentRelaunchWait = CurrentRelaunchWaitMax;
        control.P1RelaunchTMP.text = " " + control.CurrentLanguageStringHolder.RelaunchIn + " 15";
        control.P2RelaunchTMP.text = control.CurrentLanguageStringHolder.RelaunchIn + " 15";
        control.P1RelaunchTMP.gameObject.SetActive (false);
        control.P2RelaunchTMP.gameObject.SetActive (false);
        // Resets both players' combos: false selects P1 and true selects P2, as in the other
        // isCoop methods.
        ResetCombo (false);
        ResetCombo (true);
        ResetEnemyPools ();
        // -1 marks "no enemy or group shot yet", so it cannot match any real index on the first
        // comparison.
        LastGHEnemyShotP1 = -1;
        LastGHEnemyShotP2 = -1;
        GroupHolderShotP1 = -1;
        GroupHolderShotP2 = -1;
        control.HUDOverlay.SetActive (true);
        control.ResetScore ();
        HasCheckedScores = false;
        // -1 means no enemy start point has been used yet, so the first spawn is never treated as
        // a repeat.
        lastUsedLeftEnemeyStartTrans = -1;
        lastUsedRightEnemyStartTrans = -1;
        RunningGameModeCoroutine = false;
        HasClearedEnemies = false;
        // Publishes this instance on control. Code that goes through control.CurrentGameManager
        // reaches the manager of the match now starting.
        control.CurrentGameManager = this;
        LongTermMemory.longTermMemory.SaveTelraVanGame ();
        control.isInStartMenu = false;
        control.IsInGameOver = false;
        // New matches always draw enemies from EnemyPool1.
        CurrentEnemyPool = control.EnemyPool1;
        CheckHUD ();
        // Both flags are raised so shield and big-bomb state get checked after the reset.
        CheckShield = true;
        CheckBigBombs = true;
        control.SideLinesGO.SetActive (true);
        control.P1WinnerLoserTMP.gameObject.SetActive (false);
        control.P2WinnerLoserTMP.gameObject.SetActive (false);
        control.P1DarknessGO.SetActive(false);
        control.P2DarknessGO.SetActive(false);

        // ToTheDeath is split-screen versus: the clock goes to the top, the middle line shows,
        // each player gets a mothership, a combo label, an escaped label and a punishment meter.
        // ProtectMother shows one central mothership and combos but only P1's escaped label. Every
        // other mode hides combos, escaped labels and punishment meters.
        if (control.CurrentGameMode == GameMode.ToTheDeath) {
            control.ClockTMP.transform.position = control.TimeTopPos.position;
            control.MiddleLineGO.SetActive (true);

            // Turning each mothership off and then on makes Unity call OnDisable and OnEnable on
            // it, so its own per-match reset runs even if it was already active.
            control.P1MothershipCraftGO.SetActive (false);
            control.P1MothershipCraftGO.SetActive (true);
            control.P2MothershipCraftGO.SetActive (false);
            control.P2MothershipCraftGO.SetActive (true);

            control.P1ComboTMP.transform.position = control.P1ComboTopPos.position;
            control.P2ComboTMP.transform.position = control.P2ComboTopPos.position;
            control.P1ComboTMP.gameObject.SetActive (true);
            control.P2ComboTMP.gameObject.SetActive (true);

            // Only P1's escaped label is moved here; P2's label keeps its scene position.
            control.P1EscapedTMP.transform.position = control.Escaped2PPos.position;
            control.P1EscapedTMP.gameObject.SetActive (true);
            control.P2EscapedTMP.gameObject.SetActive (true);

            // Hides all punishment buttons for both players at match start. Passing 0 deactivates
            // every button and activates none.
            SetPunishmentButtonList (0, false);
            SetPunishmentButtonList (0, true);

            control.P1PunishMeterFillImage.fillAmount = 0;
            control.P2PunishMeterFillImage.fillAmount = 0;
            control.P1PunishMeterGO.SetActive (true);
            control.P2PunishMeterGO.SetActive (true);
        } else if (control.CurrentGameMode == GameMode.ProtectMother) {
            control.ClockTMP.transform.position = control.TimeBottomPos.position;
            control.MiddleLineGO.SetActive (false);

            control.CentralMothershipCraftGO.SetActive (false);
            control.CentralMothershipCraftGO.SetActive (true);

            control.P1ComboTMP.transform.position = control.P1ComboBottomPos.position;
            control.P2ComboTMP.transform.position = control.P2ComboBottomPos.position;
            control.P1ComboTMP.gameObject.SetActive (true);
            control.P2ComboTMP.gameObject.SetActive (true);

            control.P1EscapedTMP.transform.position = control.EscapedProtectMotherPos.position;
            control.P1EscapedTMP.gameObject.SetActive (true);
            control.P2EscapedTMP.gameObject.SetActive (false);

            control.P1PunishMeterGO.SetActive (false);
            control.P2PunishMeterGO.SetActive (false);
        } else {
            control.ClockTMP.transform.position = control.TimeBottomPos.position;

            control.P1ComboTMP.transform.position = control.P1ComboBottomPos.position;
            control.P2ComboTMP.transform.position = control.P2ComboBottomPos.position;
            control.P1ComboTMP.gameObject.SetActive (false);
            control.P2ComboTMP.gameObject.SetActive (false);

            control.P1EscapedTMP.transform.position = control.EscapedProtectMotherPos.position;
            control.P1EscapedTMP.gameObject.SetActive (false);
            control.P2EscapedTMP.gameObject.SetActive (false);

            control.P1PunishMeterGO.SetActive (false);
            control.P2PunishMeterGO.SetActive (false);
        }
    }

    //PLAYER KILL COUNT
    public int CurrentTotalPunishmentKills (bool isCoop) {
        if (!isCoop) {
            return P1TotalKillCount - P1PunishmentStartKillCount;
        } else {
            return P2TotalKillCount - P2PunishmentStartKillCount;
        }
    }

    /// <summary>
    /// Shows at most one punishment button. It first deactivates every button in the player's list,
    /// then activates only the button at index numberOfButton - 1. A value of 0, or anything
    /// outside 1 to 5, leaves them all hidden. isCoop true targets P2's list.
    /// </summary>
    public void SetPunishmentButtonList (int numberOfButton, bool isCoop) {
        if (!isCoop) {
            foreach (GameObject punishButton in control.P1PunishButtonList) {
                punishButton.SetActive (false);
            }
            switch (numberOfButton) {
                case 0:
                break;
                case 1:
                control.P1PunishButtonList[0].SetActive (true);
                break;
                case 2:
                control.P1PunishButtonList[1].SetActive (true);
                break;
                case 3:
                control.P1PunishButtonList[2].SetActive (true);
                break;
                case 4:
                control.P1PunishButtonList[3].SetActive (true);
                break;
                case 5:
                control.P1PunishButtonList[4].SetActive (true);
                break;
            }
        } else {
            foreach (GameObject punishButton in control.P2PunishButtonList) {
                punishButton.SetActive (false);
            }
            switch (numberOfButton) {
                case 0:
                break;
                case 1:
                control.P2PunishButtonList[0].SetActive (true);
                break;
                case 2:
                control.P2PunishButtonList[1].SetActive (true);
                break;
                case 3:
                control.P2PunishButtonList[2].SetActive (true);
                break;
                case 4:
                control.P2PunishButtonList[3].SetActive (true);
                break;
                case 5:
                control.P2PunishButtonList[4].SetActive (true);
                break;
            }
        }
    }

    /// <summary>
    /// Maps each player's punishment kills to a button tier: more than 19 kills gives 1, more than
    /// 39 gives 2, 59 gives 3, 79 gives 4 and 99 gives 5. Example: 37 kills falls into the
    /// more-than-19 branch and shows button 1. It only calls SetPunishmentButtonList when that
    /// tier's button is inactive, so a button already shown is not hidden and re-shown every call.
    /// Below 20 kills nothing changes.
    /// </summary>
    public void SetPunishementButtons () {
        if (CurrentTotalPunishmentKills (false) > 99) {
            if (control.P1PunishButtonList[4].activeSelf == false) {
                SetPunishmentButtonList (5, false);
            }

        } else if (CurrentTotalPunishmentKills (false) > 79) {
            if (control.P1PunishButtonList[3].activeSelf == false) {
                SetPunishmentButtonList (4, false);
            }

        } else if (CurrentTotalPunishmentKills (false) > 59) {
            if (control.P1PunishButtonList[2].activeSelf == false) {
                SetPunishmentButtonList (3, false);
            }

        } else if (CurrentTotalPunishmentKills (false) > 39) {
            if (control.P1PunishButtonList[1].activeSelf == false) {
                SetPunishmentButtonList (2, false);
            }

        } else if (CurrentTotalPunishmentKills (false) > 19) {
            if (control.P1PunishButtonList[0].activeSelf == false) {
                SetPunishmentButtonList (1, false);
            }

        }


        // Same tier ladder for P2, checked independently of P1's result.
        if (CurrentTotalPunishmentKills (true) > 99) {
            if (control.P2PunishButtonList[4].activeSelf == false) {
                SetPunishmentButtonList (5, true);
            }

        } else if (CurrentTotalPunishmentKills (true) > 79) {
            if (control.P2PunishButtonList[3].activeSelf == false) {
                SetPunishmentButtonList (4, true);
            }

        } else if (CurrentTotalPunishmentKills (true) > 59) {
            if (control.P2PunishButtonList[2].activeSelf == false) {
                SetPunishmentButtonList (3, true);
            }

        } else if (CurrentTotalPunishmentKills (true) > 39) {
            if (control.P2PunishButtonList[1].activeSelf == false) {
                SetPunishmentButtonList (2, true);
            }

        } else if (CurrentTotalPunishmentKills (true) > 19) {
            if (control.P2PunishButtonList[0].activeSelf == false) {
                SetPunishmentButtonList (1, true);
            }

        }
    }

    /// <summary>
    /// Last used left-side enemy start point, reset to -1 in OnEnable.
    /// </summary>
    int lastUsedLeftEnemeyStartTrans;

    /// <summary>
    /// Advances and draws the match clock. It is frame-rate independent only if called once per
    /// frame, since each call adds Time.deltaTime.
    /// </summary>
    public void RunClock () {
        if (startPressDetected) {
            CurrentSecond += Time.deltaTime;
            SecondsRounded = CurrentSecond.ToString ("F0");


            // At the minute rollover the seconds go straight to 0, so any fraction past 60 in that
            // frame is dropped rather than carried over.
            if (Mathf.Floor (CurrentSecond) >= 60) {
                CurrentMinute++;
                CurrentSecond = 0;
            }
            if (CurrentMinute >= 60) {
                CurrentHour++;
                CurrentMinute = 0;
            }

            // Seconds are floored and zero-padded to two digits. Example: 7.6 seconds shows as 07,
            // not 08.
            string formatSecs = CurrentSecond < 10 ? "0" + Mathf.Floor (CurrentSecond).ToString ("F0") : Mathf.Floor (CurrentSecond).ToString ("F0");
            string formatMins = CurrentMinute < 10 ? "0" + CurrentMinute : CurrentMinute.ToString ();
            string formatHours = CurrentHour < 10 ? "0" + CurrentHour : CurrentHour.ToString ();

            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":" + formatSecs;
            // The countdown only runs in ToTheDeath when CurrentMatchLength is below
            // MaxMatchLength. Otherwise the clock just counts up plainly.
            if (control.CurrentGameMode == GameMode.ToTheDeath) {
                if (control.CurrentMatchLength < MaxMatchLength) {
                    // The final ten seconds happen in the minute before CurrentMatchLength.
                    // Example: with a length of 3, seconds 50 to 59 of minute 2 turn red.
                    // Thresholds are checked from highest to lowest, so exactly one branch matches
                    // per frame. Each branch's Counted flag lets the beep play only on the first
                    // frame past its threshold.
                    if (CurrentMinute == control.CurrentMatchLength - 1) {
                        if (CurrentSecond > 58f) {
                            if (!Counted10) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted10 = true;
                            }

                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";

                        } else if (CurrentSecond > 57f) {
                            if (!Counted9) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted9 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        } else if (CurrentSecond > 56f) {
                            if (!Counted8) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted8 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        } else if (CurrentSecond > 55f) {
                            if (!Counted7) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted7 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        } else if (CurrentSecond > 54f) {
                            if (!Counted6) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted6 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        } else if (CurrentSecond > 53f) {
                            if (!Counted5) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted5 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        } else if (CurrentSecond > 52f) {
                            if (!Counted4) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted4 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        } else if (CurrentSecond > 51f) {
                            if (!Counted3) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted3 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        } else if (CurrentSecond > 50f) {
                            if (!Counted2) {
                                control.ReleaseReusableAudioSource (control.BeepTimerAC, transform, 0.8f, control.MidVol);
                                Counted2 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                            // The tick-tock is only switched on in the first countdown second.
                            // Later branches do not touch it, so it keeps running until the
                            // full-time gong or a non-countdown branch turns it off.
                            if (!control.TickTockASGO.activeSelf) {
                                control.TickTockASGO.SetActive (true);
                            }
                        } else {
                            // Before second 50 of the last minute, the tick-tock is forced off and
                            // the clock drawn in the normal colour.
                            if (control.TickTockASGO.activeSelf) {
                                control.TickTockASGO.SetActive (false);
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":" + formatSecs;
                        }
                    } else if (CurrentMinute == control.CurrentMatchLength) {
                        if (CurrentSecond < 1f) {
                            if (!Counted11) {
                                control.ReleaseReusableAudioSource (control.SoundFXHolder.GongAC, transform, 1f, control.VHighVol);
                                control.TickTockASGO.SetActive (false);
                                control.MiddleLineGO.SetActive (false);
                                Counted11 = true;
                            }
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        } else {
                            control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        }
                    } else if (CurrentMinute >= control.CurrentMatchLength) {
                        control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":<color=red>" + formatSecs + "</color>";
                        if (control.TickTockASGO.activeSelf) {
                            control.TickTockASGO.SetActive (false);
                        }
                    } else {
                        control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":" + formatSecs;
                        if (control.TickTockASGO.activeSelf) {
                            control.TickTockASGO.SetActive (false);
                        }
                    }
                } else {

                    control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":" + formatSecs;
                }
            } else {
                control.ClockTMP.text = " " + formatHours + ":" + formatMins + ":" + formatSecs;
            }
        } else {
            // Until the start press is detected, the clock is pinned at zero and CurrentSecond
            // does not grow.
            control.ClockTMP.text = " " + "00" + ":" + "00" + ":" + "00";
        }
    }


    /// <summary>
    /// Counts one escaped enemy for the given player (isCoop true means P2), refreshes that
    /// player's label, then sends one attacker at a mothership through LaunchAttackOnMother.
    /// </summary>
    public void IncrementEscapedCount (bool isCoop) {
        if (!isCoop) {
            P1EscapedEnemiesCount++;
            control.P1EscapedTMP.text = control.CurrentLanguageStringHolder.Escaped + ": " + P1EscapedEnemiesCount;
        } else {
            P2EscapedEnemiesCount++;
            control.P2EscapedTMP.text = control.CurrentLanguageStringHolder.Escaped + ": " + P2EscapedEnemiesCount;
        }
        LaunchAttackOnMother (isCoop);
    }

    /// <summary>
    /// Picks which attacker pool to draw from, by escape count: under 5 uses pool 1, 5 to 9 uses
    /// pool 2, 10 or more uses pool 3. Outside ToTheDeath the tier comes from P1EscapedEnemiesCount
    /// for either player. In ToTheDeath each player's own count decides. Example: P2's seventh
    /// escape in ToTheDeath makes P2EscapedEnemiesCount 7 and draws from pool 2. The first inactive
    /// child is activated. If every child in the pool is active, nothing spawns.
    /// </summary>
    public void LaunchAttackOnMother (bool isCoop) {

        if (control.CurrentGameMode != GameMode.ToTheDeath) {
            if (P1EscapedEnemiesCount < 5) {
                for (int i = 0; i < control.MotherPunishmentPool1.childCount; i++) {
                    if (!control.MotherPunishmentPool1.GetChild (i).gameObject.activeSelf) {
                        ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool1);
                        break;
                    }
                }
            } else if (P1EscapedEnemiesCount < 10) {
                for (int i = 0; i < control.MotherPunishmentPool2.childCount; i++) {
                    if (!control.MotherPunishmentPool2.GetChild (i).gameObject.activeSelf) {
                        ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool2);
                        break;
                    }
                }
            } else {
                for (int i = 0; i < control.MotherPunishmentPool3.childCount; i++) {
                    if (!control.MotherPunishmentPool3.GetChild (i).gameObject.activeSelf) {
                        ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool3);
                        break;
                    }
                }
            }
        } else {
            if (!isCoop) {
                if (P1EscapedEnemiesCount < 5) {
                    for (int i = 0; i < control.MotherPunishmentPool1.childCount; i++) {
                        if (!control.MotherPunishmentPool1.GetChild (i).gameObject.activeSelf) {
                            ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool1);
                            break;
                        }
                    }
                } else if (P1EscapedEnemiesCount < 10) {
                    for (int i = 0; i < control.MotherPunishmentPool2.childCount; i++) {
                        if (!control.MotherPunishmentPool2.GetChild (i).gameObject.activeSelf) {
                            ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool2);
                            break;
                        }
                    }
                } else {
                    for (int i = 0; i < control.MotherPunishmentPool3.childCount; i++) {
                        if (!control.MotherPunishmentPool3.GetChild (i).gameObject.activeSelf) {
                            ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool3);
                            break;
                        }
                    }
                }

            } else {
                if (P2EscapedEnemiesCount < 5) {
                    for (int i = 0; i < control.MotherPunishmentPool1.childCount; i++) {
                        if (!control.MotherPunishmentPool1.GetChild (i).gameObject.activeSelf) {
                            ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool1);
                            break;
                        }
                    }
                } else if (P2EscapedEnemiesCount < 10) {
                    for (int i = 0; i < control.MotherPunishmentPool2.childCount; i++) {
                        if (!control.MotherPunishmentPool2.GetChild (i).gameObject.activeSelf) {
                            ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool2);
                            break;
                        }
                    }
                } else {
                    for (int i = 0; i < control.MotherPunishmentPool3.childCount; i++) {
                        if (!control.MotherPunishmentPool3.GetChild (i).gameObject.activeSelf) {
                            ActivateMotherAttackEnemy (i, isCoop, control.MotherPunishmentPool3);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the pooled attacker at enemyIndex to a random child position of TopHolder and
    /// activates it. Random.Range with ints excludes the upper bound. If the pick equals the last
    /// one used, it steps down one index, or wraps to the range's last index when already at the
    /// bottom. Example: with 10 spawn points and a last index of 0, drawing 0 again gives 9.
    /// </summary>
    public void ActivateMotherAttackEnemy (int enemyIndex, bool isCoop, Transform motherPunishmentPool) {
        if (control.CurrentGameMode != GameMode.ToTheDeath) {
            int transIndex = Random.Range (0, control.TopHolder.childCount);
            if (transIndex == LastMotherPunishmentTrans) {
                if (transIndex > 0) {
                    transIndex -= 1;
                } else {
                    transIndex = control.TopHolder.childCount - 1;
                }
            }
            // The child is checked for being inactive again before it is moved, so an attacker
            // already in play is never repositioned. The chosen index is recorded either way.
            if (!motherPunishmentPool.GetChild (enemyIndex).gameObject.activeSelf) {
                motherPunishmentPool.GetChild (enemyIndex).position = control.TopHolder.GetChild (transIndex).position;
                motherPunishmentPool.GetChild (enemyIndex).gameObject.SetActive (true);
            }
            LastMotherPunishmentTrans = transIndex;
        } else {

            if (!isCoop) {
                // In ToTheDeath, P1's attackers use only spawn points 0 up to but not including
                // TopEndP1MotherCount.
                int transIndex = Random.Range (0, control.TopEndP1MotherCount);
                if (transIndex == LastMotherPunishmentTrans) {
                    if (transIndex > 0) {
                        transIndex -= 1;
                    } else {
                        transIndex = control.TopEndP1MotherCount - 1;
                    }
                }
                if (!motherPunishmentPool.GetChild (enemyIndex).gameObject.activeSelf) {
                    motherPunishmentPool.GetChild (enemyIndex).position = control.TopHolder.GetChild (transIndex).position;
                    motherPunishmentPool.GetChild (enemyIndex).gameObject.SetActive (true);
                }
                LastMotherPunishmentTrans = transIndex;
            } else {
                // P2's attackers use spawn points from BottomEndP2MotherCount up to the last child
                // of TopHolder. Example: with BottomEndP2MotherCount 5, 10 children and a last
                // index of 5, drawing 5 again is not above the lower bound, so it wraps to 9.
                int transIndex = Random.Range (control.BottomEndP2MotherCount, control.TopHolder.childCount);
                if (transIndex == LastMotherPunishmentTransP2) {
                    if (transIndex > control.BottomEndP2MotherCount) {
                        transIndex -= 1;
                    } else {
                        transIndex = control.TopHolder.childCount - 1;
                    }
                }
                if (!motherPunishmentPool.GetChild (enemyIndex).gameObject.activeSelf) {
                    motherPunishmentPool.GetChild (enemyIndex).position = control.TopHolder.GetChild (transIndex).position;
                    motherPunishmentPool.GetChild (enemyIndex).gameObject.SetActive (true);
                }
                LastMotherPunishmentTransP2 = transIndex;
            }
        }
    }
}

}
