/*
 * Keeps per-player kill and combo counts, spawns pooled drop items, converts a time to seconds and
 * grants score-based achievements, all as part of GameManagerScript. The boolean isCoop parameter
 * picks which player's fields change: false updates the P1 fields and the P1ComboTMP label, true
 * the P2 ones. IncrementComboCounter and ResetCombo both rebuild the on-screen combo text from the
 * localized Combo word, while ResetPunishmentCountStart snapshots the running total kill count
 * that IncrementComboCounter keeps raising. DropItem hands its work to a coroutine that enables an
 * inactive child of one of three drop pools held by TheBrain.control. CheckScoreBasedAchievements
 * maps the selected ship to one score threshold and one achievement slot, then writes results to
 * Steam, the save data and the message queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TelraVan;
using Steamworks;

namespace TelraVan
{
    public partial class GameManagerScript : MonoBehaviour
    {
        /// <summary>
        /// Counts one kill for a player. The total kill count rises every time, the combo counter
        /// rises and its timer goes back to zero, and the enemy kill count rises only while
        /// IsLookingForCombos is set. Example: with P1ComboCounter at 4, a call with isCoop false
        /// leaves it at 5, and the label reads the localized Combo word followed by ": 5".
        /// </summary>
        public void IncrementComboCounter(bool isCoop)
        {
            if(!isCoop)
            {
                // Nothing in this file clears the total, so it keeps growing across combo resets
                // and serves as the base for the punishment start mark.
                P1TotalKillCount++;
                P1ComboCounter++;
                // When IsLookingForCombos is false, kills still build the combo, but the enemy
                // kill count stays where it was.
                if (IsLookingForCombos)
                {
                    P1EnemyKillCount++;
                }
                // Zeroing the timer on every kill restarts the combo window from this kill.
                P1ComboTimer = 0;
                // The label is rebuilt after the counter changes, so it shows the new value rather
                // than the previous one.
                TheBrain.control.P1ComboTMP.text = TheBrain.control.CurrentLanguageStringHolder.Combo + ": " + P1ComboCounter;
            }
            else
            {
                // Same steps as for the first player, applied to the P2 fields and the P2ComboTMP
                // label.
                P2TotalKillCount++;
                P2ComboCounter++;
                if (IsLookingForCombos)
                {
                    P2EnemyKillCount++;
                }
                P2ComboTimer = 0;
                // The second player's label uses the same localized Combo word, followed by that
                // player's own counter.
                TheBrain.control.P2ComboTMP.text = TheBrain.control.CurrentLanguageStringHolder.Combo + ": " + P2ComboCounter;
            }
               
        }
        /// <summary>
        /// Stores the player's current total kill count as the start mark. IncrementComboCounter
        /// keeps raising the total while the mark stays fixed, so the gap between them grows by one
        /// per kill from here. Example: a total of 40 gives a start mark of 40, and three more
        /// kills leave the total at 43 against that mark. The method then calls
        /// SetPunishmentButtonList with 0 and the same player flag.
        /// </summary>
        public void ResetPunishmentCountStart(bool isCoop)
        {
            if(!isCoop)
            {
                P1PunishmentStartKillCount = P1TotalKillCount;
                // The second argument matches the player flag: false here, true in the branch
                // below.
                SetPunishmentButtonList(0, false);
            }
            else
            {
                // The second player's mark comes from P2TotalKillCount, which in this file only
                // IncrementComboCounter with true raises.
                P2PunishmentStartKillCount = P2TotalKillCount;
                SetPunishmentButtonList(0, true);
            }
            
           
        }
        /// <summary>
        /// Ends a player's combo. The counter and timer go to zero, and the label is rewritten to
        /// show the localized Combo word followed by ": 0". The total kill count is left alone, so
        /// punishment counting based on it is not affected.
        /// </summary>
        public void ResetCombo(bool isCoop)
        {
            if(!isCoop)
            {
                // The counter and timer are zeroed together, so the next kill starts a combo of 1
                // with a fresh timer.
                P1ComboCounter = 0;
                P1ComboTimer = 0;
                if (IsLookingForCombos)
                {
                    // This runs after the counter was zeroed, so it sets the enemy kill count to
                    // 0; moving it above the reset would copy the old combo value instead. It only
                    // happens while IsLookingForCombos is set.
                    P1EnemyKillCount = P1ComboCounter;
                }
                TheBrain.control.P1ComboTMP.text = TheBrain.control.CurrentLanguageStringHolder.Combo + ": " + P1ComboCounter;
            }
            else
            {
                P2ComboCounter = 0;
                P2ComboTimer = 0;
                if (IsLookingForCombos)
                {
                    // Same order as above for the second player: the copy happens after zeroing,
                    // so P2EnemyKillCount becomes 0.
                    P2EnemyKillCount = P2ComboCounter;
                }
                TheBrain.control.P2ComboTMP.text = TheBrain.control.CurrentLanguageStringHolder.Combo + ": " + P2ComboCounter;
            }
           
        }
        /// <summary>
        /// Leaves AvailableEnemyPools holding exactly one entry, EnemyPool1, whatever pools it held
        /// before. Clearing first stops copies of EnemyPool1 from piling up when this is called
        /// more than once.
        /// </summary>
        public void ResetEnemyPools()
        {
            AvailableEnemyPools.Clear();
            AvailableEnemyPools.Add(TheBrain.control.EnemyPool1);
        }

        /// <summary>
        /// Starts DropItemCo on this MonoBehaviour. Unity runs a coroutine up to its first yield
        /// inside StartCoroutine, and all the drop work sits before that yield, so the item is
        /// placed during this call. Unity does not start coroutines on an inactive GameObject, so
        /// this needs the manager's object to be active.
        /// </summary>
        public void DropItem(int dropLevelPool, Vector3 pos)
        {
            StartCoroutine(DropItemCo(dropLevelPool, pos));
        }

        /// <summary>
        /// Chooses the pool by level. Level 0 drops nothing on purpose, levels 1 to 3 use
        /// Level1DropsPool, Level2DropsPool and Level3DropsPool, and any other value matches no
        /// case and also drops nothing. A pool's children are reusable items: one is moved to pos
        /// and enabled, trying a random child first and then the first inactive child by index. If
        /// every child is already active, the search finds none and nothing drops.
        /// </summary>
        IEnumerator DropItemCo(int dropLevelPool, Vector3 pos)
        {
            // Only cases 1 to 3 overwrite this value; case 0 and unmatched levels never read it.
            int rand = 0;
            switch(dropLevelPool)
            {
                case 0:
                    //empty pool, nothing dropped
                    break;
                case 1:
                    // The integer overload of Random.Range excludes its upper bound, so with 5
                    // children this picks 0 to 4 and stays in range.
                    rand = Random.Range(0, TheBrain.control.Level1DropsPool.childCount);
                    // Picking a random child spreads reuse across the pool instead of always
                    // taking the lowest index.
                    if (!TheBrain.control.Level1DropsPool.GetChild(rand).gameObject.activeSelf)
                    {
                        // The position is set before SetActive, so anything that runs when the
                        // object is enabled already sees the drop location.
                        TheBrain.control.Level1DropsPool.GetChild(rand).position = pos;
                        TheBrain.control.Level1DropsPool.GetChild(rand).gameObject.SetActive(true);
                    }
                    else
                    {
                        //that one was already active, just find the first inactive one and use it
                        for (int i = 0; i < TheBrain.control.Level1DropsPool.childCount; i++)
                        {
                            // Fallback scan from index 0. Example: with 4 children, random pick 2
                            // is active, child 0 is active and child 1 is inactive, so child 1 is
                            // used and break ends the search, so only one item drops.
                            if (!TheBrain.control.Level1DropsPool.GetChild(i).gameObject.activeSelf)
                            {
                                TheBrain.control.Level1DropsPool.GetChild(i).position = pos;
                                TheBrain.control.Level1DropsPool.GetChild(i).gameObject.SetActive(true);
                                break;
                            }
                        }
                    }
                    break;
                case 2:
                    // Same random pick and fallback as level 1, applied to Level2DropsPool.
                    rand = Random.Range(0, TheBrain.control.Level2DropsPool.childCount);
                    if (!TheBrain.control.Level2DropsPool.GetChild(rand).gameObject.activeSelf)
                    {
                        TheBrain.control.Level2DropsPool.GetChild(rand).position = pos;
                        TheBrain.control.Level2DropsPool.GetChild(rand).gameObject.SetActive(true);
                    }
                    else
                    {
                        //that one was already active, just find the first inactive one and use it
                        for (int i = 0; i < TheBrain.control.Level2DropsPool.childCount; i++)
                        {
                            if (!TheBrain.control.Level2DropsPool.GetChild(i).gameObject.activeSelf)
                            {
                                TheBrain.control.Level2DropsPool.GetChild(i).position = pos;
                                TheBrain.control.Level2DropsPool.GetChild(i).gameObject.SetActive(true);
                                break;
                            }
                        }
                    }
                    break;
                case 3:
                    // Same again, applied to Level3DropsPool.
                    rand = Random.Range(0, TheBrain.control.Level3DropsPool.childCount);
                    if (!TheBrain.control.Level3DropsPool.GetChild(rand).gameObject.activeSelf)
                    {
                        TheBrain.control.Level3DropsPool.GetChild(rand).position = pos;
                        TheBrain.control.Level3DropsPool.GetChild(rand).gameObject.SetActive(true);
                    }
                    else
                    {
                        //that one was already active, just find the first inactive one and use it
                        for (int i = 0; i < TheBrain.control.Level3DropsPool.childCount; i++)
                        {
                            if (!TheBrain.control.Level3DropsPool.GetChild(i).gameObject.activeSelf)
                            {
                                TheBrain.control.Level3DropsPool.GetChild(i).position = pos;
                                TheBrain.control.Level3DropsPool.GetChild(i).gameObject.SetActive(true);
                                break;
                            }
                        }
                    }
                    break;


            }
            // The single yield only makes this method an iterator. Everything before it has
            // already run by the time StartCoroutine returns, and the coroutine ends when Unity
            // resumes it on the next frame.
            yield return null;
        }

        /// <summary>
        /// Turns hours, minutes and seconds into a whole number of seconds. The cast drops the
        /// fraction of sec toward zero, minutes are multiplied by 60 and hours by 3600. Example:
        /// sec 12.9, min 3 and hour 1 give 12 + 180 + 3600 = 3792.
        /// </summary>
        private int CalculateSecondsFromTime(float sec, int min, int hour)
        {
            // Casting truncates, so 59.99 becomes 59, not 60.
            int s = (int)sec;
            int m = min * 60;
            int h = hour * 60 * 60;

            int seconds = s + m + h;
            return seconds;
        }

        /// <summary>
        /// Grants one ship-specific score achievement per player. P1Ship values 0 to 9 select
        /// achievement slots 12 to 21, with thresholds above 14999, 19999, 24999, 29999, 34999,
        /// 39999, 49999, 59999, 74999 and 99999; any other ship value checks nothing. In ToTheDeath
        /// mode the second player is checked the same way against P2Ship and CurrentScoreP2. Each
        /// grant asks Steam first when IsSteamVersion is set. Then, only if the save data does not
        /// yet mark the slot, it marks the slot, shows its sprite, queues a message and saves.
        /// </summary>
        void CheckScoreBasedAchievements()
        {
            // Example: P1Ship 3 with CurrentScore 30000 passes the test above 29999 and works on
            // slot 15, whose message uses the number 16, one above the slot index.
            switch (TheBrain.control.P1Ship)
            {
                case 0:
                    // The test is strictly greater than 14999, so a score of exactly 14999 does
                    // not count.
                    if (CurrentScore > 14999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            // GetAchievement writes Steam's current unlocked state into the shared
                            // Check_SteamAch field, and the unlock call is skipped when Steam
                            // already reports the achievement as unlocked.
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[12].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[12].AchievementID);
                            }
                        }
                        // The Steam check and this save-data check are separate, so a slot already
                        // unlocked on Steam is still marked here, and the reverse. This guard
                        // makes the sprite change, message and save happen once per slot for a
                        // given save file.
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[12])
                        {
                            // The flag is set before the save below, so the written save already
                            // includes this achievement.
                            TheBrain.control._dataToSave.AchievementCompletedList[12] = true;
                            // MessageAchImage is one shared image, so a later unlock in the same
                            // call replaces this sprite.
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[12].AchievementSprite;
                            // The message text is the localized Achievement word, the slot index
                            // plus one, and the localized complete word with an exclamation mark;
                            // the slot index itself is passed as the last argument.
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 13 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 12));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    // Each case ends after its own check, so one call grants at most one slot for
                    // the first player.
                    break;
                case 1:
                    // Ship 1: score above 19999, slot 13, message number 14.
                    if (CurrentScore > 19999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[13].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[13].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[13])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[13] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[13].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 14 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 13));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;
                case 2:
                    // Ship 2: score above 24999, slot 14, message number 15.
                    if (CurrentScore > 24999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[14].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[14].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[14])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[14] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[14].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 15 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 14));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;
                case 3:
                    // Ship 3: score above 29999, slot 15, message number 16.
                    if (CurrentScore > 29999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[15].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[15].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[15])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[15] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[15].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 16 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 15));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;
                case 4:
                    // Ship 4: score above 34999, slot 16, message number 17.
                    if (CurrentScore > 34999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[16].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[16].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[16])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[16] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[16].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 17 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 16));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;
                case 5:
                    // Ship 5: score above 39999, slot 17, message number 18.
                    if (CurrentScore > 39999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[17].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[17].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[17])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[17] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[17].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 18 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 17));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;
                case 6:
                    // Ship 6: the step widens to 10000 here, score above 49999, slot 18, message
                    // number 19.
                    if (CurrentScore > 49999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[18].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[18].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[18])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[18] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[18].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 19 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 18));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;
                case 7:
                    // Ship 7: score above 59999, slot 19, message number 20.
                    if (CurrentScore > 59999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[19].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[19].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[19])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[19] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[19].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 20 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 19));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;
                case 8:
                    // Ship 8: the step widens to 15000, score above 74999, slot 20, message number
                    // 21.
                    if (CurrentScore > 74999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[20].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[20].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[20])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[20] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[20].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 21 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 20));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;
                case 9:
                    // Ship 9 has the highest bar: score above 99999, slot 21, message number 22.
                    if (CurrentScore > 99999)
                    {
                        if (TheBrain.control.IsSteamVersion)
                        {
                            SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[21].AchievementID, out Check_SteamAch);
                            if (!Check_SteamAch)
                            {
                                TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[21].AchievementID);
                            }
                        }
                        if (!TheBrain.control._dataToSave.AchievementCompletedList[21])
                        {
                            TheBrain.control._dataToSave.AchievementCompletedList[21] = true;
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[21].AchievementSprite;
                            TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 22 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 21));

                            //now save the game

                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                        }
                    }
                    break;


            }

            // The second player is checked only in ToTheDeath mode; in other modes CurrentScoreP2
            // is not read here. Both players share slots 12 to 21 in one save list. If the first
            // player just unlocked a slot in this call, the second player's matching case skips
            // the local marking, message and save for it.
            if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
            {
                // Uses the same ship-to-slot table as the first player, read from P2Ship.
                switch (TheBrain.control.P2Ship)
                {
                    case 0:
                        // Example: P2Ship 0 with CurrentScoreP2 at 15000 works on slot 12, the
                        // same slot the first player's ship 0 uses.
                        if (CurrentScoreP2 > 14999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                // Steam is asked again even if the first player's block just
                                // handled this slot; the GetAchievement result decides again
                                // whether the unlock call runs.
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[12].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[12].AchievementID);
                                }
                            }
                            // The same save-data guard as for the first player, so a slot already
                            // marked by either player is not announced or saved twice.
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[12])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[12] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[12].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 13 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 12));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 1:
                        if (CurrentScoreP2 > 19999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[13].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[13].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[13])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[13] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[13].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 14 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 13));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 2:
                        // Second player's ship 2: score above 24999, slot 14.
                        if (CurrentScoreP2 > 24999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[14].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[14].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[14])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[14] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[14].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 15 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 14));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 3:
                        if (CurrentScoreP2 > 29999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[15].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[15].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[15])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[15] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[15].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 16 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 15));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 4:
                        if (CurrentScoreP2 > 34999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[16].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[16].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[16])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[16] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[16].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 17 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 16));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 5:
                        if (CurrentScoreP2 > 39999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[17].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[17].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[17])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[17] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[17].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 18 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 17));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 6:
                        // Second player's ship 6: score above 49999, slot 18.
                        if (CurrentScoreP2 > 49999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[18].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[18].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[18])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[18] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[18].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 19 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 18));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 7:
                        if (CurrentScoreP2 > 59999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[19].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[19].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[19])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[19] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[19].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 20 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 19));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 8:
                        if (CurrentScoreP2 > 74999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[20].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[20].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[20])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[20] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[20].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 21 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 20));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                    case 9:
                        // Second player's ship 9: score above 99999, slot 21, the last case; other
                        // P2Ship values check nothing.
                        if (CurrentScoreP2 > 99999)
                        {
                            if (TheBrain.control.IsSteamVersion)
                            {
                                SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[21].AchievementID, out Check_SteamAch);
                                if (!Check_SteamAch)
                                {
                                    TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[21].AchievementID);
                                }
                            }
                            if (!TheBrain.control._dataToSave.AchievementCompletedList[21])
                            {
                                TheBrain.control._dataToSave.AchievementCompletedList[21] = true;
                                TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[21].AchievementSprite;
                                TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 22 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, 21));

                                //now save the game

                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                            }
                        }
                        break;
                }
            }
           

        }

    }
}
