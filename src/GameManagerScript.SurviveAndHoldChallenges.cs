/*
 * Per-frame challenge checks: each method takes a target (seconds, a weapon count or a combo
 * size), the challenge's index into the saved completion list and a credit reward. It then
 * advances or tests per-player progress held in fields shared across the partial class. Timers add
 * Time.deltaTime while a player's selected ship object is active, and for the hold checks only
 * while a button is held; most of them drop to zero when the ship is inactive. Player two is
 * checked only in co-op. Every success clears the Looking flags, marks the challenge, zeroes both
 * players' counters, posts a message, adds credits, checks achievements and saves.
 */
using UnityEngine;

	namespace TelraVan {
      public partial class GameManagerScript : MonoBehaviour {

        /// <summary>
        /// Timed survival check with no game-mode condition. The counters only track elapsed time
        /// if this runs once per frame. Time.deltaTime is scaled by Time.timeScale, so a paused
        /// game (timeScale 0) adds nothing to either timer.
        /// </summary>
        public void SurviveForTimeChallenge(float timeToSurvive, int challengeNumber, int rewardsCredits) {
          // The timer runs only while player one's selected ship GameObject is active. P1Ship must
          // be a valid index into ThisShipGOList, or the lookup throws before any progress is
          // made.
          if (TheBrain.control.P1ShipSelector.ThisShipGOList[TheBrain.control.P1Ship].activeSelf == true) {
          // This accumulates game seconds, not frames. At 60 frames per second each call adds
          // about 0.0167.
          P1ChallengeCounter += Time.deltaTime;
          // The comparison is strict. With timeToSurvive 30, a counter of exactly 30.0 does not
          // complete; the first frame that pushes the sum past 30 does.
          if (P1ChallengeCounter > timeToSurvive) {
            // Every tracking flag is cleared so that no other challenge tracker keeps counting
            // once this challenge is done.
            LookingForEnemies = false;
            LookingForAstroids = false;
            LookingForEnemiesOnly = false;
            LookingForEnemyProjectiles = false;
            LookingToProtectMother = false;
            LookingForBigBombKills = false;
            LookingForBigShotKills = false;
            IsLookingForCombos = false;
            NumberOfBigshotKillRequired = 0;
            // challengeNumber is a zero-based index into the saved list and must be in range.
            // Nothing here reads the list first, so the completion steps repeat each time the
            // timer passes the target again.
            TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
            // Both players' counters and kill counts are zeroed, not just player one's. In co-op
            // the P2 branch below then starts from 0 plus one frame's delta, so the same call
            // cannot complete the challenge a second time for player two.
            P1EnemyKillCount = 0;
            P1ChallengeCounter = 0;
            P2EnemyKillCount = 0;
            P2ChallengeCounter = 0;
            Debug.Log("P1 Completed Challenge " + challengeNumber);
            // The displayed number is challengeNumber + 1, so index 4 is shown as challenge 5. The
            // reward amount is passed with the text so the message can carry it.
            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
            // Credits are added directly to the save data. The message above only reports them.
            TheBrain.control._dataToSave.Credits += rewardsCredits;
            // Achievements are checked after the completion flag is set, so that check can see
            // this challenge as done.
            CheckChallengeAchievements(challengeNumber);
            // Saving comes last so the stored data includes the completion flag and the added
            // credits.
            LongTermMemory.longTermMemory.SaveTelraVanGame();
          }
          } else {
            // An inactive ship throws away all progress. For example, 20 of 30 seconds drops to 0
            // and the full 30 must be survived again.
            P1ChallengeCounter = 0;
          }
          // Player two is only timed in co-op. Outside co-op, P2ChallengeCounter is left as it is.
          if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {
          if (TheBrain.control.P2ShipSelector.ThisShipGOList[TheBrain.control.P2Ship].activeSelf == true) {
          // Player two's timer runs independently of player one's, so either player alone can
          // finish the challenge for both.
          P2ChallengeCounter += Time.deltaTime;
          if (P2ChallengeCounter > timeToSurvive) {
            LookingForEnemies = false;
            LookingForAstroids = false;
            LookingForEnemiesOnly = false;
            LookingForEnemyProjectiles = false;
            LookingToProtectMother = false;
            LookingForBigBombKills = false;
            LookingForBigShotKills = false;
            IsLookingForCombos = false;
            NumberOfBigshotKillRequired = 0;
            // The completion is the same as player one's and also zeroes player one's counters, so
            // both players restart after either one succeeds.
            TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
            P1EnemyKillCount = 0;
            P1ChallengeCounter = 0;
            P2EnemyKillCount = 0;
            P2ChallengeCounter = 0;
            Debug.Log("P2 Completed Challenge " + challengeNumber);
            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
            TheBrain.control._dataToSave.Credits += rewardsCredits;
            CheckChallengeAchievements(challengeNumber);
            LongTermMemory.longTermMemory.SaveTelraVanGame();
          }
          } else {
            // The reset on an inactive ship applies to player two alone and leaves player one's
            // progress intact.
            P2ChallengeCounter = 0;
          }
          }



        }


        /// <summary>
        /// Same timed survival check, but it only runs while the game mode is Survival.
        /// </summary>
        public void SurviveInSurvivalModeForTimeChallenge(float timeToSurvive, int challengeNumber, int rewardsCredits) {
          // In any other mode the method does nothing, including resetting. Counters keep whatever
          // value they held from earlier calls.
          if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.Survival) {

           if (TheBrain.control.P1ShipSelector.ThisShipGOList[TheBrain.control.P1Ship].activeSelf == true) {
           P1ChallengeCounter += Time.deltaTime;
           if (P1ChallengeCounter > timeToSurvive) {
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
             TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
             TheBrain.control._dataToSave.Credits += rewardsCredits;
             CheckChallengeAchievements(challengeNumber);
             LongTermMemory.longTermMemory.SaveTelraVanGame();
           }
           } else {
             P1ChallengeCounter = 0;
           }
           if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {
           if (TheBrain.control.P2ShipSelector.ThisShipGOList[TheBrain.control.P2Ship].activeSelf == true) {
           P2ChallengeCounter += Time.deltaTime;
           if (P2ChallengeCounter > timeToSurvive) {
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
             TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
             TheBrain.control._dataToSave.Credits += rewardsCredits;
             CheckChallengeAchievements(challengeNumber);
             LongTermMemory.longTermMemory.SaveTelraVanGame();
           }
           } else {
             P2ChallengeCounter = 0;
           }
           }

          }



        }

        /// <summary>
        /// Same timed survival check, restricted to the ProtectMother game mode.
        /// </summary>
        public void SurviveInProtectMotherModeForTimeChallenge(float timeToSurvive, int challengeNumber, int rewardsCredits) {
          // Outside ProtectMother, neither timer advances nor resets, and the co-op branch below
          // is skipped as well.
          if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother) {

           if (TheBrain.control.P1ShipSelector.ThisShipGOList[TheBrain.control.P1Ship].activeSelf == true) {
           P1ChallengeCounter += Time.deltaTime;
           if (P1ChallengeCounter > timeToSurvive) {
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
             TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
             TheBrain.control._dataToSave.Credits += rewardsCredits;
             CheckChallengeAchievements(challengeNumber);
             LongTermMemory.longTermMemory.SaveTelraVanGame();
           }
           } else {
             P1ChallengeCounter = 0;
           }
           if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {
           if (TheBrain.control.P2ShipSelector.ThisShipGOList[TheBrain.control.P2Ship].activeSelf == true) {
           P2ChallengeCounter += Time.deltaTime;
           if (P2ChallengeCounter > timeToSurvive) {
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
             TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
             TheBrain.control._dataToSave.Credits += rewardsCredits;
             CheckChallengeAchievements(challengeNumber);
             LongTermMemory.longTermMemory.SaveTelraVanGame();
           }
           } else {
             P2ChallengeCounter = 0;
           }
           }

          }



        }


        /// <summary>
        /// Survival timer for ProtectMother mode that also raises LookingToProtectMother while it
        /// runs. Unlike the other survive checks, an inactive ship leaves its timer untouched
        /// instead of zeroing it.
        /// </summary>
        public void ProtectMotherFromDamageForTimeChallenge(float timeToSurvive, int challengeNumber, int rewardsCredits) {
          if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother) {
            // Arming happens only on the call where the flag is false. It sets
            // LookingToProtectMother and clears every other tracking flag, so later calls skip
            // this block until a completion clears the flag again.
            if (LookingToProtectMother == false) {
          LookingToProtectMother = true;
          LookingForEnemies = false;
          LookingForAstroids = false;
          LookingForEnemiesOnly = false;
          LookingForEnemyProjectiles = false;
          LookingForBigBombKills = false;
          LookingForBigShotKills = false;
          IsLookingForCombos = false;
          NumberOfBigshotKillRequired = 0;
            }


          // There is no else branch here. While player one's ship is inactive, P1ChallengeCounter
          // keeps its accumulated value rather than dropping to zero.
          if (TheBrain.control.P1ShipSelector.ThisShipGOList[TheBrain.control.P1Ship].activeSelf == true) {

          P1ChallengeCounter += Time.deltaTime;
          // Completion sets LookingToProtectMother back to false, so the next call in
          // ProtectMother mode re-arms it and timing starts over from the zeroed counters.
          if (P1ChallengeCounter > timeToSurvive) {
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
            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
            TheBrain.control._dataToSave.Credits += rewardsCredits;
            CheckChallengeAchievements(challengeNumber);
            LongTermMemory.longTermMemory.SaveTelraVanGame();
          }

        }

        // The co-op branch sits inside the game-mode check, so player two is timed only in
        // ProtectMother mode and only in co-op.
        if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {
        if (TheBrain.control.P2ShipSelector.ThisShipGOList[TheBrain.control.P2Ship].activeSelf == true) {
        // Player two's timer also has no reset on an inactive ship. It simply pauses until the
        // ship is active again.
        P2ChallengeCounter += Time.deltaTime;
        if (P2ChallengeCounter > timeToSurvive) {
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
          TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
          TheBrain.control._dataToSave.Credits += rewardsCredits;
          CheckChallengeAchievements(challengeNumber);
          LongTermMemory.longTermMemory.SaveTelraVanGame();
        }
        }
        }


        }



        }


        /// <summary>
        /// Weapon-variety check that completes when a player's current ship has at least
        /// numberOfWeapons entries set in its WeaponsUsedList. It does not check the game mode or
        /// whether the ship object is active.
        /// </summary>
        public void UseNumberOfWeaponsWithoutDyingChallenge(int numberOfWeapons, int challengeNumber, int rewardsCredits) {
          // P1EnemyKillCount is reused as a scratch tally. It is zeroed on every call so the count
          // is rebuilt from the list each time rather than added to.
          P1EnemyKillCount = 0;
          // With an empty list the whole check is skipped. A numberOfWeapons of 0 or less
          // therefore completes only once the list has at least one entry.
          if (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList.Count > 0) {
            for (int i = 0; i < TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList.Count; i++) {
              // Each true entry counts once. For example, [true, false, true, true] gives 3, which
              // meets a numberOfWeapons of 3.
              if (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[i] == true) {
              P1EnemyKillCount++;
            }
            }
            // The comparison is greater-or-equal, so using more weapons than required still
            // completes.
            if (P1EnemyKillCount >= numberOfWeapons){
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
              TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
              TheBrain.control._dataToSave.Credits += rewardsCredits;
              CheckChallengeAchievements(challengeNumber);
              LongTermMemory.longTermMemory.SaveTelraVanGame();
            }
          }

          if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {
            // Player two's tally is likewise rebuilt from scratch on each call, from player two's
            // own ship list.
            P2EnemyKillCount = 0;
            if (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList.Count > 0) {
              for (int i = 0; i < TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList.Count; i++) {
                if (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[i] == true) {
                P2EnemyKillCount++;
              }
              }
              // The same threshold applies to player two, checked against player two's own count.
              if (P2EnemyKillCount >= numberOfWeapons){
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
                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
                TheBrain.control._dataToSave.Credits += rewardsCredits;
                CheckChallengeAchievements(challengeNumber);
                LongTermMemory.longTermMemory.SaveTelraVanGame();
              }
            }

          }



        }






        /// <summary>
        /// Timer that grows only while the player holds Accelerate with their ship active. Letting
        /// go or having an inactive ship sends it back to zero, so the time must be one continuous
        /// hold.
        /// </summary>
        public void HoldBoostButtonForTimeWithoutDying(float timeLimit, int challengeNumber, int rewardsCredits) {

          // This is read from player one's selected ship object. If the ship is inactive, the else
          // branch below discards the time held so far.
          if (TheBrain.control.P1ShipSelector.ThisShipGOList[TheBrain.control.P1Ship].activeSelf == true) {

            // Player one's input comes from CurrentActivePlayer, looked up by the action name
            // "Accelerate".
            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButton("Accelerate")) {

            // Time is added only on frames where the button reads as held. With timeLimit 5,
            // holding for 3 seconds and releasing leaves nothing; 5-plus unbroken seconds are
            // needed.
            P1ChallengeCounter += Time.deltaTime;
            if (P1ChallengeCounter > timeLimit) {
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
              TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
              TheBrain.control._dataToSave.Credits += rewardsCredits;
              CheckChallengeAchievements(challengeNumber);
              LongTermMemory.longTermMemory.SaveTelraVanGame();
            }

            }

            // On the release frame the timer drops to zero, which is what makes the hold
            // continuous rather than cumulative across separate presses.
            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonUp("Accelerate")) {
            P1ChallengeCounter = 0;
          }
          } else {
            // An inactive ship zeroes the timer even if the button is still held.
            P1ChallengeCounter = 0;
          }



          if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {

            if (TheBrain.control.P2ShipSelector.ThisShipGOList[TheBrain.control.P2Ship].activeSelf == true) {

              // Player two's input comes from CurrentActiveCoopPlayer, so each player's own
              // Accelerate button drives their own timer.
              if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButton("Accelerate")) {

              P2ChallengeCounter += Time.deltaTime;
              if (P2ChallengeCounter > timeLimit) {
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
                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
                TheBrain.control._dataToSave.Credits += rewardsCredits;
                CheckChallengeAchievements(challengeNumber);
                LongTermMemory.longTermMemory.SaveTelraVanGame();
              }

              }

              // Releasing player two's button zeroes only player two's timer.
              if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonUp("Accelerate")) {
              P2ChallengeCounter= 0;
              }

            } else {
              // Player two's inactive ship resets only player two's progress.
              P2ChallengeCounter = 0;
            }

          }








        }




        /// <summary>
        /// Same continuous-hold timer as the boost check, but driven by the "Brake" action for each
        /// player.
        /// </summary>
        public void HoldBrakeForTimeWithoutDying(float timeLimit, int challengeNumber, int rewardsCredits) {
          if (TheBrain.control.P1ShipSelector.ThisShipGOList[TheBrain.control.P1Ship].activeSelf == true) {

            // Progress counts only while Brake is held and player one's ship is active.
            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButton("Brake")) {

            P1ChallengeCounter += Time.deltaTime;
            if (P1ChallengeCounter > timeLimit) {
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
              TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
              TheBrain.control._dataToSave.Credits += rewardsCredits;
              CheckChallengeAchievements(challengeNumber);
              LongTermMemory.longTermMemory.SaveTelraVanGame();
            }

            }


            // Releasing Brake zeroes the timer, so separate short holds do not add up.
            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonUp("Brake")) {
            P1ChallengeCounter = 0;
          }

          } else {
            // An inactive ship drops the brake-hold progress to zero.
            P1ChallengeCounter = 0;
          }



          if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {

            if (TheBrain.control.P2ShipSelector.ThisShipGOList[TheBrain.control.P2Ship].activeSelf == true) {

              // Player two's Brake is read from the co-op player's input, independently of player
              // one.
              if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButton("Brake")) {

              P2ChallengeCounter += Time.deltaTime;
              if (P2ChallengeCounter > timeLimit) {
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
                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
                TheBrain.control._dataToSave.Credits += rewardsCredits;
                CheckChallengeAchievements(challengeNumber);
                LongTermMemory.longTermMemory.SaveTelraVanGame();
              }

              }

              // Releasing player two's Brake resets only player two's timer.
              if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonUp("Brake")) {
              P2ChallengeCounter= 0;
              }

            } else {
              P2ChallengeCounter = 0;
            }

          }




        }

        /// <summary>
        /// Combo check for ProtectMother mode. It reads kill counts that this method never
        /// increments and treats a Bomb press as breaking the current run.
        /// </summary>
        public void GetAComboInProtectMother(int comboNumber, int challengeNumber, int rewardsCredits) {
          if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother) {

            // Arming happens once per run: IsLookingForCombos is set, every other tracking flag is
            // cleared, and the block is skipped until completion clears the flag again.
            if (IsLookingForCombos == false) {
          IsLookingForCombos = true;
          LookingToProtectMother = false;
          LookingForEnemies = false;
          LookingForAstroids = false;
          LookingForEnemiesOnly = false;
          LookingForEnemyProjectiles = false;
          LookingForBigBombKills = false;
          LookingForBigShotKills = false;
          NumberOfBigshotKillRequired = 0;
            }

            // On the frame player one presses Bomb, all four counters are zeroed for both players,
            // so any combo in progress for either player restarts from 0.
            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Bomb")) {
              P1EnemyKillCount = 0;
              P1ChallengeCounter = 0;
              P2EnemyKillCount = 0;
              P2ChallengeCounter = 0;
            }


            // The count is compared with greater-or-equal. With comboNumber 0 the check passes as
            // soon as the count is zero or more.
            if (P1EnemyKillCount >= comboNumber) {
              LookingForEnemies = false;
              LookingForAstroids = false;
              LookingForEnemiesOnly = false;
              LookingForEnemyProjectiles = false;
              LookingToProtectMother = false;
              LookingForBigBombKills = false;
              LookingForBigShotKills = false;
              IsLookingForCombos = false;
              NumberOfBigshotKillRequired = 0;

              // Completion also clears every weapon-use flag on player one's current ship, which
              // wipes the progress the weapon-variety check counts.
              for (int i = 0; i < TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList.Count; i++) {
              TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[i] = false;
              }

              // In co-op, player two's weapon-use flags are cleared too, so both ships start fresh
              // after either player completes.
              if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {
                for (int i = 0; i < TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList.Count; i++) {
                TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[i] = false;
                }
              }


              // The completion runs the same sequence as the other checks. Zeroing
              // P2EnemyKillCount here means the P2 check below fails in this same call unless
              // comboNumber is 0 or less.
              TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
              P1EnemyKillCount = 0;
              P1ChallengeCounter = 0;
              P2EnemyKillCount = 0;
              P2ChallengeCounter = 0;
              Debug.Log("P1 Completed Challenge " + challengeNumber);
              TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
              TheBrain.control._dataToSave.Credits += rewardsCredits;
              CheckChallengeAchievements(challengeNumber);
              LongTermMemory.longTermMemory.SaveTelraVanGame();
            }





        // Player two is handled only in co-op, and only in ProtectMother mode, because this block
        // sits inside the game-mode check.
        if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {
          // Player two pressing Bomb also zeroes both players' counts, so either player's bomb
          // breaks both combos.
          if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Bomb")) {
          P1EnemyKillCount = 0;
          P1ChallengeCounter = 0;
          P2EnemyKillCount = 0;
          P2ChallengeCounter = 0;
        }
        // Player two's combo completes on its own count, even if player one has not reached the
        // target.
        if (P2EnemyKillCount >= comboNumber) {
          LookingForEnemies = false;
          LookingForAstroids = false;
          LookingForEnemiesOnly = false;
          LookingForEnemyProjectiles = false;
          LookingToProtectMother = false;
          LookingForBigBombKills = false;
          LookingForBigShotKills = false;
          IsLookingForCombos = false;
          NumberOfBigshotKillRequired = 0;



          // Player one's weapon-use flags are cleared on player two's completion as well, matching
          // the reset done on player one's completion.
          for (int i = 0; i < TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList.Count; i++) {
          TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[i] = false;
          }

          if (ControlTypeDetectScript.controlDetectStatic.isCoop == true) {
            for (int i = 0; i < TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList.Count; i++) {
            TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[i] = false;
            }
          }

          // The completion mirrors player one's and zeroes both players' counts, so after either
          // player's success both runs start over.
          TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
          P1EnemyKillCount = 0;
          P1ChallengeCounter = 0;
          P2EnemyKillCount = 0;
          P2ChallengeCounter = 0;
          Debug.Log("P2 Completed Challenge " + challengeNumber);
          TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge + " " + (challengeNumber + 1) + " " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", rewardsCredits));
          TheBrain.control._dataToSave.Credits += rewardsCredits;
          CheckChallengeAchievements(challengeNumber);
          LongTermMemory.longTermMemory.SaveTelraVanGame();
        }
        }
      }
        }
      }
	}
