/*
 * Checks in-game challenges and pays out when one is met: a score threshold, a survival-mode
 * score, a kill count reached within a time window, and keeping a shield up for a set time. The
 * timed and shield methods add Time.deltaTime to the P1 and P2 challenge counters, so those
 * counters only measure seconds when the methods are called once per frame. The methods share the
 * Looking* flags, which a timed challenge sets for its own kind while clearing the others, and
 * both players' kill counts and challenge counters. On completion each branch clears those flags
 * and counters, marks the challenge in the saved data, queues a message, adds credits and runs
 * CheckChallengeAchievements, then saves, so the save includes the new credits and achievement
 * flags.
 */
using UnityEngine;
using Rewired;
namespace TelraVan
{
public partial class GameManagerScript : MonoBehaviour
{
	/// <summary>
	/// Only challenge numbers 0, 10 and 20 are linked to achievements 9, 10 and 11. Any other
	/// number does nothing here, so adding a linked challenge means adding a branch.
	/// </summary>
	public void CheckChallengeAchievements(int challengeNumber){
		// Achievement indexes follow a fixed mapping: challenge 0 uses index 9, challenge 10 uses
		// index 10 and challenge 20 uses index 11. The message text shows the index plus one, so
		// index 9 is announced with " 10 ".
		if(challengeNumber == 0){
			// The platform unlock runs every time a linked challenge reaches this method. It runs
			// before the saved completed flag is read and does not depend on it.
			if(TheBrain.control.IsSteamVersion){
				TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[9].AchievementID);
			}
			// Only the sprite swap and the message depend on the saved flag, so a given
			// achievement is announced locally once, even if its challenge completes again later.
			if(!TheBrain.control._dataToSave.AchievementCompletedList[9]){
				TheBrain.control._dataToSave.AchievementCompletedList[9] = true;
				TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[9].AchievementSprite;
				// The second argument takes the slot that challenge messages use for
				// rewardsCredits, and here it is 0. The third argument is the achievement index.
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement+" 10 "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",0,9));
			}
		}
		else if(challengeNumber == 10){
			if(TheBrain.control.IsSteamVersion){
				TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[10].AchievementID);
			}
			if(!TheBrain.control._dataToSave.AchievementCompletedList[10]){
				TheBrain.control._dataToSave.AchievementCompletedList[10] = true;
				TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[10].AchievementSprite;
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement+" 11 "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",0,10));
			}
		}
		else if(challengeNumber == 20){
			if(TheBrain.control.IsSteamVersion){
				TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[11].AchievementID);
			}
			if(!TheBrain.control._dataToSave.AchievementCompletedList[11]){
				TheBrain.control._dataToSave.AchievementCompletedList[11] = true;
				TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[11].AchievementSprite;
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement+" 12 "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",0,11));
			}
		}
	}


	/// <summary>
	/// P1 is compared through CurrentScore in any game mode. P2 counts only in coop, only in the
	/// ToTheDeath mode and only through CurrentScoreP2. There is no timer or kill counter, and the
	/// score is compared on each call.
	/// </summary>
	public void AchieveAScoreChallenge(int scoreToGet, int challengeNumber, int rewardsCredits){
		// The test is >=, so reaching the score exactly is enough: with scoreToGet 5000, a
		// CurrentScore of 5000 completes the challenge.
		if(CurrentScore >= scoreToGet)
		{
			//end conditions
			LookingForEnemies = false;
			LookingForAstroids = false;
			LookingForEnemiesOnly = false;
			LookingForEnemyProjectiles = false;
			LookingToProtectMother = false;
			LookingForBigBombKills = false;
			LookingForBigShotKills = false;
			IsLookingForCombos = false;
			NumberOfBigshotKillRequired = 0;
			// ChallengeCompletedList is indexed directly by challengeNumber, so the number has to
			// be a valid index into that saved list.
			TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
			P1EnemyKillCount = 0;
			P1ChallengeCounter = 0;
			P2EnemyKillCount = 0;
			P2ChallengeCounter = 0;
			// The displayed number is one higher than the index, so challengeNumber 3 is shown as
			// "Challenge 4". The reward amount is passed along with the text.
			TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
			Debug.Log("P1 Completed Challenge "+challengeNumber);
			//Add credits
			TheBrain.control._dataToSave.Credits += rewardsCredits;

			// This runs after the credits are added and before the save, so any achievement flag
			// set inside it is written by the same save.
			CheckChallengeAchievements(challengeNumber);

			// Saving last writes the completed flag, the credits and any achievement flag
			// together.
			LongTermMemory.longTermMemory.SaveTelraVanGame();
		}

		if(ControlTypeDetectScript.controlDetectStatic.isCoop){
		// This branch does not depend on the P1 branch above. Each branch checks its own score and
		// runs its own completion steps, so both can run in one call.
		if((TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath) && (CurrentScoreP2 >= scoreToGet))
		{
			//end conditions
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
			TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
			Debug.Log("P2 Completed Challenge "+challengeNumber);
			//Add credits
			TheBrain.control._dataToSave.Credits += rewardsCredits;

			CheckChallengeAchievements(challengeNumber);

			LongTermMemory.longTermMemory.SaveTelraVanGame();
		}
		}
	}


	/// <summary>
	/// Only P1's CurrentScore is read, and only while the game mode is Survival. There is no coop
	/// branch, so CurrentScoreP2 plays no part here.
	/// </summary>
	public void AchieveAScoreSurvivalChallenge(int scoreToGet, int challengeNumber, int rewardsCredits){
		if((TheBrain.control.CurrentGameMode == TheBrain.GameMode.Survival) && (CurrentScore >= scoreToGet))
		{
			//end conditions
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
			TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
			Debug.Log("P1 Completed Challenge "+challengeNumber);
			//Add credits
			TheBrain.control._dataToSave.Credits += rewardsCredits;

			CheckChallengeAchievements(challengeNumber);

			LongTermMemory.longTermMemory.SaveTelraVanGame();
		}
	}

	/// <summary>
	/// This method reads P1EnemyKillCount and P2EnemyKillCount but never raises them. It starts the
	/// timer, resets progress on a timeout or a bomb press, and completes the challenge. Example
	/// with numberOfAstroids 10 and timeLimit 5: the clock starts once the first kill makes the
	/// count positive. If 10 kills arrive before the counter passes 5 seconds, the challenge
	/// completes. Otherwise count and counter both drop to 0, and the window restarts with the next
	/// kill.
	/// </summary>
	public void DestroyAstroidsInTimeChallenge(int numberOfAstroids, float timeLimit, int challengeNumber, int rewardsCredits){
		//set look for astroid challenge
		if(LookingForAstroids == false)
		{
			// On the first call this sets the flag for this challenge kind and clears the other
			// Looking* flags. Later calls find the flag already set and skip the block.
			LookingForAstroids = true;
			//end old challenge stuff
			LookingForEnemies = false;
			LookingForEnemiesOnly = false;
			LookingForEnemyProjectiles = false;
			LookingToProtectMother = false;
			LookingForBigBombKills = false;
			LookingForBigShotKills = false;
			IsLookingForCombos = false;
			NumberOfBigshotKillRequired = 0;
		}

		// The timer stays still while the count is 0, so time before the first kill does not count
		// against the limit.
		if(P1EnemyKillCount > 0)
		{
			//count time
			P1ChallengeCounter += Time.deltaTime;

			// A bomb press marks the challenge as paused and adds this frame to the pause counter.
			// It also zeroes both players' kill counts and timers, so the target check below
			// cannot pass in the same call and the run starts over.
			if(ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown ("Bomb")) {
				PauseChallenge = true;
				pauseChallengeCounter += Time.deltaTime;
				P1EnemyKillCount = 0;
					P1ChallengeCounter = 0;
					P2EnemyKillCount = 0;
					P2ChallengeCounter = 0;
			}

			//make sure making kills challenge happens in time
			if(P1EnemyKillCount >= numberOfAstroids)
			{
				//end conditions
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
				// Completion zeroes both players' counts and timers, so a coop partner's partial
				// progress is cleared as well.
				P1EnemyKillCount = 0;
				P1ChallengeCounter = 0;
				P2EnemyKillCount = 0;
				P2ChallengeCounter = 0;
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
				Debug.Log("P1 Completed Challenge "+challengeNumber);
				//Add credits
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
			// The timeout check comes after the target check, so reaching the target in the same
			// call still completes. The test is strict >, so a counter of exactly timeLimit
			// seconds is still inside the window.
			if(P1ChallengeCounter > timeLimit)
			{
				P1EnemyKillCount = 0;
				P1ChallengeCounter = 0;
			}
		}

		// The P2 branch mirrors P1, using the coop player's input and the P2 counters, and runs
		// only in coop. A bomb press by either player resets both players' progress.
		if(ControlTypeDetectScript.controlDetectStatic.isCoop){
		//Coop Challenge Players;
		if(P2EnemyKillCount > 0)
		{
			//count time
			P2ChallengeCounter += Time.deltaTime;

			if(ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown ("Bomb")) {
				PauseChallenge = true;
				pauseChallengeCounter += Time.deltaTime;
				P1EnemyKillCount = 0;
					P1ChallengeCounter = 0;
					P2EnemyKillCount = 0;
					P2ChallengeCounter = 0;
			}

			//make sure making kills challenge happens in time
			if(P2EnemyKillCount >= numberOfAstroids)
			{
				//end conditions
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
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
				Debug.Log("P2 Completed Challenge "+challengeNumber);
				//Add credits
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
			if(P2ChallengeCounter > timeLimit)
			{
				P2EnemyKillCount = 0;
				P2ChallengeCounter = 0;
			}
		}
		}
	}

	/// <summary>
	/// The timing and reset rules match the asteroid challenge, but this method sets
	/// LookingForEnemies. On completion it also sets every entry of the selected ships'
	/// WeaponsUsedList back to false.
	/// </summary>
	public void DestroyEnemiesAndAstroidsInTimeChallenge(int numberOfEnemies, float timeLimit, int challengeNumber, int rewardsCredits){
		//set look for enemies challenge
		if(LookingForEnemies == false)
		{
			LookingForEnemies = true;
			//end old challenge stuff
			LookingForAstroids = false;
			LookingForEnemiesOnly = false;
			LookingForEnemyProjectiles = false;
			LookingToProtectMother = false;
			LookingForBigBombKills = false;
			LookingForBigShotKills = false;
			IsLookingForCombos = false;
			NumberOfBigshotKillRequired = 0;
		}

		if(P1EnemyKillCount > 0)
		{
			//count time
			P1ChallengeCounter += Time.deltaTime;
			if(ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown ("Bomb")) {
				PauseChallenge = true;
				pauseChallengeCounter += Time.deltaTime;
				P1EnemyKillCount = 0;
					P1ChallengeCounter = 0;
					P2EnemyKillCount = 0;
					P2ChallengeCounter = 0;
			}

			//make sure making kills challenge happens in time
			if(P1EnemyKillCount >= numberOfEnemies)
			{
				//end conditions
				LookingForEnemies = false;
				LookingForAstroids = false;
				LookingForEnemiesOnly = false;
				LookingForEnemyProjectiles = false;
				LookingToProtectMother = false;
				LookingForBigBombKills = false;
				LookingForBigShotKills = false;
				IsLookingForCombos = false;
				NumberOfBigshotKillRequired = 0;

				//reset used weapons
				for(int trueFalseDellCount = 0;trueFalseDellCount < TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList.Count;trueFalseDellCount++)
				{TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[trueFalseDellCount] = false;}
				// P1's ship list was cleared just above. P2's selected ship is only touched when
				// coop is active.
				if(ControlTypeDetectScript.controlDetectStatic.isCoop){
				for(int trueFalseDellCount = 0;trueFalseDellCount < TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList.Count;trueFalseDellCount++)
				{TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[trueFalseDellCount] = false;}
				}


				TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
				P1EnemyKillCount = 0;
				P1ChallengeCounter = 0;
				P2EnemyKillCount = 0;
				P2ChallengeCounter = 0;
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
				Debug.Log("P1 Completed Challenge "+challengeNumber);
				//Add credits
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
			// As in the other timed challenges, passing the limit drops only this player's count
			// and timer. The next kill starts a new window.
			if(P1ChallengeCounter > timeLimit)
			{
				P1EnemyKillCount = 0;
				P1ChallengeCounter = 0;
			}
		}

		//Coop Challenge Players;
		if(ControlTypeDetectScript.controlDetectStatic.isCoop){
		// This block runs only in coop and uses the coop player's Bomb button and the P2 counters.
		if(P2EnemyKillCount > 0)
		{
			//count time
			P2ChallengeCounter += Time.deltaTime;
			if(ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown ("Bomb")) {
				PauseChallenge = true;
				pauseChallengeCounter += Time.deltaTime;
				P1EnemyKillCount = 0;
					P1ChallengeCounter = 0;
					P2EnemyKillCount = 0;
					P2ChallengeCounter = 0;
			}

			//make sure making kills challenge happens in time
			if(P2EnemyKillCount >= numberOfEnemies)
			{
				//end conditions
				LookingForEnemies = false;
				LookingForAstroids = false;
				LookingForEnemiesOnly = false;
				LookingForEnemyProjectiles = false;
				LookingToProtectMother = false;
				LookingForBigBombKills = false;
				LookingForBigShotKills = false;
				IsLookingForCombos = false;
				NumberOfBigshotKillRequired = 0;

				//reset used weapons
				for(int trueFalseDellCount = 0;trueFalseDellCount < TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList.Count;trueFalseDellCount++)
				{TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].WeaponsUsedList[trueFalseDellCount] = false;}
				// Inside the coop branch, P2's list is cleared without a second coop check. P1's
				// list is cleared as well.
				for(int trueFalseDellCount = 0;trueFalseDellCount < TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList.Count;trueFalseDellCount++)
				{TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].WeaponsUsedList[trueFalseDellCount] = false;}


				TheBrain.control._dataToSave.ChallengeCompletedList[challengeNumber] = true;
				P1EnemyKillCount = 0;
				P1ChallengeCounter = 0;
				P2EnemyKillCount = 0;
				P2ChallengeCounter = 0;
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!", rewardsCredits));
				Debug.Log("P2 Completed Challenge "+challengeNumber);
				//Add credits
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
			if(P2ChallengeCounter > timeLimit)
			{
				P2EnemyKillCount = 0;
				P2ChallengeCounter = 0;
			}
		}
		}
	}

	/// <summary>
	/// The flow matches the other timed challenges, with LookingForEnemiesOnly as the active flag.
	/// It reads the same kill count fields the other timed challenges use and only compares them
	/// with numberOfEnemies.
	/// </summary>
	public void DestroyEnemiesOnlyInTimeChallenge(int numberOfEnemies, float timeLimit, int challengeNumber, int rewardsCredits){
		//set look for enemies only challenge
		if(LookingForEnemiesOnly == false)
		{
			LookingForEnemiesOnly = true;
			//end old challenge stuff
			LookingForEnemies = false;
			LookingForAstroids = false;
			LookingForEnemyProjectiles = false;
			LookingToProtectMother = false;
			LookingForBigBombKills = false;
			LookingForBigShotKills = false;
			IsLookingForCombos = false;
			NumberOfBigshotKillRequired = 0;
		}

		// The timer starts only once P1 has at least one counted kill.
		if(P1EnemyKillCount > 0)
		{
			//count time
			P1ChallengeCounter += Time.deltaTime;
			if(ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown ("Bomb")) {
				PauseChallenge = true;
				pauseChallengeCounter += Time.deltaTime;
				P1EnemyKillCount = 0;
					P1ChallengeCounter = 0;
					P2EnemyKillCount = 0;
					P2ChallengeCounter = 0;
			}

			//make sure making kills challenge happens in time
			if(P1EnemyKillCount >= numberOfEnemies)
			{
				//end conditions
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
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
				Debug.Log("P1 Completed Challenge "+challengeNumber);
				//Add credits
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
			// The strict > test means a run lasting exactly timeLimit seconds is not reset yet.
			if(P1ChallengeCounter > timeLimit)
			{
				P1EnemyKillCount = 0;
				P1ChallengeCounter = 0;
			}
		}

		//Coop Challenge Players;
		if(ControlTypeDetectScript.controlDetectStatic.isCoop){
		if(P2EnemyKillCount > 0)
		{
			//count time
			P2ChallengeCounter += Time.deltaTime;
			if(ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown ("Bomb")) {
				PauseChallenge = true;
				pauseChallengeCounter += Time.deltaTime;
				P1EnemyKillCount = 0;
					P1ChallengeCounter = 0;
					P2EnemyKillCount = 0;
					P2ChallengeCounter = 0;
			}

			//make sure making kills challenge happens in time
			if(P2EnemyKillCount >= numberOfEnemies)
			{
				//end conditions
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
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
				Debug.Log("P2 Completed Challenge "+challengeNumber);
				//Add credits
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
			if(P2ChallengeCounter > timeLimit)
			{
				P2EnemyKillCount = 0;
				P2ChallengeCounter = 0;
			}
		}
		}
	}

	/// <summary>
	/// The active flag is LookingForEnemyProjectiles. Its progress is read from the same
	/// P1EnemyKillCount and P2EnemyKillCount fields as the kill challenges, compared with
	/// numberOfEnemyProjectiles.
	/// </summary>
	public void DestroyEnemiesProjectilesInTimeChallenge(int numberOfEnemyProjectiles, float timeLimit, int challengeNumber, int rewardsCredits){
		//set look for enemy projectiles challenge
		if(LookingForEnemyProjectiles == false)
		{
			// This setup block clears the other Looking* flags but leaves
			// NumberOfBigshotKillRequired unchanged. The completion blocks below do zero it.
			LookingForEnemyProjectiles = true;
			//end old challenge stuff
			LookingForEnemiesOnly = false;
			LookingForEnemies = false;
			LookingForAstroids = false;
			LookingToProtectMother = false;
			LookingForBigBombKills = false;
			LookingForBigShotKills = false;
			IsLookingForCombos = false;
		}

		// Same window rule as the other timed challenges: the clock runs only while the count is
		// above 0.
		if(P1EnemyKillCount > 0)
		{
			//count time
			P1ChallengeCounter += Time.deltaTime;
			if(ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown ("Bomb")) {
				PauseChallenge = true;
				pauseChallengeCounter += Time.deltaTime;
				P1EnemyKillCount = 0;
					P1ChallengeCounter = 0;
					P2EnemyKillCount = 0;
					P2ChallengeCounter = 0;
			}

			//make sure making kills challenge happens in time
			if(P1EnemyKillCount >= numberOfEnemyProjectiles)
			{
				//end conditions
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
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
				Debug.Log("P1 Completed Challenge "+challengeNumber);
				//Add credits
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
			if(P1ChallengeCounter > timeLimit)
			{
				P1EnemyKillCount = 0;
				P1ChallengeCounter = 0;
			}
		}

		//Coop Challenge Players;
		if(ControlTypeDetectScript.controlDetectStatic.isCoop){
		// Coop-only mirror of the P1 branch, driven by the coop player's input and the P2
		// counters.
		if(P2EnemyKillCount > 0)
		{
			//count time
			P2ChallengeCounter += Time.deltaTime;
			if(ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown ("Bomb")) {
				PauseChallenge = true;
				pauseChallengeCounter += Time.deltaTime;
				P1EnemyKillCount = 0;
					P1ChallengeCounter = 0;
					P2EnemyKillCount = 0;
					P2ChallengeCounter = 0;
			}

			//make sure making kills challenge happens in time
			if(P2EnemyKillCount >= numberOfEnemyProjectiles)
			{
				//end conditions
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
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
				Debug.Log("P2 Completed Challenge "+challengeNumber);
				//Add credits
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
			// A P2 timeout resets only P2's count and timer, while completion above resets both
			// players.
			if(P2ChallengeCounter > timeLimit)
			{
				P2EnemyKillCount = 0;
				P2ChallengeCounter = 0;
			}
		}
		}
	}

	/// <summary>
	/// The shield time has to be continuous: the counter grows while the ship has a shield and goes
	/// back to 0 as soon as it does not. Example with timeToSurvive 30: the counter has to pass 30
	/// in one unbroken run, and losing the shield at 20 seconds restarts it from 0. No Looking*
	/// flag is set when this challenge starts; the flags are only cleared on completion.
	/// </summary>
	public void SurviveWithShieldForTimeChallenge(float timeToSurvive, int challengeNumber, int rewardsCredits){
		if(TheBrain.control.P1ShipSelector.HasShield == true)
		{
			P1ChallengeCounter += Time.deltaTime;
			// The test is strict >, so the challenge completes on the first call after the counter
			// passes timeToSurvive.
			if(P1ChallengeCounter > timeToSurvive)
			{
				//end conditions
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
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));
				TheBrain.control._dataToSave.Credits += rewardsCredits;

				CheckChallengeAchievements(challengeNumber);

				Debug.Log("P1 Completed Challenge "+challengeNumber);

				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
		}
		else
		{
			// Without a shield the P1 counter is zeroed, which drops any partial run.
			if(P1ChallengeCounter > 0)
			{P1ChallengeCounter = 0;}
		}
		//Coop Challenge Players;
		if(ControlTypeDetectScript.controlDetectStatic.isCoop){
		// P2's shield state comes from P2ShipSelector and is checked only in coop. A P2 completion
		// also zeroes P1's counters.
		if(TheBrain.control.P2ShipSelector.HasShield == true)
		{
			P2ChallengeCounter += Time.deltaTime;
			if(P2ChallengeCounter > timeToSurvive)
			{
				//end conditions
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
				// In this branch credits are added before the message is queued, while the P1
				// branch does the reverse. Both happen before the achievement check and the save.
				TheBrain.control._dataToSave.Credits += rewardsCredits;
				TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Challenge+" "+(challengeNumber+1)+" "+TheBrain.control.CurrentLanguageStringHolder.complete+"!",rewardsCredits));

				CheckChallengeAchievements(challengeNumber);

				Debug.Log("P2 Completed Challenge "+challengeNumber);


				LongTermMemory.longTermMemory.SaveTelraVanGame();
			}
		}
		else
		{
			// Losing the shield restarts P2's run from 0, the same way as for P1.
			if(P2ChallengeCounter > 0)
			{P2ChallengeCounter = 0;}
		}
		}
	}

}
}
