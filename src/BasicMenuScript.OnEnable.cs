/*
 * Puts the game back into a fresh start-menu state each time this menu component is enabled. It
 * restarts the key-setup and Steam achievement coroutines and rewinds the menu music. It also
 * hides in-game UI, zeroes scores, clears enemies and the current game manager, and undoes co-op
 * controller setup. It works through the shared singletons TheBrain.control,
 * MusicControllerScript.musicControl and ControlTypeDetectScript.controlDetectStatic, then picks
 * which menu button gets UI focus.
 */
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TelraVan
{
	public partial class BasicMenuScript : MonoBehaviour
	{
		private void OnEnable()
		{
			base.StopCoroutine(this.SetKeysCo());
			base.StartCoroutine(this.SetKeysCo());
			base.StopCoroutine(this.CheckSteamAchievementsCo());
			base.StartCoroutine(this.CheckSteamAchievementsCo());
			if (MusicControllerScript.musicControl != null)
			{
				// Track number 0 with the clip time reset to zero makes the menu music start from
				// its beginning on every return to the menu.
				MusicControllerScript.musicControl.DesiredTrackNumber = 0;
				MusicControllerScript.musicControl.PauseMusic = false;
				MusicControllerScript.musicControl.MenuMusicAS.time = 0f;
			}
			TheBrain.control._rewiredStandAloneInputModule.allowMouseInput = true;
			this.NeedsToSave = false;
			ControlTypeDetectScript.controlDetectStatic.ClearAllSubs();
			// The hints panel is shown only for language type 0 and hidden for every other value.
			if (TheBrain.control._dataToSave.LanguageType == 0)
			{
				TheBrain.control.HintsPanelGO.SetActive(true);
			}
			else
			{
				TheBrain.control.HintsPanelGO.SetActive(false);
			}
			TheBrain.control.SteamLeaderboardsGOPanel.SetActive(false);
			TheBrain.control.SteamLeaderboardsLoadingScreen.SetActive(false);
			if (!TheBrain.control.IsSteamVersion)
			{
				this.SteamLeaderboardsButttonPanelGO.SetActive(false);
			}
			else
			{
				this.SteamLeaderboardsButttonPanelGO.SetActive(true);
			}
			// On the first enable this only records that the menu has been enabled, so platinum
			// achievements are checked only on later returns to the menu.
			if (TheBrain.control.BasicMenuHasEnabled)
			{
				this.CheckPlatinumAchievements();
			}
			else
			{
				TheBrain.control.BasicMenuHasEnabled = true;
			}
			if (TheBrain.control.IsSteamVersion)
			{
				 TheBrain.control.SteamPanelOnMenuScript.gameObject.transform.position = TheBrain.control.SteamPanelOnScreenTrans.position;
				TheBrain.control.SteamPanelOnMenuScript.gameObject.SetActive(true);
			}
			this.Check_SteamAch = false;
			TheBrain.control.LoadingAnimator.SetBool("IsReady", false);
			// Invoked by name after 0.2 seconds, so renaming SetBuildDetails would silently stop
			// this call.
			base.Invoke("SetBuildDetails", 0.2f);
			TheBrain.control.UnpausedSnapshot.TransitionTo(0.02f);
			this.HasClearedAllEnemies = false;
			this.MainMenuScreen.SetActive(true);
			this.ProgressPanelGO.SetActive(false);
			// While no language has been chosen, the language screen is shown over the main menu
			// and the menu buttons are made non-interactable.
			if (!TheBrain.control._dataToSave.LangauageHasBeenSet)
			{
				this.LanguageScreen.SetActive(true);
				this.MakeMenuButtonsNotInteractable();
			}
			TheBrain.control.P1DarknessGO.SetActive(false);
			TheBrain.control.P2DarknessGO.SetActive(false);
			TheBrain.control.CurrentP1Wins = 0;
			TheBrain.control.CurrentP2Wins = 0;
			// The label comes from the current language's strings, so a label of "Wins" gives
			// "Wins: 0".
			TheBrain.control.P1WinsTMP.text = TheBrain.control.CurrentLanguageStringHolder.Wins + ": 0";
			TheBrain.control.P2WinsTMP.text = TheBrain.control.CurrentLanguageStringHolder.Wins + ": 0";
			TheBrain.control.CentralScoreTMP.text = TheBrain.control.CurrentLanguageStringHolder.Score + ": 0";
			TheBrain.control.ClearAllEnemies();
			if (TheBrain.control != null)
			{
				TheBrain.control.CurrentGameManager = null;
				TheBrain.control.SetCoopOn = false;
				TheBrain.control.IsInGameOver = false;
				TheBrain.control.LoadingScreenUIGO.SetActive(false);
				TheBrain.control.LoadingInfoPanel.SetActive(false);
				TheBrain.control.GameOverUIScreen.SetActive(false);
				TheBrain.control.PauseMenuUIScreen.SetActive(false);
				TheBrain.control.isInStartMenu = true;
				TheBrain.control.P1ShipSelector.TurnOffAllShips();
				TheBrain.control.P2ShipSelector.TurnOffAllShips();
				Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
				TheBrain.control.HUDOverlay.SetActive(false);
				TheBrain.control.SideLinesGO.SetActive(false);
				TheBrain.control.MiddleLineGO.SetActive(false);
				TheBrain.control.CentralMothershipCraftGO.SetActive(false);
				TheBrain.control.P1MothershipCraftGO.SetActive(false);
				TheBrain.control.P2MothershipCraftGO.SetActive(false);
			}
			TheBrain.control.SetVoices(false);
			TheBrain.control.SetVoices(true);
			TheBrain.control.HasSaidFirstWords = false;
			this.SetGameMode();
			this.JustChangedMenuButton = false;
			this.JustChangedMenuButtonP2 = false;
			// SetGameMode and the cleared button-change flags come before the start-menu screen is
			// selected, so it opens with fresh input state.
			this.SetMenuScreen(TheBrain.MenuScreen.StartMenu);
			if (ControlTypeDetectScript.controlDetectStatic != null)
			{
				ControlTypeDetectScript.controlDetectStatic.HasSpawned2P = false;
				// A DS4 light bar is blanked only when the pad exists and the active controller
				// type is ps4.
				if (ControlTypeDetectScript.controlDetectStatic._currentDS4 != null && ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.ps4)
				{
					ControlTypeDetectScript.controlDetectStatic._currentDS4.SetLightColor(0f, 0f, 0f, 0f);
				}
				if (ControlTypeDetectScript.controlDetectStatic.isCoop)
				{
					if (ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4 != null && ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4)
					{
						ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4.SetLightColor(0f, 0f, 0f, 0f);
					}
					ControlTypeDetectScript.controlDetectStatic.UnSetCoopControllersUnSpawnCoopPlayerAndResetContsToP1();
				}
				// Co-op is turned off here even when the co-op block above was skipped.
				ControlTypeDetectScript.controlDetectStatic.isCoop = false;
				if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
				{
					// Selection is cleared before the button is selected again, so the event
					// system treats it as a new selection even if that button was already
					// selected.
					EventSystem.current.SetSelectedGameObject(null, null);
					// Focus goes to the button at the index left from the previous menu visit,
					// because the index is only reset to zero at the end of this method.
					EventSystem.current.SetSelectedGameObject(this.SelectButtonFromNumber(this.CurrentSelectedMenuButton).gameObject, null);
				}
				else
				{
					// With a mouse as the active controller, no button keeps keyboard or pad
					// focus.
					EventSystem.current.SetSelectedGameObject(null, null);
				}
				if (ControlTypeDetectScript.controlDetectStatic.isCoop)
				{
					ControlTypeDetectScript.controlDetectStatic.UnSetCoopControllersAndResetContsToP1();
				}
			}
			this.CurrentSelectedMenuButton = 0;
		}
	}
}
