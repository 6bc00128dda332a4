/*
 * Runs the options, progress, language-flag and quit parts of the start menu, all read from and
 * written to the shared `control` object's game settings and save data. Tab switching in the
 * options and progress screens moves through a fixed order of four panels: it shows one panel,
 * sets the matching tab animator's "Selected" bool and plays the button clip. Every accepted tab
 * or flag move sets JustChangedMenuButton and restarts ChangeMenuButtonCo, and further moves are
 * ignored while that flag stays true. The language flags form a two-row grid whose index is
 * written straight into the saved LanguageType. Quitting shows a quit screen, may play a goodbye
 * voice, then signs out and quits.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static TelraVan.TheBrain;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace TelraVan {	
	
	public partial class BasicMenuScript : MonoBehaviour
	{
        /// <summary>
        /// Applies the stored desired resolution and fullscreen flag through a coroutine rather
        /// than calling Screen.SetResolution directly.
        /// </summary>
        public void SetScreenResolution()
        {            
            StopCoroutine(SetScreenResolutionCo());
            StartCoroutine(SetScreenResolutionCo());
        }
        IEnumerator SetScreenResolutionCo()
        {            
            // Width, height and fullscreen all come from control._gameSettings, so the settings
            // must be updated before this is called.
            Screen.SetResolution(control._gameSettings.DesiredScreenWidth, control._gameSettings.DesiredScreenHeight, control._gameSettings.IsFullScreen);
            
			yield return null;
        }

		public void SetResButtonTMP()
		{
			// Builds a label such as "1920x1080" from a width of 1920 and a height of 1080. Both
			// the glow and dull text variants get the same string, so whichever one is visible
			// shows the current value.
			ResGlowTMP.text = control._gameSettings.DesiredScreenWidth.ToString() + "x" + control._gameSettings.DesiredScreenHeight.ToString();
			ResDullTMP.text = control._gameSettings.DesiredScreenWidth.ToString() + "x" + control._gameSettings.DesiredScreenHeight.ToString();
		}

		public void SetAAButtonTMP()
		{
			// An AALevel of 4 shows as "4x" on both the glow and dull labels.
			AAGlowTMP.text = control._gameSettings.AALevel.ToString() + "x";
			AADullTMP.text = control._gameSettings.AALevel.ToString() + "x";
		}

		/// <summary>
		/// Moves the highlight up through the four volume sliders, indexed 0 master, 1 music, 2 SFX
		/// and 3 voice, and keeps CurrentSelectedAudioOption in step with the selected slider. At
		/// index 0 it does nothing, so the top slider stays selected.
		/// </summary>
		public void NextAudioButtonUp()
		{
			switch (CurrentSelectedAudioOption)
			{
				case 0:
					break;
				case 1:
					// Clearing the selection first means the target slider gets a fresh select
					// even if the EventSystem already had it selected, because setting the same
					// object again would be ignored.
					EventSystem.current.SetSelectedGameObject(null);
					EventSystem.current.SetSelectedGameObject(MainMasterVolSlider.gameObject);
					CurrentSelectedAudioOption = 0;
					break;
				case 2:
					EventSystem.current.SetSelectedGameObject(null);
					EventSystem.current.SetSelectedGameObject(MainMusicVolSlider.gameObject);
					CurrentSelectedAudioOption = 1; 
					break;
				case 3:
					EventSystem.current.SetSelectedGameObject(null);
					EventSystem.current.SetSelectedGameObject(MainSFXVolSlider.gameObject);
					CurrentSelectedAudioOption = 2;
					break;					
			}
		}

		/// <summary>
		/// Mirrors NextAudioButtonUp in the other direction. Index 3 (voice) is the bottom, so
		/// pressing down there changes nothing.
		/// </summary>
		public void NextAudioButtonDown()
		{
			switch (CurrentSelectedAudioOption)
			{
				case 0:
					EventSystem.current.SetSelectedGameObject(null);
					EventSystem.current.SetSelectedGameObject(MainMusicVolSlider.gameObject);
					CurrentSelectedAudioOption = 1;
					break;
				case 1:
					EventSystem.current.SetSelectedGameObject(null);
					EventSystem.current.SetSelectedGameObject(MainSFXVolSlider.gameObject);
					CurrentSelectedAudioOption = 2;
					break;
				case 2:
					EventSystem.current.SetSelectedGameObject(null);
					EventSystem.current.SetSelectedGameObject(MainVoiceVolSlider.gameObject);
					CurrentSelectedAudioOption = 3;
					break;
				case 3:
					break;
			}
		}

		/// <summary>
		/// Fills in the progress screen's three boxes: totals and completion ratios, stored high
		/// scores, and longest run times. It only reads save data.
		/// </summary>
		public void SetUpProgressScreen()
		{
			#region 1st Box

			// Splits a duration in seconds into hours, minutes of the remaining hour, and seconds
			// of the remaining minute. For example, 3725 gives 1, 2 and 5, which the padding below
			// turns into "01:02:05".
			float hours = control._dataToSave.TotalPlayTime / 3600;
			float minutes = (control._dataToSave.TotalPlayTime % 3600) / 60;
			float seconds = (control._dataToSave.TotalPlayTime % 3600) % 60;

			// Values below 10 get a leading "0" so each field has at least two digits. Hours of
			// 100 or more simply show three digits.
			string hoursString = hours < 10 ? "0" + hours.ToString("F0") : hours.ToString("F0");
			string minutesString = minutes < 10 ? "0" + minutes.ToString("F0") : minutes.ToString("F0");
			string secondsString = seconds < 10 ? "0" + seconds.ToString("F0") : seconds.ToString("F0");
			TotalTimeTMP.text = hoursString + ":" + minutesString + ":" + secondsString;

			PercCompTMP.text = control.PercetageCompleteString() + "%";
			// The denominator here is one less than the number of entries in ShipUnlockedList. The
			// other ratios below use the full list count.
			ShipsUnlockedTMP.text = control.ShipsUnlocked().ToString() + "/" + (control._dataToSave.ShipUnlockedList.Count - 1);
			ChallengesCompTMP.text = control.ChallengesComplete().ToString() + "/" + control._dataToSave.ChallengeCompletedList.Count;
			AchievementsCompTMP.text = control.AchievementsCompleted().ToString() + "/" + control._dataToSave.AchievementCompletedList.Count;
			EnemiesSeenTMP.text = control.EnemiesSeen().ToString() + "/" + control._dataToSave.EnemiesSeenList.Count;
			#endregion

			#region 2st Box
			// High scores are shown exactly as stored, with no formatting.
			HSSurv1PTMP.text = control._dataToSave.HiScoreSurvival.ToString();
			HSSurv2PTMP.text = control._dataToSave.HiScoreCoopSurvival.ToString();

			HSPM1PTMP.text = control._dataToSave.HiScoreProtectMother.ToString();
			HSPM2PTMP.text = control._dataToSave.HiScoreCoopProtectMother.ToString();

			HSTTDTMP.text = control._dataToSave.HiScoreToTheDeath.ToString();
			#endregion

			#region 3st Box - longest PLAYTIMES
			// Reuses the same locals and hh:mm:ss formatting for the longest Survival run and,
			// below, the longest Protect Mother run.
			hours = control._dataToSave.LongestSuvivalPlayTime / 3600;
			minutes = (control._dataToSave.LongestSuvivalPlayTime % 3600) / 60;
			seconds = (control._dataToSave.LongestSuvivalPlayTime % 3600) % 60;

			hoursString = hours < 10 ? "0" + hours.ToString("F0") : hours.ToString("F0");
			minutesString = minutes < 10 ? "0" + minutes.ToString("F0") : minutes.ToString("F0");
			secondsString = seconds < 10 ? "0" + seconds.ToString("F0") : seconds.ToString("F0");
			SurvTimeTMP.text = hoursString + ":" + minutesString + ":" + secondsString;

			hours = control._dataToSave.LongestProtectMotherPlayTime / 3600;
			minutes = (control._dataToSave.LongestProtectMotherPlayTime % 3600) / 60;
			seconds = (control._dataToSave.LongestProtectMotherPlayTime % 3600) % 60;

			hoursString = hours < 10 ? "0" + hours.ToString("F0") : hours.ToString("F0");
			minutesString = minutes < 10 ? "0" + minutes.ToString("F0") : minutes.ToString("F0");
			secondsString = seconds < 10 ? "0" + seconds.ToString("F0") : seconds.ToString("F0");
			PMTimeTMP.text = hoursString + ":" + minutesString + ":" + secondsString;
			#endregion
		}

		/// <summary>
		/// Steps the options screen right through General, Audio, Video and Controls. Each step
		/// activates exactly one of the four panels and selects only the matching tab animator.
		/// Controls is the last tab, so pressing right there changes nothing.
		/// </summary>
		public void ChangeOptionsScreenRight()
		{
			if (!JustChangedMenuButton)
			{
				switch (CurrentOptionsScreen)
				{
					case ProgressOptionsScreenType.General:
						OptionsGenGO.SetActive(false);
						OptionsAudioGO.SetActive(true);
						OptionsVideoGO.SetActive(false);
						OptionsControlsGO.SetActive(false);
						CurrentOptionsScreen = ProgressOptionsScreenType.Audio;
						OptionsGenButAnim.SetBool("Selected", false);
						OptionsAudioButAnim.SetBool("Selected", true);
						OptionsVideoButAnim.SetBool("Selected", false);
						OptionsControlsButAnim.SetBool("Selected", false);														
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Audio:
						OptionsGenGO.SetActive(false);
						OptionsAudioGO.SetActive(false);
						OptionsVideoGO.SetActive(true);
						OptionsControlsGO.SetActive(false);
						CurrentOptionsScreen = ProgressOptionsScreenType.Video;
						OptionsGenButAnim.SetBool("Selected", false);
						OptionsAudioButAnim.SetBool("Selected", false);
						OptionsVideoButAnim.SetBool("Selected", true);
						OptionsControlsButAnim.SetBool("Selected", false);
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Video:
						OptionsGenGO.SetActive(false);
						OptionsAudioGO.SetActive(false);
						OptionsVideoGO.SetActive(false);
						OptionsControlsGO.SetActive(true);
						CurrentOptionsScreen = ProgressOptionsScreenType.Controls;
						// Whether the redefined-keys overlay is shown is decided each time the
						// Controls tab is entered, from the current KeysAreRedefined state.
						if (ControlTypeDetectScript.controlDetectStatic.KeysAreRedefined)
                        {
							RedefinedKeysOverlayPanelGO.SetActive(true);							
						}
						else
                        {
							RedefinedKeysOverlayPanelGO.SetActive(false);
						}
						OptionsGenButAnim.SetBool("Selected", false);
						OptionsAudioButAnim.SetBool("Selected", false);
						OptionsVideoButAnim.SetBool("Selected", false);
						OptionsControlsButAnim.SetBool("Selected", true);
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Controls:
						break;
				}
				// The guard is set even when nothing moved (Controls case), so repeated presses at
				// the end of the row are also held back until the flag clears.
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}

		/// <summary>
		/// Steps the options screen left through Controls, Video, Audio and General, with General
		/// as the leftmost tab. Unlike the right-hand version, each move also resets the general,
		/// audio and video sub-selection indices to 0, so a newly shown tab starts at its first
		/// item.
		/// </summary>
		public void ChangeOptionsScreenLeft()
		{
			if (!JustChangedMenuButton)
			{
				switch (CurrentOptionsScreen)
				{
					case ProgressOptionsScreenType.Audio:
						OptionsGenGO.SetActive(true);
						OptionsAudioGO.SetActive(false);
						OptionsVideoGO.SetActive(false);
						OptionsControlsGO.SetActive(false);
						CurrentOptionsScreen = ProgressOptionsScreenType.General;
						OptionsGenButAnim.SetBool("Selected", true);
						OptionsAudioButAnim.SetBool("Selected", false);
						OptionsVideoButAnim.SetBool("Selected", false);
						OptionsControlsButAnim.SetBool("Selected", false);
						// Only the step back onto General clears the language animator's
						// "Selected" bool.
						OptionsGenLangAnim.SetBool("Selected", false);
						CurrentOptionsGeneralButton = 0;
						CurrentSelectedAudioOption = 0;
						CurrentOptionsVideoButton = 0;
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Video:
						OptionsGenGO.SetActive(false);
						OptionsAudioGO.SetActive(true);
						OptionsVideoGO.SetActive(false);
						OptionsControlsGO.SetActive(false);
						CurrentOptionsScreen = ProgressOptionsScreenType.Audio;
						OptionsGenButAnim.SetBool("Selected", false);
						OptionsAudioButAnim.SetBool("Selected", true);
						OptionsVideoButAnim.SetBool("Selected", false);
						OptionsControlsButAnim.SetBool("Selected", false);
						CurrentOptionsGeneralButton = 0;
						CurrentSelectedAudioOption = 0;
						CurrentOptionsVideoButton = 0;
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Controls:
						OptionsGenGO.SetActive(false);
						OptionsAudioGO.SetActive(false);
						OptionsVideoGO.SetActive(true);
						OptionsControlsGO.SetActive(false);
						CurrentOptionsScreen = ProgressOptionsScreenType.Video;
						OptionsGenButAnim.SetBool("Selected", false);
						OptionsAudioButAnim.SetBool("Selected", false);
						OptionsVideoButAnim.SetBool("Selected", true);
						OptionsControlsButAnim.SetBool("Selected", false);
						CurrentOptionsGeneralButton = 0;
						CurrentSelectedAudioOption = 0;
						CurrentOptionsVideoButton = 0;
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.General:
						break;
				}
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}

		/// <summary>
		/// Steps the progress screen right through MainProgress, Challenges, Achievements and
		/// Enemies, with Enemies as the last tab. These moves also reset the options sub-selection
		/// indices to 0, which the left-hand progress moves do not.
		/// </summary>
		public void ChangeProgressScreenRight()
		{
			if (!JustChangedMenuButton)
			{
				switch (CurrentProgressScreen)
				{
					case ProgressOptionsScreenType.MainProgress:
						ProgMainPanelGO.SetActive(false);
						ProgChallengesPanelGO.SetActive(true);
						ProgAchPanelGO.SetActive(false);
						ProgEnemiesPanelGO.SetActive(false);
						CurrentProgressScreen = ProgressOptionsScreenType.Challenges;
						ProgressmainButtonAnim.SetBool("Selected", false);
						ProgChallButAnim.SetBool("Selected", true);
						ProgAchButAnim.SetBool("Selected", false);
						ProgEnemiesButAnim.SetBool("Selected", false);
						CurrentOptionsGeneralButton = 0;
						CurrentSelectedAudioOption = 0;
						CurrentOptionsVideoButton = 0;
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Challenges:
						ProgMainPanelGO.SetActive(false);
						ProgChallengesPanelGO.SetActive(false);
						ProgAchPanelGO.SetActive(true);
						ProgEnemiesPanelGO.SetActive(false);
						CurrentProgressScreen = ProgressOptionsScreenType.Achievements;
						ProgressmainButtonAnim.SetBool("Selected", false);
						ProgChallButAnim.SetBool("Selected", false);
						ProgAchButAnim.SetBool("Selected", true);
						ProgEnemiesButAnim.SetBool("Selected", false);
						CurrentOptionsGeneralButton = 0;
						CurrentSelectedAudioOption = 0;
						CurrentOptionsVideoButton = 0;
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Achievements:
						ProgMainPanelGO.SetActive(false);
						ProgChallengesPanelGO.SetActive(false);
						ProgAchPanelGO.SetActive(false);
						ProgEnemiesPanelGO.SetActive(true);
						CurrentProgressScreen = ProgressOptionsScreenType.Enemies;
						ProgressmainButtonAnim.SetBool("Selected", false);
						ProgChallButAnim.SetBool("Selected", false);
						ProgAchButAnim.SetBool("Selected", false);
						ProgEnemiesButAnim.SetBool("Selected", true);
						CurrentOptionsGeneralButton = 0;
						CurrentSelectedAudioOption = 0;
						CurrentOptionsVideoButton = 0;
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Enemies:
						break;

				}
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}

		/// <summary>
		/// Steps the progress screen left back towards MainProgress. At MainProgress it only
		/// applies the input guard.
		/// </summary>
		public void ChangeProgressScreenLeft()
		{
			if (!JustChangedMenuButton)
			{
				switch (CurrentProgressScreen)
				{
					case ProgressOptionsScreenType.Challenges:
						ProgMainPanelGO.SetActive(true);
						ProgChallengesPanelGO.SetActive(false);
						ProgAchPanelGO.SetActive(false);
						ProgEnemiesPanelGO.SetActive(false);
						CurrentProgressScreen = ProgressOptionsScreenType.MainProgress;
						ProgressmainButtonAnim.SetBool("Selected", true);
						ProgChallButAnim.SetBool("Selected", false);
						ProgAchButAnim.SetBool("Selected", false);
						ProgEnemiesButAnim.SetBool("Selected", false);
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Achievements:
						ProgMainPanelGO.SetActive(false);
						ProgChallengesPanelGO.SetActive(true);
						ProgAchPanelGO.SetActive(false);
						ProgEnemiesPanelGO.SetActive(false);
						CurrentProgressScreen = ProgressOptionsScreenType.Challenges;
						ProgressmainButtonAnim.SetBool("Selected", false);
						ProgChallButAnim.SetBool("Selected", true);
						ProgAchButAnim.SetBool("Selected", false);
						ProgEnemiesButAnim.SetBool("Selected", false);
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.Enemies:
						ProgMainPanelGO.SetActive(false);
						ProgChallengesPanelGO.SetActive(false);
						ProgAchPanelGO.SetActive(true);
						ProgEnemiesPanelGO.SetActive(false);
						CurrentProgressScreen = ProgressOptionsScreenType.Achievements;
						ProgressmainButtonAnim.SetBool("Selected", false);
						ProgChallButAnim.SetBool("Selected", false);
						ProgAchButAnim.SetBool("Selected", true);
						ProgEnemiesButAnim.SetBool("Selected", false);
						control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1.2f, control.LowVol);
						break;
					case ProgressOptionsScreenType.MainProgress:
						break;
				}
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}

		/// <summary>
		/// Re-selects the flag button at the current index, plays the selection clip at pitch
		/// argument 1 instead of the tabs' 1.2, and stores that index as the saved LanguageType.
		/// </summary>
		public void SelectCurrentFlagMenuButton()
		{
			if (!JustChangedMenuButton)
			{
				EventSystem.current.SetSelectedGameObject(null);
				EventSystem.current.SetSelectedGameObject(FlagLanguageButtonsList[CurrentSelectedFlagLanguageButton].gameObject);

				control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1f, control.LowVol);
				control._dataToSave.LanguageType = CurrentSelectedFlagLanguageButton;
				
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}

		/// <summary>
		/// The ten flags form two rows: indices 0–4 on top and 5–9 below. Up subtracts 5 only from
		/// the bottom row, so 7 becomes 2, while top-row indices stay put and the same button is
		/// simply re-selected.
		/// </summary>
		public void MoveFlagMenuButtonsUp()
		{
			if (!JustChangedMenuButton)
			{
				if (CurrentSelectedFlagLanguageButton > 4)
				{
					CurrentSelectedFlagLanguageButton -= 5;
				}
				EventSystem.current.SetSelectedGameObject(null);
				EventSystem.current.SetSelectedGameObject(FlagLanguageButtonsList[CurrentSelectedFlagLanguageButton].gameObject);
				// The language setting changes on every move, not only on confirm, so the
				// highlighted flag is always the saved language.
				control._dataToSave.LanguageType = CurrentSelectedFlagLanguageButton;
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}

		/// <summary>
		/// Down adds 5 only on the top row, so 3 becomes 8. Reaching indices 5–9 needs
		/// FlagLanguageButtonsList to hold at least ten entries, or the list lookup throws.
		/// </summary>
		public void MoveFlagMenuButtonsDown()
		{
			if (!JustChangedMenuButton)
			{
				if (CurrentSelectedFlagLanguageButton < 5)
				{
					CurrentSelectedFlagLanguageButton += 5;
				}
				EventSystem.current.SetSelectedGameObject(null);
				EventSystem.current.SetSelectedGameObject(FlagLanguageButtonsList[CurrentSelectedFlagLanguageButton].gameObject);
				control._dataToSave.LanguageType = CurrentSelectedFlagLanguageButton;
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}

		/// <summary>
		/// Left never crosses rows. On the bottom row it stops at 5, so 6 becomes 5 and 5 stays 5.
		/// On the top row it stops at 0.
		/// </summary>
		public void MoveFlagMenuButtonsLeft()
		{
			if (!JustChangedMenuButton)
			{
				if (CurrentSelectedFlagLanguageButton > 4)
				{
					if (CurrentSelectedFlagLanguageButton > 5)
					{
						CurrentSelectedFlagLanguageButton--;
					}
				}
				else if (CurrentSelectedFlagLanguageButton > 0)
				{
					CurrentSelectedFlagLanguageButton--;
				}
				EventSystem.current.SetSelectedGameObject(null);
				EventSystem.current.SetSelectedGameObject(FlagLanguageButtonsList[CurrentSelectedFlagLanguageButton].gameObject);
				control._dataToSave.LanguageType = CurrentSelectedFlagLanguageButton;
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}

		/// <summary>
		/// Right never crosses rows either. The bottom row stops at 9 and the top row at 4, so
		/// index 4 does not wrap to 5.
		/// </summary>
		public void MoveFlagMenuButtonsRight()
		{
			if (!JustChangedMenuButton)
			{
				if (CurrentSelectedFlagLanguageButton > 4)
				{
					if (CurrentSelectedFlagLanguageButton < 9)
					{
						CurrentSelectedFlagLanguageButton++;
					}
				}
				else if (CurrentSelectedFlagLanguageButton < 4)
				{
					CurrentSelectedFlagLanguageButton++;
				}
				EventSystem.current.SetSelectedGameObject(null);
				EventSystem.current.SetSelectedGameObject(FlagLanguageButtonsList[CurrentSelectedFlagLanguageButton].gameObject);
				control._dataToSave.LanguageType = CurrentSelectedFlagLanguageButton;
				
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}		

		/// <summary>
		/// Confirms quitting. It drops the UI selection so no button reacts to further input, swaps
		/// the confirm panel for the quit screen, and starts the timed quit sequence. This path has
		/// no JustChangedMenuButton check.
		/// </summary>
		public void DoQuit()
		{
			EventSystem.current.SetSelectedGameObject(null);
			QuitPanelGO.SetActive(false);
			QuitScreen.SetActive(true);
			StopCoroutine(DoQuitCo());
			StartCoroutine(DoQuitCo());
		}

		IEnumerator DoQuitCo()
		{
			// Real-time waits keep this sequence running even if Time.timeScale is 0 in the menu.
			yield return new WaitForSecondsRealtime(0.1f);
			// The goodbye line plays only when P1Voice is above 0, at the saved voice volume.
			if (control._dataToSave.P1Voice > 0)
			{
				control.ReleaseReusableAudioSourceInStartMenu(control.P1VoiceFXHolder.GoodByeVoice, transform, 1f, control._dataToSave.VoiceVolume);
			}
			// The two-second pause gives the goodbye voice time to play before the game signs out
			// and quits.
			yield return new WaitForSecondsRealtime(2f);
			// Skips SignOutAndQuit when control.isQuitting is already true, so a quit already
			// under way is not started a second time.
			if (control.isQuitting == false)
			{
				control.SignOutAndQuit();
			}
		}

		/// <summary>
		/// Cancels quitting. It hides the confirm panel, makes the menu buttons interactable again,
		/// and goes through the same input guard as the other menu moves.
		/// </summary>
		public void DontQuit()
		{
			if (!JustChangedMenuButton)
			{
				Debug.Log("Dont't Quit");
				QuitPanelGO.SetActive(false);
				
				MakeMenuButtonsInteractable();
				// Focus goes back to the Quit button only for non-mouse input, so keyboard or
				// gamepad navigation resumes where it was. With a mouse, nothing is left selected.
				if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
				{
					EventSystem.current.SetSelectedGameObject(null);
					EventSystem.current.SetSelectedGameObject(QuitButton.gameObject);
				}
				JustChangedMenuButton = true;
				StopCoroutine(ChangeMenuButtonCo());
				StartCoroutine(ChangeMenuButtonCo());
			}
		}
	}
}
