/*
 * Runs the in-level flow of the game manager: timed enemy spawning for the Survival, ProtectMother
 * and ToTheDeath modes, score-driven difficulty growth, the game-over sequence, the start-of-level
 * sequence, cursor switching and challenge dispatch. Each mode coroutine loops until
 * TheBrain.control.IsInGameOver, picks CurrentEnemyPool from AvailableEnemyPools, waits a random
 * gap between EnemyGapMin and EnemyGapMax, then calls LaunchEnemy, which hands a free pool child
 * to ActivateEnemy for placement at a spawn point. Spawning stays idle until StartTheGame sets
 * startPressDetected. The game-over sequence freezes Time.timeScale at 0 and StartPressDetectedCo
 * sets it back to 1, so both sequences wait in real time.
 */
using Rewired;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;

namespace TelraVan
{
    public partial class GameManagerScript : MonoBehaviour
    {
        #region EDITED BELOW

        /// <summary>
        /// Unlocks at most one more enemy pool per call, using the current pool count to decide
        /// which threshold to test: with n pools it compares CurrentScore against
        /// ScoreToNextPoolSurvival[n - 1] and, on success, adds EnemyPool(n + 1). A score that
        /// jumps past several thresholds at once therefore needs several calls to catch up. Some
        /// steps also narrow the spawn gap read by the mode coroutines. With 0 pools, or 10 or
        /// more, the default case leaves everything unchanged.
        /// </summary>
        private void AddNextPoolSurvival()
        {
            switch (AvailableEnemyPools.Count)
            {
                case (1):
                    // The comparison is strict, so a score exactly equal to the threshold does not
                    // unlock the next pool yet.
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[0])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool2);
                    }
                    break;
                case (2):
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[1])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool3);
                    }
                    break;
                case (3):
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[2])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool4);
                        // From this step the random wait between spawns is capped at 1 second;
                        // later steps lower the cap to 0.8, 0.7 and 0.6.
                        EnemyGapMax = 1;
                    }
                    break;
                case (4):
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[3])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool5);
                    }
                    break;
                case (5):
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[4])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool6);
                        EnemyGapMax = 0.8f;
                    }
                    break;
                case (6):
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[5])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool7);
                        EnemyGapMax = 0.7f;
                    }
                    break;
                case (7):
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[6])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool8);
                        // Raising the lower bound while the 0.7 cap from the previous step is in
                        // force gives waits between 0.3 and 0.7 seconds.
                        EnemyGapMin = 0.3f;
                    }
                    break;
                case (8):
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[7])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool9);
                        EnemyGapMax = 0.6f;
                    }
                    break;
                case (9):
                    if (CurrentScore > TheBrain.control.ScoreToNextPoolSurvival[8])
                    {
                        AvailableEnemyPools.Add(TheBrain.control.EnemyPool10);
                        // At the final step the gap range becomes 0.2 to 0.6 seconds, combining
                        // this minimum with the 0.6 cap from the case before.
                        EnemyGapMin = 0.2f;
                    }
                    break;
                default:
                    break;
            }
        }

        // Coroutines

        private System.Collections.IEnumerator SurvivalModeCo()
        {
            // Spawn loop for Survival; it runs until the game-over flag is raised and only then
            // clears RunningGameModeCoroutine, so that flag stays set for the coroutine's whole
            // life.
            while (!TheBrain.control.IsInGameOver)
            {
                // While paused the loop yields one frame at a time and re-checks, so no spawn wait
                // runs during the pause.
                if (!TheBrain.control.IsPaused)
                {
                    if (AvailableEnemyPools.Count > 0)
                    {
                        // With a single pool the list entry is ignored and EnemyPool1 is used
                        // directly; with more, Random.Range's exclusive int upper bound gives an
                        // index from 0 to Count - 1, e.g. 0..3 for four pools. An empty list keeps
                        // whatever CurrentEnemyPool already held.
                        if (AvailableEnemyPools.Count == 1)
                        {
                            CurrentEnemyPool = TheBrain.control.EnemyPool1;
                        }
                        else
                        {
                            CurrentEnemyPool = AvailableEnemyPools[UnityEngine.Random.Range(0, AvailableEnemyPools.Count)];
                        }
                    }

                    float waitTime = UnityEngine.Random.Range(EnemyGapMin, EnemyGapMax);
                    // WaitForSeconds runs on scaled time, so this wait stalls while Time.timeScale
                    // is 0.
                    yield return new WaitForSeconds(waitTime);

                    // The wait still runs before the start press, but nothing is launched until
                    // startPressDetected is set; checking availability first means LaunchEnemy is
                    // only reached when the pool has an inactive child.
                    if (CheckEnemyAvailable() && startPressDetected)
                        LaunchEnemy();
                }
                else
                {
                    yield return null;
                }
            }
            RunningGameModeCoroutine = false;
        }

        private System.Collections.IEnumerator ProtectMotherModeCo()
        {
            // Same pick-wait-launch loop as SurvivalModeCo, run for ProtectMother; the pool choice
            // and timing rules are identical.
            while (!TheBrain.control.IsInGameOver)
            {
                if (!TheBrain.control.IsPaused)
                {
                    if (AvailableEnemyPools.Count > 0)
                    {
                        if (AvailableEnemyPools.Count == 1)
                        {
                            CurrentEnemyPool = TheBrain.control.EnemyPool1;
                        }
                        else
                        {
                            CurrentEnemyPool = AvailableEnemyPools[UnityEngine.Random.Range(0, AvailableEnemyPools.Count)];
                        }
                    }


                    float waitTime = UnityEngine.Random.Range(EnemyGapMin, EnemyGapMax);
                    yield return new WaitForSeconds(waitTime);
                        
                    if (CheckEnemyAvailable() && startPressDetected)
                        LaunchEnemy();
                }
                else
                {
                    yield return null;
                }
            }
            RunningGameModeCoroutine = false;
        }

        private System.Collections.IEnumerator ToTheDeathModeCo()
        {
            // Same pick-wait-launch loop as SurvivalModeCo, run for ToTheDeath; the boss check
            // inside LaunchEnemy applies only when the current mode is Survival.
            while (!TheBrain.control.IsInGameOver)
            {
                if (!TheBrain.control.IsPaused)
                {
                    if (AvailableEnemyPools.Count > 0)
                    {
                        if (AvailableEnemyPools.Count == 1)
                        {
                            CurrentEnemyPool = TheBrain.control.EnemyPool1;
                        }
                        else
                        {
                            CurrentEnemyPool = AvailableEnemyPools[UnityEngine.Random.Range(0, AvailableEnemyPools.Count)];
                        }
                    }

                    float waitTime = UnityEngine.Random.Range(EnemyGapMin, EnemyGapMax);
                    yield return new WaitForSeconds(waitTime);

                    if (CheckEnemyAvailable() && startPressDetected)
                        LaunchEnemy();
                }
                else
                {
                    yield return null;
                }
            }
            RunningGameModeCoroutine = false;
        }

        // Enemy Control

        public bool CheckEnemyAvailable()
        {
            // Returns true at the first inactive child of CurrentEnemyPool and stops scanning
            // there; a pool with no children, or with every child active, returns false.
            bool result = false;

            for (int i = 0; i < CurrentEnemyPool.childCount; i++)
            {
                if (!CurrentEnemyPool.GetChild(i).gameObject.activeSelf)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        public void LaunchEnemy()
        {
            // Nothing is launched while IsInBoss is true.
            if (!IsInBoss)
            {
                if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.Survival)
                {
                    // In Survival, the first launch after CurrentScore passes ScoreForBoss
                    // activates the boss instead of an enemy, sets IsInBoss and returns; while
                    // BossDefeated is true this branch is skipped and normal spawning continues.
                    if (CurrentScore > ScoreForBoss && !BossDefeated)
                    {
                        TheBrain.control.Boss1Trans.gameObject.SetActive(true);
                        IsInBoss = true;
                        return;
                    }

                    // A random child is tried first; if it is already active, the scan falls back
                    // to the lowest-index inactive child. The mode coroutines call
                    // CheckEnemyAvailable beforehand, so when reached from them the fallback scan
                    // finds a free child.
                    int randomEnemy = UnityEngine.Random.Range(0, CurrentEnemyPool.childCount);

                    if (!CurrentEnemyPool.GetChild(randomEnemy).gameObject.activeSelf)
                    {
                        ActivateEnemy(randomEnemy);
                    }
                    else
                    {
                        for (int i = 0; i < CurrentEnemyPool.childCount; i++)
                        {
                            if (!CurrentEnemyPool.GetChild(i).gameObject.activeSelf)
                            {
                                ActivateEnemy(i);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Non-Survival modes use the same random-then-first-free choice without any
                    // boss check.
                    int randomEnemy = UnityEngine.Random.Range(0, CurrentEnemyPool.childCount);

                    if (!CurrentEnemyPool.GetChild(randomEnemy).gameObject.activeSelf)
                    {
                        ActivateEnemy(randomEnemy);
                    }
                    else
                    {
                        for (int i = 0; i < CurrentEnemyPool.childCount; i++)
                        {
                            if (!CurrentEnemyPool.GetChild(i).gameObject.activeSelf)
                            {
                                ActivateEnemy(i);
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Places pool child enemyIndex at a spawn point and activates it. One roll from 0 to 99
        /// picks the side (below 50 uses RightHolder, otherwise LeftHolder) and the same roll later
        /// decides which last-used index is updated.
        /// </summary>
        public void ActivateEnemy(int enemyIndex)
        {
            int random = UnityEngine.Random.Range(0, 100);

            int transIndex = 0;
            // The index for either side is drawn from RightHolder's child count, so LeftHolder
            // must have at least that many children for GetChild to succeed. Survival uses every
            // point; other modes leave out the last three, e.g. with 10 children Survival draws
            // 0..9 and the other modes 0..6.
            if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.Survival)
            {
                transIndex = UnityEngine.Random.Range(0, TheBrain.control.RightHolder.childCount);
            }
            else
            {
                transIndex = UnityEngine.Random.Range(0, TheBrain.control.RightHolder.childCount - 3);
            }



            // The holder comes from the same roll used by the overlap branch below, so the side
            // used and the side whose last index is compared always agree.
            Transform enemySpawnHolder = random < 50 ? TheBrain.control.RightHolder : TheBrain.control.LeftHolder;

            // prevent enemies spawning on top of each other:
            if (random < 50)
            {
                // Only the immediately previous point on the same side is avoided: a repeat steps
                // down one, or up one when it is 0. Example: last right index 4 and a new draw of
                // 4 gives 3; last 0 and a draw of 0 gives 1.
                if (transIndex == lastUsedRightEnemyStartTrans)
                {
                    if (transIndex > 0) { transIndex--; }
                    else if (transIndex < TheBrain.control.RightHolder.childCount - 1) { transIndex++; }
                }
            }
            else
            {
                if (transIndex == lastUsedLeftEnemeyStartTrans)
                {
                    if (transIndex > 0) { transIndex--; }
                    else if (transIndex < TheBrain.control.RightHolder.childCount - 1) { transIndex++; }
                }
            }
            

            // From here enemySpawnHolder refers to the chosen spawn point rather than the side
            // holder.
            enemySpawnHolder = enemySpawnHolder.GetChild(transIndex);

            // Rechecks that the child is still inactive; the position is set before SetActive so
            // the enemy is enabled already at the spawn point.
            if (!CurrentEnemyPool.GetChild(enemyIndex).gameObject.activeSelf)
            {
                CurrentEnemyPool.GetChild(enemyIndex).position = enemySpawnHolder.position;
                CurrentEnemyPool.GetChild(enemyIndex).gameObject.SetActive(true);

                // The last-used index is recorded only when an enemy actually spawned, on the side
                // chosen by the same roll.
                if (random < 50)
                {
                    lastUsedRightEnemyStartTrans = transIndex;
                }
                else
                {
                    lastUsedLeftEnemeyStartTrans = transIndex;
                }
            }
        }

        /// <summary>
        /// Entry point for game over; the sequence itself runs as ActivateGameOverSequenceCo on
        /// this behaviour.
        /// </summary>
        public void ActivateGameOverSequence()
        {
            StopCoroutine(ActivateGameOverSequenceCo());
            StartCoroutine(ActivateGameOverSequenceCo());
        }

        /// <summary>
        /// Deactivates every active object two levels below MotherPunishmentPoolHolder,
        /// EnemyPoolsParentHolder, ProjPoolsParentHolder, DropPoolsParentHolder and
        /// AstroidPoolsParentHolder, that is, the children of each pool under those parents.
        /// SetActive(false) does not change the hierarchy, so childCount stays stable while the
        /// index loops run.
        /// </summary>
        public void ClearAllEnemies()
        {
            if (TheBrain.control.MotherPunishmentPoolHolder.childCount > 0)
            {
                for (int i = 0; i < TheBrain.control.MotherPunishmentPoolHolder.childCount; i++)
                {
                    if (TheBrain.control.MotherPunishmentPoolHolder.GetChild(i).childCount > 0)
                    {
                        for (int j = 0; j < TheBrain.control.MotherPunishmentPoolHolder.GetChild(i).childCount; j++)
                        {
                            if (TheBrain.control.MotherPunishmentPoolHolder.GetChild(i).GetChild(j).gameObject.activeSelf)
                            {
                                TheBrain.control.MotherPunishmentPoolHolder.GetChild(i).GetChild(j).gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }

            if (TheBrain.control.EnemyPoolsParentHolder.childCount > 0)
            {
                for (int i = 0; i < TheBrain.control.EnemyPoolsParentHolder.childCount; i++)
                {
                    if (TheBrain.control.EnemyPoolsParentHolder.GetChild(i).childCount > 0)
                    {
                        for (int j = 0; j < TheBrain.control.EnemyPoolsParentHolder.GetChild(i).childCount; j++)
                        {
                            if (TheBrain.control.EnemyPoolsParentHolder.GetChild(i).GetChild(j).gameObject.activeSelf)
                            {
                                TheBrain.control.EnemyPoolsParentHolder.GetChild(i).GetChild(j).gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }

            if (TheBrain.control.ProjPoolsParentHolder.childCount > 0)
            {
                for (int i = 0; i < TheBrain.control.ProjPoolsParentHolder.childCount; i++)
                {
                    if (TheBrain.control.ProjPoolsParentHolder.GetChild(i).childCount > 0)
                    {
                        for (int j = 0; j < TheBrain.control.ProjPoolsParentHolder.GetChild(i).childCount; j++)
                        {
                            if (TheBrain.control.ProjPoolsParentHolder.GetChild(i).GetChild(j).gameObject.activeSelf)
                            {
                                TheBrain.control.ProjPoolsParentHolder.GetChild(i).GetChild(j).gameObject.SetActive(false);
                            }
                        }
                    }

                }
            }

            if (TheBrain.control.DropPoolsParentHolder.childCount > 0)
            {
                for (int i = 0; i < TheBrain.control.DropPoolsParentHolder.childCount; i++)
                {
                    if (TheBrain.control.DropPoolsParentHolder.GetChild(i).childCount > 0)
                    {
                        for (int j = 0; j < TheBrain.control.DropPoolsParentHolder.GetChild(i).childCount; j++)
                        {
                            if (TheBrain.control.DropPoolsParentHolder.GetChild(i).GetChild(j).gameObject.activeSelf)
                            {
                                TheBrain.control.DropPoolsParentHolder.GetChild(i).GetChild(j).gameObject.SetActive(false);
                            }
                        }
                    }
                }
            }

            if (TheBrain.control.AstroidPoolsParentHolder.childCount > 0)
            {
                for (int i = 0; i < TheBrain.control.AstroidPoolsParentHolder.childCount; i++)
                {
                    if (TheBrain.control.AstroidPoolsParentHolder.GetChild(i).childCount > 0)
                    {
                        for (int j = 0; j < TheBrain.control.AstroidPoolsParentHolder.GetChild(i).childCount; j++)
                        {
                            if (TheBrain.control.AstroidPoolsParentHolder.GetChild(i).GetChild(j).gameObject.activeSelf)
                            {
                                TheBrain.control.AstroidPoolsParentHolder.GetChild(i).GetChild(j).gameObject.SetActive(false);
                            }
                        }
                    }
                }

            }

            // BossPool children sit one level down; each active one is hidden and has its position
            // and rotation reset to the BossPool transform, so its next activation starts from
            // there.
            if (TheBrain.control.BossPool.childCount > 0)
            {
                for (int i = 0; i < TheBrain.control.BossPool.childCount; i++)
                {
                    if (TheBrain.control.BossPool.GetChild(i).gameObject.activeSelf)
                    {
                        TheBrain.control.BossPool.GetChild(i).gameObject.SetActive(false);

                        TheBrain.control.BossPool.GetChild(i).position = TheBrain.control.BossPool.position;
                        TheBrain.control.BossPool.GetChild(i).rotation = TheBrain.control.BossPool.rotation;

                    }
                }
            }

            // Marks the clear as done, which makes ActivateGameOverSequenceCo skip its own call to
            // this method.
            HasClearedEnemies = true;
        }

        /// <summary>
        /// Music is paused and its track number reset to 0 straight away; every wait below uses
        /// real time, so the sequence proceeds whatever Time.timeScale is.
        /// </summary>
        private System.Collections.IEnumerator ActivateGameOverSequenceCo()
        {
            MusicControllerScript.musicControl.PauseMusic = true;
            MusicControllerScript.musicControl.CurrentTrackNumber = 0;

            // The delay before the game-over screen depends on mode: 2 seconds for Survival, 3.9
            // for ProtectMother, and for any other mode 0.1 seconds, then the winner announcement,
            // then 3.9 more.
            if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.Survival)
            {
                yield return new WaitForSecondsRealtime(2f);
            }
            else if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother)
            {
                yield return new WaitForSecondsRealtime(3.9f);
            }
            else
            {
                yield return new WaitForSecondsRealtime(0.1f);

                // CheckedWinner keeps a second run of this sequence from adding another win or
                // replaying the voice line. player1 or player2 adds one win to that side and
                // labels Winner and Loser; bothPlayers adds a win to each and shows Draw on both
                // labels; none changes no tally but still refreshes the wins text.
                if (!CheckedWinner)
                {
                    if (WinningPlayer == TheBrain.PlayerType.player1)
                    {
                        TheBrain.control.CurrentP1Wins++;
                        TheBrain.control.P1WinnerLoserTMP.text = TheBrain.control.CurrentLanguageStringHolder.Winner;
                        TheBrain.control.P2WinnerLoserTMP.text = TheBrain.control.CurrentLanguageStringHolder.Loser;
                        TheBrain.control.P1WinnerLoserTMP.gameObject.SetActive(true);
                        TheBrain.control.P2WinnerLoserTMP.gameObject.SetActive(true);

                        // The int Random.Range excludes its upper bound, so the index covers every
                        // entry of WinningList; the clip plays only when that player's voice
                        // setting is above 0.
                        int randomWin = UnityEngine.Random.Range(0, TheBrain.control.P1VoiceFXHolder.WinningList.Count);
                        if (TheBrain.control._dataToSave.P1Voice > 0)
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.WinningList[randomWin], this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
                    }
                    else if (WinningPlayer == TheBrain.PlayerType.player2)
                    {
                        TheBrain.control.CurrentP2Wins++;

                        TheBrain.control.P1WinnerLoserTMP.text = TheBrain.control.CurrentLanguageStringHolder.Loser;
                        TheBrain.control.P2WinnerLoserTMP.text = TheBrain.control.CurrentLanguageStringHolder.Winner;
                        TheBrain.control.P1WinnerLoserTMP.gameObject.SetActive(true);
                        TheBrain.control.P2WinnerLoserTMP.gameObject.SetActive(true);

                        int randomWin = UnityEngine.Random.Range(0, TheBrain.control.P2VoiceFXHolder.WinningList.Count);
                        if (TheBrain.control._dataToSave.P2Voice > 0)
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.WinningList[randomWin], this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
                    }
                    else if (WinningPlayer == TheBrain.PlayerType.bothPlayers)
                    {
                        TheBrain.control.CurrentP1Wins++;
                        TheBrain.control.CurrentP2Wins++;

                        TheBrain.control.P1WinnerLoserTMP.text = TheBrain.control.CurrentLanguageStringHolder.Draw;
                        TheBrain.control.P2WinnerLoserTMP.text = TheBrain.control.CurrentLanguageStringHolder.Draw;

                        TheBrain.control.P1WinnerLoserTMP.gameObject.SetActive(true);
                        TheBrain.control.P2WinnerLoserTMP.gameObject.SetActive(true);
                    }

                    // Built from the localized Wins string, ": " and the running tally, e.g. a
                    // tally of 3 ends the text with ": 3".
                    TheBrain.control.P1WinsTMP.text = TheBrain.control.CurrentLanguageStringHolder.Wins + ": " + TheBrain.control.CurrentP1Wins;
                    TheBrain.control.P2WinsTMP.text = TheBrain.control.CurrentLanguageStringHolder.Wins + ": " + TheBrain.control.CurrentP2Wins;

                    CheckedWinner = true;
                }

                // This wait keeps the Winner/Loser labels on screen before the game-over UI takes
                // over.
                yield return new WaitForSecondsRealtime(3.9f);
            }

            // Single-player branch: hides the mothership-destroyed texts, turns off P1's ship
            // selector after running SelectAndSetUpShip for P1Ship with false, and hides the
            // central mother in ProtectMother.
            if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                TheBrain.control.GameOverUIScreen.SetActive(true);

                TheBrain.control.CentralMothershipDestroyedTMP.gameObject.SetActive(false);
                TheBrain.control.P1MothershipDestroyedTMP.gameObject.SetActive(false);
                TheBrain.control.P2MothershipDestroyedTMP.gameObject.SetActive(false);

                TheBrain.control.P1ShipSelector.gameObject.SetActive(false);
                TheBrain.control.P1ShipSelector.SelectAndSetUpShip(TheBrain.control.P1Ship, false);

                if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother)
                {
                    TheBrain.control.CentralMotherGO.SetActive(false);
                }

                // Freezing time stops scaled-time gameplay and any WaitForSeconds;
                // StartPressDetectedCo sets timeScale back to 1.
                Time.timeScale = 0;
            }
            else
            {
                // Coop branch does the same for both players' ship selectors.
                TheBrain.control.GameOverUIScreen.SetActive(true);

                TheBrain.control.P1ShipSelector.gameObject.SetActive(false);
                TheBrain.control.P2ShipSelector.gameObject.SetActive(false);

                TheBrain.control.P1ShipSelector.SelectAndSetUpShip(TheBrain.control.P1Ship, false);
                TheBrain.control.P2ShipSelector.SelectAndSetUpShip(TheBrain.control.P2Ship, false);

                if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother)
                {
                    TheBrain.control.CentralMotherGO.SetActive(false);
                }
                else if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
                {
                    // In ToTheDeath the winner is reset to none, and the Winner/Loser labels shown
                    // during the 3.9-second wait above are hidden once the game-over screen is up,
                    // along with both players' mothers.
                    WinningPlayer = TheBrain.PlayerType.none;

                    TheBrain.control.P1WinnerLoserTMP.gameObject.SetActive(false);
                    TheBrain.control.P2WinnerLoserTMP.gameObject.SetActive(false);

                    TheBrain.control.P1MotherGO.SetActive(false);
                    TheBrain.control.P2MotherGO.SetActive(false);
                }

                Time.timeScale = 0;
            }

            // Clears the pools here only if ClearAllEnemies has not already run and set
            // HasClearedEnemies.
            if (!HasClearedEnemies)
            {
                ClearAllEnemies();
                HasClearedEnemies = true;
            }
        }

        #endregion

        #region Miscellaneous / Helpers

        /// <summary>
        /// Swaps the cursor between ArrowCursor (paused, game over or loading screen showing) and
        /// TargetCursor (live play) when P1Ship is above 1. CursorSetToTarget records the current
        /// choice, so Cursor.SetCursor is called only on a change rather than on every call. For
        /// other P1Ship values the cursor is hidden instead.
        /// </summary>
        public void SetCursors()
        {
            // CURSORS:
            if (TheBrain.control.P1Ship > 1)
            {
                if (TheBrain.control.IsPaused || TheBrain.control.IsInGameOver || TheBrain.control.LoadingScreenUIGO.activeSelf)
                {
                    if (CursorSetToTarget)
                    {
                        // Vector2.zero places the cursor hotspot at the texture's top-left corner.
                        Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                        CursorSetToTarget = false;
                    }
                }
                else
                {
                    if (!CursorSetToTarget)
                    {
                        Cursor.SetCursor(TheBrain.control.TargetCursor, Vector2.zero, CursorMode.Auto);
                        CursorSetToTarget = true;
                    }
                }
            }
            else
            {
                Cursor.visible = false;
            }
        }

        /// <summary>
        /// Polls Rewired input: Select or Mouse0 on the active player, and Select on the coop
        /// player when coop is on. Both checks test startPressDetected, which StartTheGame sets, so
        /// presses from both players in the same frame start the game once.
        /// </summary>
        private void ListenForStartPress()
        {
            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select") ||
                ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Mouse0"))
            {
                if (!startPressDetected)
                {
                    StartTheGame();
                }
            }

            if (ControlTypeDetectScript.controlDetectStatic.isCoop && ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Select") && !startPressDetected)
            {
                StartTheGame();
            }
        }

        /// <summary>
        /// StartCoroutine runs the coroutine body up to its first yield immediately, so time scale,
        /// music, clearing and the fade begin before the flags below are set. startPressDetected
        /// then lets the spawn loops launch enemies and blocks further starts, and
        /// readyForStartPress is cleared.
        /// </summary>
        public void StartTheGame()
        {
            StopCoroutine(StartPressDetectedCo());
            StartCoroutine(StartPressDetectedCo());

            startPressDetected = true;
            readyForStartPress = false;
        }

        private System.Collections.IEnumerator StartPressDetectedCo()
        {
            // Sets scaled time running again, e.g. after the game-over sequence froze it at 0.
            Time.timeScale = 1;

            // The int Random.Range excludes its upper bound, so the desired track is 1 or 2.
            int randomStartMusic = UnityEngine.Random.Range(1, 3);
            MusicControllerScript.musicControl.DesiredTrackNumber = randomStartMusic;
            MusicControllerScript.musicControl.PauseMusic = false;
            // Rewinding both game tracks makes whichever one is chosen start from its beginning.
            MusicControllerScript.musicControl.GameTrack1AS.time = 0;   // just in case
            MusicControllerScript.musicControl.GameTrack2AS.time = 0;   // just in case

            // Clears leftover pooled objects through TheBrain.control before the level begins.
            TheBrain.control.ClearAllEnemies();

            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.SoundFXHolder.EnemyExplode1AC, this.transform, 1f, TheBrain.control.LowVol);

            // Fades the loading canvas group to alpha 0 over 0.1 seconds; the 0.1-second real-time
            // wait below matches that duration, so the loading objects are switched off only after
            // the fade has run.
            StartCoroutine(MMFade.FadeCanvasGroup(LongTermMemory.longTermMemory.LoadingCanvasGroup, 0.1f, 0, true));

            yield return new WaitForSecondsRealtime(0.1f);

            TheBrain.control.LoadingScreenUIGO.SetActive(false);
            TheBrain.control.LoadingInfoPanel.SetActive(false);

            // LevelHasStarted is raised only after the loading screen objects are gone.
            LevelHasStarted = true;

            if (TheBrain.control.IsPaused)
            {
                // PauseAndUnpauseGame is called only when IsPaused is true, so here it lifts an
                // active pause before movement is unlocked.
                TheBrain.control.PauseAndUnpauseGame();
            }
            TheBrain.control.LockMovement = false;

            // first word voices (random chance)
            if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.Survival)
            {
                // HasSaidFirstWords makes the opening voice line play at most once, and it is set
                // even when the chosen player's voice is off and nothing plays. Solo play always
                // uses P1's voice; coop rolls 0 to 99, with below 50 picking P1 and otherwise P2.
                if (!TheBrain.control.HasSaidFirstWords)
                {
                    if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if (TheBrain.control._dataToSave.P1Voice > 0)
                        {
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.SurviveVoice, this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);

                            // The subtitle is queued only with subtitles on; the first argument is
                            // false for a P1 line and true for a P2 line.
                            if (TheBrain.control.SubsOn)
                                ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.SurviveSubtitle);
                        }
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 100) < 50)
                        {
                            if (TheBrain.control._dataToSave.P1Voice > 0)
                            {
                                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.SurviveVoice, this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);

                                if (TheBrain.control.SubsOn)
                                    ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.SurviveSubtitle);
                            }
                        }
                        else
                        {
                            if (TheBrain.control._dataToSave.P2Voice > 0)
                            {
                                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.SurviveVoice, this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);

                                if (TheBrain.control.SubsOn)
                                    ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + TheBrain.control.CurrentSubtitleStringHolder.SurviveSubtitle);
                            }
                        }
                    }

                    TheBrain.control.HasSaidFirstWords = true;
                }
            }
            else if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother)
            {
                // Same rules as Survival, using the ProtectMother voice and subtitle.
                if (!TheBrain.control.HasSaidFirstWords)
                {
                    if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if (TheBrain.control._dataToSave.P1Voice > 0)
                        {
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.ProtectMotherVoice, this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);
                            if (TheBrain.control.SubsOn)
                            {
                                Debug.Log("PM");
                                ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.ProtectMotherSubtitle);
                            }
                        }
                    }
                    else
                    {
                        if (UnityEngine.Random.Range(0, 100) < 50)
                        {
                            if (TheBrain.control._dataToSave.P1Voice > 0)
                            {
                                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.ProtectMotherVoice, this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);

                                if (TheBrain.control.SubsOn)
                                    ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.ProtectMotherSubtitle);
                            }
                        }
                        else
                        {
                            if (TheBrain.control._dataToSave.P2Voice > 0)
                            {
                                TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.ProtectMotherVoice, this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);

                                if (TheBrain.control.SubsOn)
                                    ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + TheBrain.control.CurrentSubtitleStringHolder.ProtectMotherSubtitle);
                            }
                        }
                    }
                    TheBrain.control.HasSaidFirstWords = true;
                }
            }
            else
            {
                // ToTheDeath always rolls between the P1 and P2 voices, whether or not coop is on.
                if (!TheBrain.control.HasSaidFirstWords)
                {
                    if (UnityEngine.Random.Range(0, 100) < 50)
                    {
                        if (TheBrain.control._dataToSave.P1Voice > 0)
                        {
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P1VoiceFXHolder.ToTheDeathVoice, this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);

                            if (TheBrain.control.SubsOn)
                                ControlTypeDetectScript.controlDetectStatic.AddSubToList(false, "- " + TheBrain.control.CurrentSubtitleStringHolder.ToTheDeathSubtitle);
                        }
                    }
                    else
                    {
                        if (TheBrain.control._dataToSave.P2Voice > 0)
                        {
                            TheBrain.control.ReleaseReusableAudioSource(TheBrain.control.P2VoiceFXHolder.ToTheDeathVoice, this.transform, 1f, TheBrain.control._dataToSave.VoiceVolume);

                            if (TheBrain.control.SubsOn)
                                ControlTypeDetectScript.controlDetectStatic.AddSubToList(true, "- " + TheBrain.control.CurrentSubtitleStringHolder.ToTheDeathSubtitle);
                        }
                    }

                    TheBrain.control.HasSaidFirstWords = true;
                }
            }
        }

        /// <summary>
        /// Times PauseChallenge: once pauseChallengeCounter has been set above 0, each call adds
        /// the frame's deltaTime, and after it passes 1 the counter returns to 0 and PauseChallenge
        /// clears. Example: starting from 0.01 at 60 frames per second, it clears after about 60
        /// frames. A counter at exactly 0 is left alone, so the timer only runs once started from a
        /// positive value and only advances when this is called each frame.
        /// </summary>
        public void HandleCounters()
        {
            if (pauseChallengeCounter > 0)
            {
                pauseChallengeCounter += Time.deltaTime;

                if (pauseChallengeCounter > 1f)
                {
                    pauseChallengeCounter = 0;
                    PauseChallenge = false;
                }
            }
        }

        /// <summary>
        /// While PauseChallenge is set no challenge is checked. Otherwise the current challenge
        /// number selects a checker, and each case passes that same number as the challenge index
        /// together with the matching ChallengeRewardsList entry, e.g. case 8 passes 8 and
        /// ChallengeRewardsList[8]. The -1 case, and any number without a case, does nothing.
        /// </summary>
        public void CheckChallenges()
        {
            if (PauseChallenge)
                return;

            // Several checkers are reused with different targets:
            // SurviveWithShieldForTimeChallenge with 30 and 120,
            // ProtectMotherFromDamageForTimeChallenge with 30 and 120,
            // DestroyEnemiesOnlyInTimeChallenge with 6 and 10, SurviveForTimeChallenge with 120
            // and 300, and UseNumberOfWeaponsWithoutDyingChallenge with 3 and 9.
            switch (TheBrain.control.CurrentChallengeNumber())
            {
                case (0): // 10 Astroids in 6 seconds
                    DestroyAstroidsInTimeChallenge(10, 6, 0, TheBrain.control.ChallengeRewardsList[0]);
                    break;
                case (1): // 20 Astroid or Enemy in 10 secs
                    DestroyEnemiesAndAstroidsInTimeChallenge(20, 10, 1, TheBrain.control.ChallengeRewardsList[1]);
                    break;
                case (2): // Blast every of weapon 3 num times without dying
                    UseNumberOfWeaponsWithoutDyingChallenge(3, 2, TheBrain.control.ChallengeRewardsList[2]);
                    break;
                case (3): // Completely fill up shield without (using shield and) dying
                    SurviveWithShieldForTimeChallenge(30, 3, TheBrain.control.ChallengeRewardsList[3]);
                    break;
                case (4): // 6 enemies in 10 seconds
                    DestroyEnemiesOnlyInTimeChallenge(6, 10, 4, TheBrain.control.ChallengeRewardsList[4]);
                    break;
                case (5):
                    DestroyNumberOfEnemiesWithASingleBigbomb(25, 5, TheBrain.control.ChallengeRewardsList[5]);
                    break;
                case (6): // survive in protect mother for 2 mins
                    SurviveForTimeChallenge(120, 6, TheBrain.control.ChallengeRewardsList[6]);
                    break;
                case (7): // survive in protect mother for 30 secs without mother taking damage.
                    ProtectMotherFromDamageForTimeChallenge(30, 7, TheBrain.control.ChallengeRewardsList[7]);
                    break;
                case (8): // 10 Enemies in 12 seconds.
                    DestroyEnemiesOnlyInTimeChallenge(10, 12, 8, TheBrain.control.ChallengeRewardsList[8]);
                    break;
                case (9):
                    DestroyNumberOfEnemiesWithASingleBigshot(3, 9, TheBrain.control.ChallengeRewardsList[9]);
                    break;
                case (10): // Use boost for 60 seconds without dying.
                    HoldBoostButtonForTimeWithoutDying(60, 10, TheBrain.control.ChallengeRewardsList[10]);
                    break;
                case (11): // Get 30 stars without dying
                    GetAComboInProtectMother(30, 11, TheBrain.control.ChallengeRewardsList[11]);
                    break;
                case (12): // Survive in survival mode for 180 secs (3 mins)
                    SurviveInSurvivalModeForTimeChallenge(180, 12, TheBrain.control.ChallengeRewardsList[12]);
                    break;
                case (13): // Use Brake for 60 seconds without dying.
                    HoldBrakeForTimeWithoutDying(60, 13, TheBrain.control.ChallengeRewardsList[13]);
                    break;
                case (14): // Reach score of 20,000
                    // The 20000 target goes to AchieveAScoreChallenge, while the 30000 target in
                    // case 20 goes to the separate AchieveAScoreSurvivalChallenge.
                    AchieveAScoreChallenge(20000, 14, TheBrain.control.ChallengeRewardsList[14]);
                    break;
                case (15): // Survive in protect mother for 2 mins without the mother taking damage.
                    ProtectMotherFromDamageForTimeChallenge(120, 15, TheBrain.control.ChallengeRewardsList[15]);
                    break;
                case (16): // Completely fill up shield without (using shield and) dying in 120:00
                    SurviveWithShieldForTimeChallenge(120, 16, TheBrain.control.ChallengeRewardsList[16]);
                    break;
                case (17): // Get 100 stars without dying
                    GetAComboInProtectMother(100, 17, TheBrain.control.ChallengeRewardsList[17]);
                    break;
                case (18): // Blast every of weapon 9 num times without dying
                    UseNumberOfWeaponsWithoutDyingChallenge(9, 18, TheBrain.control.ChallengeRewardsList[18]);
                    break;
                case (19): // survive in protect mother for 5 mins
                    SurviveForTimeChallenge(300, 19, TheBrain.control.ChallengeRewardsList[19]);
                    break;
                case (20): // Reach score of 30,000
                    AchieveAScoreSurvivalChallenge(30000, 20, TheBrain.control.ChallengeRewardsList[20]);
                    break;
                case (-1):
                    break;
            }
        }

        #endregion

    }
}
