/*
 * Runs the game manager's per-frame match flow. It holds game time at zero while the loading
 * screen shows, runs the clock, handles pause input from one or both players, and detects when a
 * match ends. When the game-over screen appears, it records scores once: it updates saved high
 * scores, longest play times and total play time, posts to Steam leaderboards on Steam builds, and
 * then saves. In ToTheDeath mode it fills each player's punishment meter from their kill count and
 * lets a player spend it; LaunchPunishment picks a tier from the count and LaunchPunishmentNow
 * starts the coroutine that plays it. Most state is shared through the control object and fields
 * such as CurrentScore and HasCheckedScores.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;
using static TelraVan.TheBrain;
using LapinerTools.Steam.UI;
using Rewired;

namespace TelraVan
{
    public partial class GameManagerScript : MonoBehaviour
    {
        /// <summary>
        /// Runs every frame in a fixed order: debug key, start press, loading-screen time scale,
        /// clock, one-time game-over scoring, pause input, MainGameLoop, ammo text, end-of-match
        /// checks, then mode-specific punishment or relaunch handling, and finally the shared
        /// checks. The end-of-match check sets IsInGameOver, and the scoring block that waits on it
        /// sits earlier in this method. Scoring therefore happens on a later frame than the death
        /// that caused it, and only once the game-over screen is active.
        /// </summary>
        void Update()
        {
            // With cheats on, the N key activates the Boss1Trans object; nothing in this method
            // deactivates it again.
            if (control.CheatsOn)
            {
                if (Input.GetKeyDown(KeyCode.N))
                {
                    control.Boss1Trans.gameObject.SetActive(true);
                }             
            }            

            // ListenForStartPress is only polled while readyForStartPress is set and is skipped
            // otherwise.
            if (readyForStartPress)
            {
                ListenForStartPress();
            }

            // Time is frozen while the loading screen is up. Once the screen is gone, timeScale is
            // set to 1 a single time, and HasTurnedOffLoadingScreen stops this block from writing
            // timeScale on any later frame.
            if (!HasTurnedOffLoadingScreen)
            {
                if (control.LoadingScreenUIGO.activeSelf)
                {
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                    HasTurnedOffLoadingScreen = true;
                }
            }

            // RunClock is called only while the game is neither paused nor over, so the time read
            // at game over reflects the moment play stopped.
            if (!control.IsPaused && !control.IsInGameOver)
            {
                RunClock();
            }

            // Scoring runs once per game over. It needs IsInGameOver and a visible game-over
            // screen, and HasCheckedScores, set near the end of the block, keeps it from repeating
            // on later frames. Mouse input is re-enabled and queued subtitles are cleared first.
            if (control.IsInGameOver && control.GameOverUIScreen.activeSelf && !HasCheckedScores)
            {
                control._rewiredStandAloneInputModule.allowMouseInput = true;
                ControlTypeDetectScript.controlDetectStatic.ClearAllSubs();
                if (control.CurrentGameMode == GameMode.ToTheDeath)
                {
                    // Rebuilds the clock text with two-digit fields for this mode only. Seconds
                    // are floored before printing, so hour 0, minute 5 and second 7.8 give "
                    // 00:05:07". A second of 9.99 is still below 10 and floors to 9, giving "09".
                    string Seconds = CurrentSecond < 10 ? "0" + Mathf.Floor(CurrentSecond).ToString("F0") : Mathf.Floor(CurrentSecond).ToString("F0");
                    string Minutes = CurrentMinute < 10 ? "0" + CurrentMinute : CurrentMinute.ToString();
                    string Hour = CurrentHour < 10 ? "0" + CurrentHour : CurrentHour.ToString();
                    control.ClockTMP.text = " " + Hour + ":" + Minutes + ":" + Seconds;
                }

                // TickTockASGO and both Steam leaderboard objects are deactivated before any score
                // is handled.
                control.TickTockASGO.SetActive(false);
                control.SteamLeaderboardsGOPanel.SetActive(false);
                control.SteamLeaderboardsLoadingScreen.SetActive(false);

                CheckScoreBasedAchievements();
                // isNewHighScore is set by whichever branch below beats the saved best, and it is
                // only displayed on non-Steam builds.
                bool isNewHighScore = false;


                // Each mode compares against its own saved best, with solo and coop kept as
                // separate records in ProtectMother and Survival. LeaderboardTypeTMP is set to the
                // full name of the board for that mode and player count.
                switch (control.CurrentGameMode)
                {
                    case GameMode.ProtectMother:
                        
                        if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                        {
                            if (CurrentScore > control._dataToSave.HiScoreProtectMother)
                            {
                                control._dataToSave.HiScoreProtectMother = CurrentScore;
                                isNewHighScore = true;
                            }
                            
                            // In ProtectMother the score is uploaded on Steam builds whether or
                            // not it beat the local best.
                            if (control.IsSteamVersion)
                            {
                                SteamLeaderboardsUI.UploadScore(control.LBPM1PName, CurrentScore);                                
                            }
                            control.LeaderboardTypeTMP.text = control.FullLeaderboardName(control.LBPM1PName);
                        }
                        else
                        {
                            if (CurrentScore > control._dataToSave.HiScoreCoopProtectMother)
                            {
                                control._dataToSave.HiScoreCoopProtectMother = CurrentScore;
                                isNewHighScore = true;
                            }
                            
                            if (control.IsSteamVersion)
                            {
                                SteamLeaderboardsUI.UploadScore(control.LBPM2PName, CurrentScore);
                            }
                            control.LeaderboardTypeTMP.text = control.FullLeaderboardName(control.LBPM2PName);
                        }

                        // CalculateSecondsFromTime folds the clock into one seconds value so the
                        // run length can be compared with the longest one saved for this mode.
                        if (CalculateSecondsFromTime(CurrentSecond, CurrentMinute, CurrentHour) > control._dataToSave.LongestProtectMotherPlayTime)
                        {
                            control._dataToSave.LongestProtectMotherPlayTime = CalculateSecondsFromTime(CurrentSecond, CurrentMinute, CurrentHour);
                        }
                         // The game-over score text and GameOverScore get the same number, and the
                         // time text copies the clock text as it stood when play stopped.
                         control.ScoreNumberTMP.text = CurrentScore.ToString();
                        control.TimeNumberTMP.text = control.ClockTMP.text;
                        control.GameOverScore = CurrentScore.ToString();
                        
                        break;
                    case GameMode.Survival:
                        if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                        {
                            // Unlike ProtectMother, the Steam upload sits inside the new-best
                            // branch, so a Survival run that does not beat the saved score is not
                            // posted.
                            if (CurrentScore > control._dataToSave.HiScoreSurvival)
                            {
                                control._dataToSave.HiScoreSurvival = CurrentScore;
                                isNewHighScore = true;
                                if (control.IsSteamVersion)
                                {
                                    SteamLeaderboardsUI.UploadScore(control.LBSur1PName, CurrentScore);
                                }
                            }
                            
                            control.LeaderboardTypeTMP.text = control.FullLeaderboardName(control.LBSur1PName);
                        }
                        else
                        {
                            if (CurrentScore > control._dataToSave.HiScoreCoopSurvival)
                            {
                                control._dataToSave.HiScoreCoopSurvival = CurrentScore;
                                isNewHighScore = true;
                                if (control.IsSteamVersion)
                                {
                                    SteamLeaderboardsUI.UploadScore(control.LBSur2PName, CurrentScore);
                                }
                            }
                            
                            control.LeaderboardTypeTMP.text = control.FullLeaderboardName(control.LBSur2PName);
                        }

                        if (CalculateSecondsFromTime(CurrentSecond, CurrentMinute, CurrentHour) > control._dataToSave.LongestSuvivalPlayTime)
                        {
                            control._dataToSave.LongestSuvivalPlayTime = CalculateSecondsFromTime(CurrentSecond, CurrentMinute, CurrentHour);
                        }
                        control.ScoreNumberTMP.text = CurrentScore.ToString();
                        control.TimeNumberTMP.text = control.ClockTMP.text;
                        control.GameOverScore = CurrentScore.ToString();
                        
                        break;
                    case GameMode.ToTheDeath:
                        // The higher of the two player scores is the one saved, shown and
                        // uploaded. A tie falls to the else branch, so with both players on 300
                        // the P2 score is used, which is the same number.
                        if (CurrentScore > CurrentScoreP2)
                        {
                            if (CurrentScore > control._dataToSave.HiScoreToTheDeath)
                            {
                                control._dataToSave.HiScoreToTheDeath = CurrentScore;
                                isNewHighScore = true;
                            }
                            

                            control.ScoreNumberTMP.text = CurrentScore.ToString();
                            control.TimeNumberTMP.text = control.ClockTMP.text;                            
                            control.GameOverScore = CurrentScore.ToString();
                                
                            if (control.IsSteamVersion)
                            {
                                SteamLeaderboardsUI.UploadScore(control.LBTTDName, CurrentScore);
                            }
                        }
                        else
                        {
                            if (CurrentScoreP2 > control._dataToSave.HiScoreToTheDeath)
                            {
                                control._dataToSave.HiScoreToTheDeath = CurrentScoreP2;
                                isNewHighScore = true;
                            }

                            control.ScoreNumberTMP.text = CurrentScoreP2.ToString();
                            control.TimeNumberTMP.text = control.ClockTMP.text;
                            control.GameOverScore = CurrentScoreP2.ToString();
                            

                            if (control.IsSteamVersion)
                            {
                                SteamLeaderboardsUI.UploadScore(control.LBTTDName, CurrentScoreP2);
                            }
                        }
                        

                        control.LeaderboardTypeTMP.text = control.FullLeaderboardName(control.LBTTDName);
                        break;
                    default:
                        break;
                }

                // On non-Steam builds the leaderboard objects stay hidden, and NewHighScoreTMP
                // shows either the localized new-high-score string or the plain score label. On
                // Steam builds this text is not set here.
                if (!control.IsSteamVersion)
                {
                    control.SteamLeaderboardsGOPanel.SetActive(false);
                    control.SteamLeaderboardsLoadingScreen.SetActive(false);
                    if (isNewHighScore)
                    {
                        control.NewHighScoreTMP.text = control.CurrentLanguageStringHolder.NewHighScore;
                    }
                    else
                    {
                        control.NewHighScoreTMP.text = control.CurrentLanguageStringHolder.Score;
                    }
                }

                // Each finished run adds its length in seconds to TotalPlayTime, whatever the
                // mode.
                control._dataToSave.TotalPlayTime = control._dataToSave.TotalPlayTime + CalculateSecondsFromTime(CurrentSecond, CurrentMinute, CurrentHour);

                // ResetScore is called only after the score has been copied into the texts and
                // GameOverScore. The save follows setting the flag, so the updated records are
                // written once per game over.
                control.ResetScore();
                HasCheckedScores = true;
                LongTermMemory.longTermMemory.SaveTelraVanGame();
            }


            // P1's pause button is read first, and the coop player's is read only when P1 did not
            // press. If both press in the same frame, pause toggles once.
            // control.JustPressedButton blocks a toggle, and the detector's JustPressedButton is
            // called after each toggle.
            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Pause"))
            {
                if (!control.JustPressedButton)
                {
                    control.PauseAndUnpauseGame();
                    ControlTypeDetectScript.controlDetectStatic.JustPressedButton();
                }

            }
            else if (ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Pause"))
                {
                    if (!control.JustPressedButton)
                    {
                        control.PauseAndUnpauseGame();
                        ControlTypeDetectScript.controlDetectStatic.JustPressedButton();
                    }
                }
            }

            // MainGameLoop is called every frame, whether or not the game is paused or over; any
            // gating is inside it.
            MainGameLoop();

            // With ammo in use, solo play blanks the P2 ammo text, while coop shows both counts.
            if (UseAmmo)
            {
                if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                {
                    control.P1AmmoTMP.text = control.CurrentP1Ammo.ToString();
                    control.P2AmmoTMP.text = "";
                }
                else
                {
                    control.P1AmmoTMP.text = control.CurrentP1Ammo.ToString();
                    control.P2AmmoTMP.text = control.CurrentP2Ammo.ToString();
                }
            }

            // Outside ToTheDeath, a solo game ends when P1 has no hits left. In coop the outer
            // test already requires P1 to be out and the inner test adds P2, so the game ends only
            // when both are at zero or below. The IsInGameOver test keeps the sequence from
            // starting twice.
            if (control.CurrentGameMode != GameMode.ToTheDeath)
            {
                if (control.P1ShipSelector.HitsRemaining <= 0 && !control.IsInGameOver)
                {
                    if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        control.IsInGameOver = true;
                        control.LockMovement = true;
                        ActivateGameOverSequence();
                    }
                    else if (control.P1ShipSelector.HitsRemaining <= 0 && control.P2ShipSelector.HitsRemaining <= 0)
                    {
                        control.IsInGameOver = true;
                        control.LockMovement = true;
                        ActivateGameOverSequence();
                    }
                }
            }
            else
            {
                // In ToTheDeath, the player who runs out loses, and WinningPlayer becomes
                // bothPlayers when both are out at once. Each branch sets IsInGameOver and
                // LockMovement before ActivateGameOverSequence, and the IsInGameOver checks stop a
                // second call on later frames.
                if (control.P1ShipSelector.HitsRemaining <= 0)
                {
                    if (!control.IsInGameOver)
                    {
                        if (control.P2ShipSelector.HitsRemaining <= 0)
                        {
                            WinningPlayer = PlayerType.bothPlayers;
                        }
                        else
                        {
                            WinningPlayer = PlayerType.player2;
                        }
                        
                        control.IsInGameOver = true;
                        control.LockMovement = true;
                        ActivateGameOverSequence();
                    }
                }
                else if (control.P2ShipSelector.HitsRemaining <= 0 && !control.IsInGameOver)
                {
                    if (control.P1ShipSelector.HitsRemaining <= 0)
                    {
                        WinningPlayer = PlayerType.bothPlayers;
                    }
                    else
                    {
                        // Only P2 is out here, so player1 is recorded as the winner.
                        WinningPlayer = PlayerType.player1;
                    }

                    
                    control.IsInGameOver = true;
                    control.LockMovement = true;
                    ActivateGameOverSequence();
                }
            }

            

            // Non-ToTheDeath modes only check relaunch status. The meters, punish buttons and
            // score labels below run only in ToTheDeath, and only while play is live.
            if (control.CurrentGameMode != GameMode.ToTheDeath)
            {                
                CheckRelaunchStatus();
            }
            else if (!control.IsPaused && !control.IsInGameOver)
            {
                // Each meter's fill is the kill count divided by 100, so 45 kills gives 0.45 and
                // 100 kills fills it. The count is cast to float before dividing so the fraction
                // is kept rather than truncated to zero.
                float playerOnePunishValue = (float)CurrentTotalPunishmentKills(false) / 100;
                float playerTwoPunishValue = (float)CurrentTotalPunishmentKills(true) / 100;

                control.P1PunishMeterFillImage.fillAmount = playerOnePunishValue;
                control.P2PunishMeterFillImage.fillAmount = playerTwoPunishValue;


                SetPunishementButtons();

                // A punishment can be launched only with more than 19 kills, meaning at least 20.
                // P1 uses the active player's Punish button and P2 uses the coop player's.
                if (CurrentTotalPunishmentKills(false) > 19)
                {
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Punish"))
                    {
                        LaunchPunishment(false);

                    }

                }

                if (CurrentTotalPunishmentKills(true) > 19)
                {
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Punish"))
                    {
                        LaunchPunishment(true);

                    }

                }


                // Score labels are rebuilt every frame from the localized Score word; with an
                // English label and 120 points the text reads "P1 Score: 120".
                control.P1ScoreTMP.text = "P1 " + control.CurrentLanguageStringHolder.Score + ": " + CurrentScore;
                control.P2ScoreTMP.text = "P2 " + control.CurrentLanguageStringHolder.Score + ": " + CurrentScoreP2;
            }
            

            // These three checks run every frame in every mode, after the mode-specific work
            // above.
            CheckChallenges();

            CheckHUDConditional();
            SetCursors();
        }


        /// <summary>
        /// Picks a tier from one player's current kill count, where isCoop false means P1 and true
        /// means P2. Tiers step every 20 kills: over 99 is 5, over 79 is 4, over 59 is 3, over 39
        /// is 2, and anything else is 1, so 65 kills gives tier 3. Each tier plays a voice line
        /// only if that player's voice setting is above zero and adds a subtitle when subtitles are
        /// on. It then launches the tier and calls ResetPunishmentCountStart for the same side.
        /// </summary>
        public void LaunchPunishment(bool isCoop)
        {
            if (!isCoop)
            {
                if (CurrentTotalPunishmentKills(false) > 99)
                {                    
                    if (control._dataToSave.P1Voice > 0)
                    {
                        // Tier 5 plays the darkness line instead of a random missile line and uses
                        // the darkness subtitle.
                        control.ReleaseReusableAudioSource(control.P1VoiceFXHolder.DarknessVoice, transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + control.CurrentSubtitleStringHolder.DarknessSubtitle);
                        }
                    }
                    
                    // P1's top tier deactivates P2DarknessGO and then activates it again, so its
                    // enable logic runs afresh even if it was still active from an earlier launch.
                    control.P2DarknessGO.SetActive(false);
                    control.P2DarknessGO.SetActive(true);
                    LaunchPunishmentNow(5, false);
                    ResetPunishmentCountStart(false);
                }
                else if (CurrentTotalPunishmentKills(false) > 79)
                {                    
                    if (control._dataToSave.P1Voice > 0)
                    {
                        // Tiers 1 to 4 share this voice choice: a random entry from
                        // FireMissilesList. Random.Range with int bounds excludes the upper bound,
                        // so the index stays inside the list as long as the list is not empty.
                        control.ReleaseReusableAudioSource(control.P1VoiceFXHolder.FireMissilesList[UnityEngine.Random.Range(0, control.P1VoiceFXHolder.FireMissilesList.Count)], transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + control.CurrentSubtitleStringHolder.FireMissilesSubtitle);
                        }
                    }
                    
                    // Across tiers 1 to 4, only the number passed to LaunchPunishmentNow differs.
                    LaunchPunishmentNow(4, false);
                    ResetPunishmentCountStart(false);
                }
                else if (CurrentTotalPunishmentKills(false) > 59)
                {
                    if (control._dataToSave.P1Voice > 0)
                    {
                        control.ReleaseReusableAudioSource(control.P1VoiceFXHolder.FireMissilesList[UnityEngine.Random.Range(0, control.P1VoiceFXHolder.FireMissilesList.Count)], transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + control.CurrentSubtitleStringHolder.FireMissilesSubtitle);
                        }
                    }
                    
                    LaunchPunishmentNow(3, false);
                    ResetPunishmentCountStart(false);
                }
                else if (CurrentTotalPunishmentKills(false) > 39)
                {                    
                    if (control._dataToSave.P1Voice > 0)
                    {
                        control.ReleaseReusableAudioSource(control.P1VoiceFXHolder.FireMissilesList[UnityEngine.Random.Range(0, control.P1VoiceFXHolder.FireMissilesList.Count)], transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + control.CurrentSubtitleStringHolder.FireMissilesSubtitle);
                        }
                    }
                    
                    LaunchPunishmentNow(2, false);
                    ResetPunishmentCountStart(false);
                }
                else
                {
                    // This branch takes any count of 39 or less, including counts under 20 if the
                    // method is called without the threshold check in Update.
                    if (control._dataToSave.P1Voice > 0)
                    {
                        control.ReleaseReusableAudioSource(control.P1VoiceFXHolder.FireMissilesList[UnityEngine.Random.Range(0, control.P1VoiceFXHolder.FireMissilesList.Count)], transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + control.CurrentSubtitleStringHolder.FireMissilesSubtitle);
                        }
                    }
                    
                    LaunchPunishmentNow(1, false);
                    ResetPunishmentCountStart(false);
                }
            }
            else
            {
                // P2's side mirrors P1's but uses P2's voice setting and voice set, subtitle slot
                // true and, on tier 5, P1DarknessGO.
                if (CurrentTotalPunishmentKills(true) > 99)
                {
                    if (control._dataToSave.P2Voice > 0)
                    {
                        control.ReleaseReusableAudioSource(control.P2VoiceFXHolder.DarknessVoice, transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + control.CurrentSubtitleStringHolder.DarknessSubtitle);
                        }
                    }
                    
                    // This is the same deactivate-then-activate toggle as P1's tier 5, applied to
                    // P1's darkness object.
                    control.P1DarknessGO.SetActive(false);
                    control.P1DarknessGO.SetActive(true);
                    LaunchPunishmentNow(5, true);
                    ResetPunishmentCountStart(true);
                }
                else if (CurrentTotalPunishmentKills(true) > 79)
                {
                    if (control._dataToSave.P2Voice > 0)
                    {
                        control.ReleaseReusableAudioSource(control.P2VoiceFXHolder.FireMissilesList[UnityEngine.Random.Range(0, control.P2VoiceFXHolder.FireMissilesList.Count)], transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + control.CurrentSubtitleStringHolder.FireMissilesSubtitle);
                        }
                    }
                    
                    LaunchPunishmentNow(4, true);
                    ResetPunishmentCountStart(true);
                }
                else if (CurrentTotalPunishmentKills(true) > 59)
                {
                    if (control._dataToSave.P2Voice > 0)
                    {
                        control.ReleaseReusableAudioSource(control.P2VoiceFXHolder.FireMissilesList[UnityEngine.Random.Range(0, control.P2VoiceFXHolder.FireMissilesList.Count)], transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + control.CurrentSubtitleStringHolder.FireMissilesSubtitle);
                        }
                    }
                    
                    LaunchPunishmentNow(3, true);
                    ResetPunishmentCountStart(true);
                }
                else if (CurrentTotalPunishmentKills(true) > 39)
                {
                    if (control._dataToSave.P2Voice > 0)
                    {
                        control.ReleaseReusableAudioSource(control.P2VoiceFXHolder.FireMissilesList[UnityEngine.Random.Range(0, control.P2VoiceFXHolder.FireMissilesList.Count)], transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + control.CurrentSubtitleStringHolder.FireMissilesSubtitle);
                        }
                    }
                    
                    LaunchPunishmentNow(2, true);
                    ResetPunishmentCountStart(true);
                }
                else
                {
                    if (control._dataToSave.P2Voice > 0)
                    {
                        control.ReleaseReusableAudioSource(control.P2VoiceFXHolder.FireMissilesList[UnityEngine.Random.Range(0, control.P2VoiceFXHolder.FireMissilesList.Count)], transform, 1, control._dataToSave.VoiceVolume);
                        if (control.SubsOn)
                        {
                            ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + control.CurrentSubtitleStringHolder.FireMissilesSubtitle);
                        }
                    }
                    LaunchPunishmentNow(1, true);
                    ResetPunishmentCountStart(true);
                }
            }

        }

        /// <summary>
        /// Hands the tier number and side to LaunchPunismentCo as a coroutine on this
        /// MonoBehaviour. The by-name StopCoroutine call runs before the new coroutine is started.
        /// </summary>
        public void LaunchPunishmentNow(int punishmentNumber, bool isCoop)
        {
            StopCoroutine("LaunchPunismentCo");
            StartCoroutine(LaunchPunismentCo(punishmentNumber, isCoop));
        }
    }
}
