/*
 * Tracks two single-shot kill challenges, runs the loading pause before play, and holds tuning
 * fields for the game manager. Each challenge method arms its own tracking mode the first time it
 * finds its flag false, clearing the other mode flags, then compares player one's kill count and,
 * in co-op, player two's with the target. On success it clears all modes, zeroes both players'
 * counters, marks the challenge in saved data, queues a localized message with the credit reward,
 * adds the credits and saves. The loading coroutine hides the ship selectors behind the loading
 * screen, waits in unscaled time, restores the time scale, places the ships and then sets
 * readyForStartPress.
 */
using System.Collections;
using System.Collections.Generic;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{
    public partial class GameManagerScript : MonoBehaviour
    {
        /// <summary>
        /// Arms the big-bomb kill challenge and checks it for completion. numberOfEnemies is the
        /// target kill count, challengeNumber is a zero-based index into ChallengeCompletedList,
        /// and rewardsCredits is the credit amount granted. The target goes into
        /// NumberOfBigshotKillRequired, the same field the big-shot challenge uses.
        /// </summary>
        public void DestroyNumberOfEnemiesWithASingleBigbomb(int numberOfEnemies, int challengeNumber, int rewardsCredits)
        {
            // Arming happens only while the flag is false, so repeated calls do not reset the
            // target or the other flags. Clearing every other flag leaves one challenge mode
            // active at a time.
            if (LookingForBigBombKills == false)
            {
                LookingForBigBombKills = true;
                LookingForBigShotKills = false;
                LookingToProtectMother = false;
                LookingForEnemies = false;
                LookingForAstroids = false;
                LookingForEnemiesOnly = false;
                LookingForEnemyProjectiles = false;
                IsLookingForCombos = false;
                NumberOfBigshotKillRequired = numberOfEnemies;
            }
            // This is player one's completion test, and it passes on the first call when
            // numberOfEnemies is 0 or less. Nothing here reads ChallengeCompletedList, so stopping
            // further calls after completion is up to the caller.
            if (P1EnemyKillCount >= numberOfEnemies)
            {
                LookingForEnemies = false;
                LookingForAstroids = false;
                LookingForEnemiesOnly = false;
                LookingForEnemyProjectiles = false;

                LookingToProtectMother = false;
                LookingForBigBombKills = false;
                LookingForBigShotKills = false;
                IsLookingForCombos = false;
                NumberOfBigshotKillRequired = 0;
                // challengeNumber must be inside the list's range; otherwise the indexer throws
                // before any reward or save takes place.
                TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
                P1EnemyKillCount = 0;
                P1ChallengeCounter = 0;
                P2EnemyKillCount = 0;
                P2ChallengeCounter = 0;
                Debug.Log("P1 Completed Challenge " + challengeNumber);
                // The player sees the one-based number, so a challengeNumber of 4 is shown as 5
                // between the localized Challenge and complete words.
                TheBrain.control.MessageHolderList.Add(new MessageHolder(
                    TheBrain.control.CurrentLanguageStringHolder.Challenge + " " 
                    + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!"
                    , rewardsCredits));
                // The credits and the completed flag are both set before SaveTelraVanGame is
                // called.
                TheBrain.control._dataToSave.Credits += rewardsCredits;

                LongTermMemory.longTermMemory.SaveTelraVanGame();
            }
           
            if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
            {
                // Pressing Bomb on the active co-op player's controller zeroes both players' kill
                // and challenge counters. Player two's check just below therefore counts only
                // kills made since that player's latest bomb press.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Bomb"))
                {
                    P1EnemyKillCount = 0;
                    P1ChallengeCounter = 0;
                    P2EnemyKillCount = 0;
                    P2ChallengeCounter = 0;
                }
                // This repeats player one's completion block. If player one completed earlier in
                // this same call, the counters are already zero, so the block does not fire a
                // second time unless numberOfEnemies is 0 or less.
                if (P2EnemyKillCount >= numberOfEnemies)
                {
                    LookingForEnemies = false;
                    LookingForAstroids = false;
                    LookingForEnemiesOnly = false;
                    LookingForEnemyProjectiles = false;
                    LookingToProtectMother = false;
                    LookingForBigBombKills = false;
                    LookingForBigShotKills = false;
                    IsLookingForCombos = false;
                    NumberOfBigshotKillRequired = 0;
                    TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
                    P1EnemyKillCount = 0;
                    P1ChallengeCounter = 0;
                    P2EnemyKillCount = 0;
                    P2ChallengeCounter = 0;
                    Debug.Log("P2 Completed Challenge " + challengeNumber);
                    TheBrain.control.MessageHolderList.Add(new MessageHolder(
                        TheBrain.control.CurrentLanguageStringHolder.Challenge + " " 
                        + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!"
                        , rewardsCredits));
                    TheBrain.control._dataToSave.Credits += rewardsCredits;

                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                }
            }

           
        }

        /// <summary>
        /// Big-shot counterpart of the big-bomb method, with the same arming, completion and reward
        /// steps. It arms LookingForBigShotKills and has no Bomb-press reset in its co-op branch.
        /// </summary>
        public void DestroyNumberOfEnemiesWithASingleBigshot(int numberOfEnemies, int challengeNumber, int rewardsCredits)
        {
            if (LookingForBigShotKills == false)
            {
                LookingForBigShotKills = true;
                LookingToProtectMother = false;
                LookingForEnemies = false;
                LookingForAstroids = false;
                LookingForEnemiesOnly = false;
                LookingForEnemyProjectiles = false;
                LookingForBigBombKills = false;
                IsLookingForCombos = false;
                NumberOfBigshotKillRequired = numberOfEnemies;
            }
            if (P1EnemyKillCount >= numberOfEnemies)
            {
                LookingForEnemies = false;
                LookingForAstroids = false;
                LookingForEnemiesOnly = false;
                LookingForEnemyProjectiles = false;

                LookingToProtectMother = false;
                LookingForBigBombKills = false;
                LookingForBigShotKills = false;
                IsLookingForCombos = false;
                NumberOfBigshotKillRequired = 0;
                TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
                P1EnemyKillCount = 0;
                P1ChallengeCounter = 0;
                P2EnemyKillCount = 0;
                P2ChallengeCounter = 0;
                Debug.Log("P1 Completed Challenge " + challengeNumber);
                TheBrain.control.MessageHolderList.Add(new MessageHolder(
                    TheBrain.control.CurrentLanguageStringHolder.Challenge + " " 
                    + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!"
                    , rewardsCredits));
                TheBrain.control._dataToSave.Credits += rewardsCredits;

                LongTermMemory.longTermMemory.SaveTelraVanGame();
            }
            // In co-op, player two can complete the challenge independently of player one.
            if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
            {
                if (P2EnemyKillCount >= numberOfEnemies)
                {
                    LookingForEnemies = false;
                    LookingForAstroids = false;
                    LookingForEnemiesOnly = false;
                    LookingForEnemyProjectiles = false;
                    LookingToProtectMother = false;
                    LookingForBigBombKills = false;
                    LookingForBigShotKills = false;
                    IsLookingForCombos = false;
                    NumberOfBigshotKillRequired = 0;
                    TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
                    P1EnemyKillCount = 0;
                    P1ChallengeCounter = 0;
                    P2EnemyKillCount = 0;
                    P2ChallengeCounter = 0;
                    Debug.Log("P2 Completed Challenge " + challengeNumber);
                    TheBrain.control.MessageHolderList.Add(new MessageHolder(
                        TheBrain.control.CurrentLanguageStringHolder.Challenge + " " 
                        + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!"
                        , rewardsCredits));
                    TheBrain.control._dataToSave.Credits += rewardsCredits;

                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                }
            }
          
        }

        /// <summary>
        /// Covers the transition into play. WaitForSecondsRealtime uses unscaled time, so both
        /// waits finish even if Time.timeScale is 0 when the coroutine starts.
        /// </summary>
        IEnumerator SetStartLoadingPauseCo()
        {
            // IsReady stays false until the final step sets it again.
            TheBrain.control.LoadingAnimator.SetBool("IsReady", false);
            TheBrain.control.P1ShipSelector.gameObject.SetActive(false);
            TheBrain.control.P2ShipSelector.gameObject.SetActive(false);
            TheBrain.control.LockMovement = true;
            TheBrain.control.LoadingScreenUIGO.SetActive(true);
            LongTermMemory.longTermMemory.LoadingCanvasGroup.alpha = 1;

            // The first wait is the absolute value of StartLoadingPause plus 0.4, so a pause of 1
            // gives 1.4 seconds and a pause of -1 gives 0.6.
            yield return new WaitForSecondsRealtime(Mathf.Abs(StartLoadingPause + 0.4f));
            // The time scale is restored only after the pause. The ships are then moved to the
            // start transforms, with z forced to 0, before their selectors are shown again.
            Time.timeScale = 1;
            ControlTypeDetectScript.controlDetectStatic.Player1SSTransform.position = new Vector3(PlayerOneStartTrans.position.x, PlayerOneStartTrans.position.y, 0);
            TheBrain.control.P1ShipSelector.gameObject.SetActive(true);
            if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
            {
                ControlTypeDetectScript.controlDetectStatic.Player2SSTransform.position = new Vector3(PlayerTwoStartTrans.position.x, PlayerTwoStartTrans.position.y, 0);
                TheBrain.control.P2ShipSelector.gameObject.SetActive(true);
            }
            // A second 0.4-second wait passes before start presses are accepted, making the total
            // 1.8 seconds for a StartLoadingPause of 1.
            yield return new WaitForSecondsRealtime(0.4f);
            readyForStartPress = true;
            TheBrain.control.LoadingAnimator.SetBool("IsReady", true);
        }

        public int GroupHolderShotP1 = -1;
        public int LastGHEnemyShotP1 = -1;
        public int GroupHolderShotP2 = -1;
        public int LastGHEnemyShotP2 = -1;
        
        public List<GameObject> VisibleEnemyList = new List<GameObject>();


     
        public int ScoreForBoss = 30000;

        public string SecondsRounded = "0";
        public int CurrentRelaunchWaitMax = 15;
        /// <summary>
        /// Starts at 15, matching CurrentRelaunchWaitMax's default. Because this is a separate
        /// field, changing the public value in the Inspector does not change this starting value.
        /// </summary>
        int currentRelaunchWait = 15;
        public int MaxMotherHealth = 100;
        public float ComboTimerMax = 5;
        public bool UseAmmo = true;
        public float StartEnemyGapMin = 1.2f;
        public float StartEnemyGapMax = 0.4f;
        public float EnemyGapMin = 0.4f;
        public float EnemyGapMax = 1.2f;
        public int MaxMultiplier = 10;
        public int CurrentMultiplier = 1;
        public int CurrentMultiplierP2 = 1;
        public List<Transform> AvailableEnemyPools = new List<Transform>();
        int lastUsedRightEnemyStartTrans = -1;
    }
}
