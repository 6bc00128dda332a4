/*
 * Handles start-menu choices kept in the shared save data on TheBrain.control: cycling each
 * player's AI pilot voice, browsing and buying ships, switching the game mode, and granting ship
 * and platinum achievements. Each handler edits TheBrain.control._dataToSave or the selection
 * fields on TheBrain.control, then refreshes the on-screen text through SetGameMode, SetUpShip or
 * GetShipNameForLanguage. Buying a ship calls CheckAndGiveShipUnlockAchievement before credits are
 * taken, and that call is what marks the ship unlocked. Achievements are written to Steam when
 * IsSteamVersion is set, and also to the local AchievementCompletedList, which is persisted
 * through LongTermMemory.longTermMemory.SaveTelraVanGame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using Rewired;
using TMPro;

namespace TelraVan
{
    public partial class BasicMenuScript : MonoBehaviour
    {
        //Change in start menu
        public void CycleAIPilotVoices(bool isCoop)
        {
            // Advances one player's AI pilot voice by one step and plays that voice's greeting as
            // a preview. isCoop false edits P1Voice and true edits P2Voice, and both share the 0
            // to 9 range.
            if (isCoop == false)
            {
                // Values run 0 to 9 and wrap, so 8 becomes 9 and then 9 becomes 0.
                if (TheBrain.control._dataToSave.P1Voice < 9)
                {
                    TheBrain.control._dataToSave.P1Voice++;
                }
                else
                {
                    TheBrain.control._dataToSave.P1Voice = 0;
                }
                NeedsToSave = true;
                // The voice value indexes AIPilotNameList directly, so that list must hold at
                // least ten names to cover values 0 to 9.
                AIPilotP1TMP.text = " AI: " + TheBrain.control.AIPilotNameList[TheBrain.control._dataToSave.P1Voice];
                // Values 1 to 9 each play the HelloVoice clip of one voice holder at the saved
                // VoiceVolume. Value 0 has a name but no greeting clip.
                switch (TheBrain.control._dataToSave.P1Voice)
                {
                    case 0:
                        //nothing
                        break;
                    case 1:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.UKFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 2:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.UKMaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 3:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.USFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 4:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.USMaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 5:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.JFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 6:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.JMaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 7:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.MexFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 8:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.RusMaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 9:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.KFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                }
            }
            else
            {
                // Same wrap rule as the P1 branch: P2Voice at 9 goes back to 0.
                if (TheBrain.control._dataToSave.P2Voice < 9)
                {
                    TheBrain.control._dataToSave.P2Voice++;
                }
                else
                {
                    TheBrain.control._dataToSave.P2Voice = 0;
                }

                // Uses the same AIPilotNameList and the same value-to-holder mapping as the P1
                // branch, so both players pick from one shared set of voices.
                AIPilotP2TMP.text = " AI: " + TheBrain.control.AIPilotNameList[TheBrain.control._dataToSave.P2Voice];
                // Keep this case list in step with the P1 switch. A voice added to one mapping and
                // not the other would preview a different greeting for the same value.
                switch (TheBrain.control._dataToSave.P2Voice)
                {
                    case 0:
                        //nothing
                        break;
                    case 1:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.UKFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 2:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.UKMaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 3:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.USFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 4:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.USMaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 5:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.JFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 6:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.JMaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 7:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.MexFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 8:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.RusMaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                    case 9:
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.VoicesFXHolder.KFemaleVoiceHolder.HelloVoice, transform, 1, TheBrain.control._dataToSave.VoiceVolume);
                        break;
                }
            }
        }

        /// <summary>
        /// Buys a ship when the saved credits cover its price in ShipCostsList, indexed by ship
        /// number. With too few credits nothing changes and no sound plays. On success the steps
        /// run in order: the achievement call, which is what sets ShipUnlockedList for ships 1 to
        /// 9, then the credit deduction, the purchase sound, a rebuild of both players' ship
        /// displays, and a save. Example: 500 credits and a 300 cost leave 200.
        /// </summary>
        public void BuyAndUnlockShip(int shipToBuy)
        {
            if (TheBrain.control._dataToSave.Credits >= TheBrain.control.ShipCostsList[shipToBuy])
            {
                // For ships 1 to 9 this call also writes ShipUnlockedList[shipToBuy] = true. It is
                // the only unlock step in this method.
                CheckAndGiveShipUnlockAchievement(shipToBuy);

                // Mathf.Max keeps the balance at zero or above. Once the check above has passed,
                // the difference is already non-negative, so 300 credits minus a 300 cost gives 0.
                TheBrain.control._dataToSave.Credits = Mathf.Max(0, TheBrain.control._dataToSave.Credits - TheBrain.control.ShipCostsList[shipToBuy]);

                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonBuyAudioClip, transform, 1f, 0.8f);
                // Both sides are rebuilt because either player's current selection may be the ship
                // that has just been unlocked.
                SetUpShip(false);
                SetUpShip(true);
                // Saving after the deduction stores the new balance together with the unlock.
                LongTermMemory.longTermMemory.SaveTelraVanGame();
            }
        }

        /// <summary>
        /// Grants the platinum award once all other achievements are done, checking Steam and the
        /// local list separately so that each side can be granted on its own. Steam uses the fixed
        /// index 22 in AchievementInfoList, while the local side uses the last slot of
        /// AchievementCompletedList.
        /// </summary>
        public void CheckPlatinumAchievements()
        {
            int _count = 0;
            if (TheBrain.control.IsSteamVersion)
            {
                // GetAchievement writes the unlocked state into the Check_SteamAch field. The
                // platinum entry is looked up first, so the count is skipped once Steam already
                // reports it as granted.
                Steamworks.SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[22].AchievementID, out Check_SteamAch);
                if (Check_SteamAch == false)
                {
                    // Walks AchievementInfoList over as many entries as the local completion list
                    // holds, counting those that Steam reports as unlocked.
                    for (int a = 0; a < TheBrain.control._dataToSave.AchievementCompletedList.Count; a++)
                    {
                        Steamworks.SteamUserStats.GetAchievement(TheBrain.control.AchievementInfoList[a].AchievementID, out Check_SteamAch);
                        if (Check_SteamAch == true)
                        {
                            _count++;
                        }
                    }
                    // The threshold is one less than the list size because the platinum entry,
                    // still locked at this point, sits among the counted ones. For example, with
                    // 23 entries, 22 unlocked ones are needed.
                    if (_count >= TheBrain.control._dataToSave.AchievementCompletedList.Count - 1)
                    {
                        TheBrain.control.UnlockSteamAchievement(TheBrain.control.AchievementInfoList[22].AchievementID);
                    }
                }
            }
            // Resets the counter so the local check starts from zero, independent of the Steam
            // result.
            _count = 0;
            // Skips the whole local check once the last slot is already true, so the platinum
            // notice is queued only once.
            if (TheBrain.control._dataToSave.AchievementCompletedList[TheBrain.control._dataToSave.AchievementCompletedList.Count - 1] == false)
            {
                for (int a = 0; a < TheBrain.control._dataToSave.AchievementCompletedList.Count; a++)
                {
                    if (TheBrain.control._dataToSave.AchievementCompletedList[a] == true)
                    {
                        _count++;
                    }
                }

                // The platinum slot itself is still false here, so every other entry must be done.
                if (_count >= TheBrain.control._dataToSave.AchievementCompletedList.Count - 1)
                {
                    // Marks the platinum slot done before queuing the message, which stops a later
                    // call from reaching this branch again.
                    TheBrain.control._dataToSave.AchievementCompletedList[TheBrain.control._dataToSave.AchievementCompletedList.Count - 1] = true;
                    //Platinum
                    TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[TheBrain.control._dataToSave.AchievementCompletedList.Count - 1].AchievementSprite;

                    // Queues the localized completion notice, passing the last index of
                    // AchievementInfoList as the third argument. The number 23 in the text is
                    // fixed and not derived from the list size.
                    TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 23 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!", 0, TheBrain.control.AchievementInfoList.Count - 1));
                    // Persists the platinum flag immediately.
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                }

            }
        }

        /// <summary>
        /// Grants the achievement tied to buying ship n, where ship n maps to achievement index n
        /// minus 1 and to message number n. For example, ship 4 uses index 3 and shows "4". With
        /// IsSteamVersion set, Steam is told on every call. The local branch acts only while that
        /// achievement is still false, and that branch is also where the ship is marked unlocked
        /// and the save is written. Ship numbers outside 1 to 9 match no local case.
        /// </summary>
        public void CheckAndGiveShipUnlockAchievement(int shipToCheck)
        {
            Debug.Log("CheckShipUnlock");
            // Starts empty and is filled only by the cases below, for ship numbers 1 to 9.
            string _tempID = "";
            if (TheBrain.control.IsSteamVersion)
            {
                switch (shipToCheck)
                {
                    case 1:
                        _tempID = TheBrain.control.AchievementInfoList[0].AchievementID;
                        break;
                    case 2:
                        _tempID = TheBrain.control.AchievementInfoList[1].AchievementID;
                        break;
                    case 3:
                        _tempID = TheBrain.control.AchievementInfoList[2].AchievementID;
                        break;
                    case 4:
                        _tempID = TheBrain.control.AchievementInfoList[3].AchievementID;
                        break;
                    case 5:
                        _tempID = TheBrain.control.AchievementInfoList[4].AchievementID;
                        break;
                    case 6:
                        _tempID = TheBrain.control.AchievementInfoList[5].AchievementID;
                        break;
                    case 7:
                        _tempID = TheBrain.control.AchievementInfoList[6].AchievementID;
                        break;
                    case 8:
                        _tempID = TheBrain.control.AchievementInfoList[7].AchievementID;
                        break;
                    case 9:
                        _tempID = TheBrain.control.AchievementInfoList[8].AchievementID;
                        break;
                }

                // Steam is asked to unlock on every call in the Steam build, whether or not the
                // local flag is already set.
                TheBrain.control.UnlockSteamAchievement(_tempID);
            }
            // Each case runs the same five steps with its own index: set the completion flag, show
            // the sprite, queue the message, unlock the ship, and save.
            switch (shipToCheck)
            {
                case 1:
                    // This guard keeps the message and the save from repeating when the
                    // achievement for this ship is already recorded.
                    if (TheBrain.control._dataToSave.AchievementCompletedList[0] == false)
                    {
                        Debug.Log("CheckShipUnlock00");
                        TheBrain.control._dataToSave.AchievementCompletedList[0] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[0].AchievementSprite;
                        // MessageHolder's third argument is the achievement index also used for
                        // the sprite, which is 0 here for ship 1.
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 1 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 0));
                        // ShipUnlockedList is indexed by ship number, not by achievement index, so
                        // ship 1 sets entry 1 while its achievement is entry 0.
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
                case 2:
                    if (TheBrain.control._dataToSave.AchievementCompletedList[1] == false)
                    {
                        TheBrain.control._dataToSave.AchievementCompletedList[1] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[1].AchievementSprite;
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 2 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 1));
                        // Ship 2 sets unlock entry 2, paired with achievement entry 1, following
                        // the same offset of one.
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
                case 3:
                    if (TheBrain.control._dataToSave.AchievementCompletedList[2] == false)
                    {
                        TheBrain.control._dataToSave.AchievementCompletedList[2] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[2].AchievementSprite;
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 3 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 2));
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
                case 4:
                    if (TheBrain.control._dataToSave.AchievementCompletedList[3] == false)
                    {
                        TheBrain.control._dataToSave.AchievementCompletedList[3] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[3].AchievementSprite;
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 4 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 3));
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
                case 5:
                    if (TheBrain.control._dataToSave.AchievementCompletedList[4] == false)
                    {
                        TheBrain.control._dataToSave.AchievementCompletedList[4] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[4].AchievementSprite;
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 5 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 4));
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
                case 6:
                    if (TheBrain.control._dataToSave.AchievementCompletedList[5] == false)
                    {
                        TheBrain.control._dataToSave.AchievementCompletedList[5] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[5].AchievementSprite;
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 6 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 5));
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
                case 7:
                    if (TheBrain.control._dataToSave.AchievementCompletedList[6] == false)
                    {
                        TheBrain.control._dataToSave.AchievementCompletedList[6] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[6].AchievementSprite;
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 7 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 6));
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
                case 8:
                    if (TheBrain.control._dataToSave.AchievementCompletedList[7] == false)
                    {
                        TheBrain.control._dataToSave.AchievementCompletedList[7] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[7].AchievementSprite;
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 8 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 7));
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
                // Ship 9 is the highest case and uses achievement index 8 and unlock entry 9.
                case 9:
                    if (TheBrain.control._dataToSave.AchievementCompletedList[8] == false)
                    {
                        TheBrain.control._dataToSave.AchievementCompletedList[8] = true;
                        TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[8].AchievementSprite;
                        TheBrain.control.MessageHolderList.Add(new MessageHolder(TheBrain.control.CurrentLanguageStringHolder.Achievement + " 9 " + TheBrain.control.CurrentLanguageStringHolder.complete + "!",
                            0, 8));
                        TheBrain.control._dataToSave.ShipUnlockedList[shipToCheck] = true;
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                    }
                    break;
            }
        }

        /// <summary>
        /// Steps the game mode forward in a loop, ProtectMother to Survival to ToTheDeath and back
        /// to ProtectMother, then refreshes the mode text. This method does not check whether
        /// ToTheDeath is available; CheckIfGameModeAvailable handles that.
        /// </summary>
        public void CycleGameMode()
        {
            switch (TheBrain.control.CurrentGameMode)
            {
                case TheBrain.GameMode.ProtectMother:
                    // Each case plays the select sound with the arguments 1.2 and LowVol before
                    // switching the mode.
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.CurrentGameMode = TheBrain.GameMode.Survival;
                    // LastPlayedMode stores 0 for ProtectMother, 1 for Survival and 2 for
                    // ToTheDeath. The same numbering is used in all three mode-changing methods.
                    TheBrain.control._dataToSave.LastPlayedMode = 1;
                    break;
                case TheBrain.GameMode.Survival:
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.CurrentGameMode = TheBrain.GameMode.ToTheDeath;
                    TheBrain.control._dataToSave.LastPlayedMode = 2;
                    break;
                case TheBrain.GameMode.ToTheDeath:
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.CurrentGameMode = TheBrain.GameMode.ProtectMother;
                    TheBrain.control._dataToSave.LastPlayedMode = 0;
                    break;
            }
            // SetGameMode reads CurrentGameMode, so it must run after the switch has updated it.
            SetGameMode();
        }

        /// <summary>
        /// Moves one mode forward without wrapping. At ToTheDeath no case matches, so no sound
        /// plays and only the labels are refreshed.
        /// </summary>
        public void NextGameModeUp()
        {
            switch (TheBrain.control.CurrentGameMode)
            {
                case TheBrain.GameMode.ProtectMother:
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.CurrentGameMode = TheBrain.GameMode.Survival;
                    TheBrain.control._dataToSave.LastPlayedMode = 1;
                    break;
                case TheBrain.GameMode.Survival:
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.CurrentGameMode = TheBrain.GameMode.ToTheDeath;
                    TheBrain.control._dataToSave.LastPlayedMode = 2;
                    break;
            }
            // Runs even when the mode did not change, so the labels are redrawn anyway.
            SetGameMode();
        }

        /// <summary>
        /// Moves one mode back without wrapping. At ProtectMother nothing changes apart from the
        /// label refresh.
        /// </summary>
        public void NextGameModeDown()
        {
            switch (TheBrain.control.CurrentGameMode)
            {
                case TheBrain.GameMode.Survival:
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.CurrentGameMode = TheBrain.GameMode.ProtectMother;
                    TheBrain.control._dataToSave.LastPlayedMode = 0;
                    break;
                case TheBrain.GameMode.ToTheDeath:
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.CurrentGameMode = TheBrain.GameMode.Survival;
                    // Survival is stored as 1 here, matching the numbering used in CycleGameMode.
                    TheBrain.control._dataToSave.LastPlayedMode = 1;
                    break;
            }
            SetGameMode();
        }

        /// <summary>
        /// Writes the title, player-type and description labels for CurrentGameMode from
        /// CurrentLanguageStringHolder. Calling it again after the language strings change redraws
        /// the labels in the new language.
        /// </summary>
        public void SetGameMode()
        {
            // Does nothing while TheBrain.control is null.
            if (TheBrain.control != null)
            {
                switch (TheBrain.control.CurrentGameMode)
                {
                    case TheBrain.GameMode.ProtectMother:
                        ModeTitleTMP.text = TheBrain.control.CurrentLanguageStringHolder.ProtectMother;
                        ModePlayerTypeTMP.text = TheBrain.control.CurrentLanguageStringHolder.CoopAnd1P;
                        ModeDescTMP.text = TheBrain.control.CurrentLanguageStringHolder.ProtectMotherBumf;
                        break;
                    case TheBrain.GameMode.Survival:
                        ModeTitleTMP.text = TheBrain.control.CurrentLanguageStringHolder.Survival;
                        ModePlayerTypeTMP.text = TheBrain.control.CurrentLanguageStringHolder.CoopAnd1P;
                        ModeDescTMP.text = TheBrain.control.CurrentLanguageStringHolder.SurvivalBumf;
                        break;
                    case TheBrain.GameMode.ToTheDeath:
                        ModeTitleTMP.text = TheBrain.control.CurrentLanguageStringHolder.ToTheDeath;
                        // ToTheDeath shows the two-player-only label, which matches the coop
                        // requirement enforced in CheckIfGameModeAvailable.
                        ModePlayerTypeTMP.text = TheBrain.control.CurrentLanguageStringHolder.Comp2POnly;
                        ModeDescTMP.text = TheBrain.control.CurrentLanguageStringHolder.ToTheDeathBumf;
                        break;
                }
            }
        }

        /// <summary>
        /// Drops ToTheDeath back to Survival when the control detector reports single-player play,
        /// since that mode is labelled two-player only, and then redraws the labels. Other modes
        /// and coop play are left unchanged.
        /// </summary>
        public void CheckIfGameModeAvailable()
        {
            if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath && ControlTypeDetectScript.controlDetectStatic.isCoop == false)
            {
                TheBrain.control.CurrentGameMode = TheBrain.GameMode.Survival;
                SetGameMode();
            }
        }

        /// <summary>
        /// When the ship a player currently shows is locked, reverts that player's selection to the
        /// last ship recorded as used and rebuilds that side. The browsing methods below write
        /// LastUsedP1Ship and LastUsedP2Ship only when they land on an unlocked ship.
        /// </summary>
        public void CheckIfCurrentShipUnlocked(bool isCoop)
        {
            if (isCoop == false)
            {
                // Example: P1 browses from unlocked ship 2 to locked ship 3, so LastUsedP1Ship
                // stays 2 and this step sets P1Ship back to 2.
                if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P1Ship] == false)
                {
                    TheBrain.control.P1Ship = TheBrain.control._dataToSave.LastUsedP1Ship;
                    SetUpShip(false);
                }
            }
            else
            {
                // Same rule for player 2, using LastUsedP2Ship and rebuilding the coop side.
                if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P2Ship] == false)
                {
                    TheBrain.control.P2Ship = TheBrain.control._dataToSave.LastUsedP2Ship;
                    SetUpShip(true);
                }
            }
        }
        /// <summary>
        /// Advances a player's ship by one and wraps from 9 to 0. Unlike NextShipUp, the wrap path
        /// plays no select sound.
        /// </summary>
        public void CycleShips(bool isCoop)
        {
            if (isCoop == false)
            {
                if (TheBrain.control.P1Ship == 9)
                {
                    TheBrain.control.P1Ship = 0;
                    // LastUsed follows the selection only when the ship landed on is unlocked, so
                    // it stays pointing at an unlocked ship.
                    if (TheBrain.control._dataToSave.ShipUnlockedList[0] == true)
                    {
                        TheBrain.control._dataToSave.LastUsedP1Ship = 0;
                    }
                    SetUpShip(isCoop);
                }
                else
                {
                    // For ships 0 to 8, NextShipUp handles the sound, the increment and the
                    // LastUsed update.
                    NextShipUp(false);
                    SetUpShip(isCoop);
                }
            }
            else
            {
                // Same wrap for player 2, from 9 back to 0.
                if (TheBrain.control.P2Ship == 9)
                {
                    TheBrain.control.P2Ship = 0;
                    if (TheBrain.control._dataToSave.ShipUnlockedList[0] == true)
                    {
                        TheBrain.control._dataToSave.LastUsedP2Ship = 0;
                    }
                    SetUpShip(isCoop);
                }
                else
                {
                    NextShipUp(true);
                    SetUpShip(isCoop);
                }
            }
        }

        /// <summary>
        /// Moves a player's ship index up by one, with a ceiling of 9 and no wrap. At 9 nothing
        /// happens, not even the sound. Locked ships can be browsed and shown, but only unlocked
        /// ones are remembered in LastUsed.
        /// </summary>
        public void NextShipUp(bool isCoop)
        {
            if (isCoop == false)
            {
                if (TheBrain.control.P1Ship < 9)
                {
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.P1Ship++;
                    // ShipUnlockedList is read at the new index, which stays within 0 to 9 because
                    // of the check above.
                    if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P1Ship] == true)
                    {
                        TheBrain.control._dataToSave.LastUsedP1Ship = TheBrain.control.P1Ship;
                    }
                    SetUpShip(isCoop);
                }
            }
            else
            {
                if (TheBrain.control.P2Ship < 9)
                {
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.P2Ship++;
                    if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P2Ship] == true)
                    {
                        TheBrain.control._dataToSave.LastUsedP2Ship = TheBrain.control.P2Ship;
                    }
                    SetUpShip(isCoop);
                }
            }
        }

        /// <summary>
        /// Mirrors NextShipUp with a floor of 0: at 0 nothing happens.
        /// </summary>
        public void NextShipDown(bool isCoop)
        {
            if (isCoop == false)
            {
                if (TheBrain.control.P1Ship > 0)
                {
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.P1Ship--;
                    // Example: P1Ship 5 becomes 4. If ship 4 is unlocked, LastUsedP1Ship becomes
                    // 4; otherwise it keeps its earlier value.
                    if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P1Ship] == true)
                    {
                        TheBrain.control._dataToSave.LastUsedP1Ship = TheBrain.control.P1Ship;
                    }
                    SetUpShip(isCoop);
                }
            }
            else
            {
                if (TheBrain.control.P2Ship > 0)
                {
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                    TheBrain.control.P2Ship--;
                    if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P2Ship] == true)
                    {
                        TheBrain.control._dataToSave.LastUsedP2Ship = TheBrain.control.P2Ship;
                    }
                    SetUpShip(isCoop);
                }
            }
        }

        /// <summary>
        /// Returns the localized name of the player's current ship. As a side effect, it sets that
        /// player's ship name label to the font matching the language setting. The caller still has
        /// to assign the returned text.
        /// </summary>
        public string GetShipNameForLanguage(bool isCoop)
        {
            if (isCoop == false)
            {
                // LanguageType below 6 uses the Roman-alphabet font. Values 6 to 9 select the
                // Chinese, Korean, Russian and Japanese fonts in turn.
                if (TheBrain.control._dataToSave.LanguageType < 6)
                {
                    P1ShipNameTMP.font = TheBrain.control.RomanAlphabetGlowFont;
                }
                else
                {
                    // Reached only for values of 6 and above, so the default covers values above
                    // 9.
                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 6:
                            P1ShipNameTMP.font = TheBrain.control.ChineseFont;
                            break;
                        case 7:
                            P1ShipNameTMP.font = TheBrain.control.KoreanFont;
                            break;
                        case 8:
                            P1ShipNameTMP.font = TheBrain.control.RussianFont;
                            break;
                        case 9:
                            P1ShipNameTMP.font = TheBrain.control.JapaneseFont;
                            break;
                        default:
                            P1ShipNameTMP.font = TheBrain.control.RomanAlphabetGlowFont;
                            break;
                    }
                }

                // Ship indices 0 to 9 each map to one name, and any other index returns the ship 0
                // name. For example, LanguageType 7 with P1Ship 3 gives the Korean font and the
                // Mantis string.
                switch(TheBrain.control.P1Ship)
                {
                    case 0:
                        return TheBrain.control.CurrentLanguageStringHolder.Nibula;
                    case 1:
                        return TheBrain.control.CurrentLanguageStringHolder.Gobuki;
                     case 2:
                        return TheBrain.control.CurrentLanguageStringHolder.Lunavi;
                    case 3:
                        return TheBrain.control.CurrentLanguageStringHolder.Mantis;
                    case 4:
                        return TheBrain.control.CurrentLanguageStringHolder.Weevil;
                    case 5:
                        return TheBrain.control.CurrentLanguageStringHolder.Cherub;
                    case 6:
                        return TheBrain.control.CurrentLanguageStringHolder.Mozi;
                    case 7:
                        return TheBrain.control.CurrentLanguageStringHolder.Hornet;
                    case 8:
                        return TheBrain.control.CurrentLanguageStringHolder.Diptera;
                     case 9:
                        return TheBrain.control.CurrentLanguageStringHolder.MoonWraith;
                    default:
                        return TheBrain.control.CurrentLanguageStringHolder.Nibula;
                }
            }
            else
            {
                // Same font rule as the P1 branch, applied to the P2 label.
                if (TheBrain.control._dataToSave.LanguageType < 6)
                {
                    P2ShipNameTMP.font = TheBrain.control.RomanAlphabetGlowFont;
                }
                else
                {
                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 6:
                            P2ShipNameTMP.font = TheBrain.control.ChineseFont;
                            break;
                        case 7:
                            P2ShipNameTMP.font = TheBrain.control.KoreanFont;
                            break;
                        case 8:
                            P2ShipNameTMP.font = TheBrain.control.RussianFont;
                            break;
                        case 9:
                            P2ShipNameTMP.font = TheBrain.control.JapaneseFont;
                            break;
                        default:
                            P2ShipNameTMP.font = TheBrain.control.RomanAlphabetGlowFont;
                            break;
                    }
                }
                // Same index-to-name table as the P1 branch, so both tables must be changed
                // together when a ship is added.
                switch (TheBrain.control.P2Ship)
                {
                    case 0:
                        return TheBrain.control.CurrentLanguageStringHolder.Nibula;
                    case 1:
                        return TheBrain.control.CurrentLanguageStringHolder.Gobuki;
                    case 2:
                        return TheBrain.control.CurrentLanguageStringHolder.Lunavi;
                    case 3:
                        return TheBrain.control.CurrentLanguageStringHolder.Mantis;
                    case 4:
                        return TheBrain.control.CurrentLanguageStringHolder.Weevil;
                    case 5:
                        return TheBrain.control.CurrentLanguageStringHolder.Cherub;
                    case 6:
                        return TheBrain.control.CurrentLanguageStringHolder.Mozi;
                    case 7:
                        return TheBrain.control.CurrentLanguageStringHolder.Hornet;
                    case 8:
                        return TheBrain.control.CurrentLanguageStringHolder.Diptera;
                    case 9:
                        return TheBrain.control.CurrentLanguageStringHolder.MoonWraith;
                    default:
                        return TheBrain.control.CurrentLanguageStringHolder.Nibula;
                }
            }
        }
    }
}
