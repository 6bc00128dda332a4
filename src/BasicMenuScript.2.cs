using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TelraVan
{
	// Token: 0x0200044C RID: 1100
	public partial class BasicMenuScript : MonoBehaviour
	{
		// Token: 0x0600204B RID: 8267 RVA: 0x0015E354 File Offset: 0x0015C554
		private void OnEnable()
		{
			// Each coroutine is stopped before it is started so that re-enabling the menu does not
			// leave two copies running. StopCoroutine is given a new enumerator here, so it may
			// not match the copy that is already running.
			base.StopCoroutine(this.SetKeysCo());
			base.StartCoroutine(this.SetKeysCo());
			base.StopCoroutine(this.CheckSteamAchievementsCo());
			base.StartCoroutine(this.CheckSteamAchievementsCo());
			bool isSteamVersion = TheBrain.control.IsSteamVersion;
			bool flag = MusicControllerScript.musicControl != null;
			if (flag)
			{
				MusicControllerScript.musicControl.DesiredTrackNumber = 0;
				MusicControllerScript.musicControl.PauseMusic = false;
				// Rewinding to 0 restarts the menu track from its beginning instead of resuming
				// it.
				MusicControllerScript.musicControl.MenuMusicAS.time = 0f;
			}
			TheBrain.control._rewiredStandAloneInputModule.allowMouseInput = true;
			this.NeedsToSave = false;
			ControlTypeDetectScript.controlDetectStatic.ClearAllSubs();
			bool flag2 = TheBrain.control._dataToSave.LanguageType == 0;
			if (flag2)
			{
				TheBrain.control.HintsPanelGO.SetActive(true);
			}
			else
			{
				TheBrain.control.HintsPanelGO.SetActive(false);
			}
			TheBrain.control.SteamLeaderboardsGOPanel.SetActive(false);
			TheBrain.control.SteamLeaderboardsLoadingScreen.SetActive(false);
			bool flag4 = !TheBrain.control.IsSteamVersion;
			if (flag4)
			{
				this.SteamLeaderboardsButttonPanelGO.SetActive(false);
			}
			else
			{
				this.SteamLeaderboardsButttonPanelGO.SetActive(true);
			}
			// The first enable only sets the flag. Platinum achievements are checked only when the
			// menu opens again later.
			bool basicMenuHasEnabled = TheBrain.control.BasicMenuHasEnabled;
			if (basicMenuHasEnabled)
			{
				this.CheckPlatinumAchievements();
			}
			else
			{
				TheBrain.control.BasicMenuHasEnabled = true;
			}
			bool isSteamVersion2 = TheBrain.control.IsSteamVersion;
			if (isSteamVersion2)
			{
				 TheBrain.control.SteamPanelOnMenuScript.gameObject.transform.position = TheBrain.control.SteamPanelOnScreenTrans.position;
				TheBrain.control.SteamPanelOnMenuScript.gameObject.SetActive(true);
			}
			this.Check_SteamAch = false;
			TheBrain.control.LoadingAnimator.SetBool("IsReady", false);
			// SetBuildDetails runs 0.2 seconds later, not during this enable.
			base.Invoke("SetBuildDetails", 0.2f);
			TheBrain.control.UnpausedSnapshot.TransitionTo(0.02f);
			this.HasClearedAllEnemies = false;
			this.MainMenuScreen.SetActive(true);
			this.ProgressPanelGO.SetActive(false);
			// Until a language has been saved, the language screen sits on top and the menu
			// buttons stay non-interactable.
			bool flag5 = !TheBrain.control._dataToSave.LangauageHasBeenSet;
			if (flag5)
			{
				this.LanguageScreen.SetActive(true);
				this.MakeMenuButtonsNotInteractable();
			}
			TheBrain.control.P1DarknessGO.SetActive(false);
			TheBrain.control.P2DarknessGO.SetActive(false);
			TheBrain.control.CurrentP1Wins = 0;
			TheBrain.control.CurrentP2Wins = 0;
			TheBrain.control.P1WinsTMP.text = TheBrain.control.CurrentLanguageStringHolder.Wins + ": 0";
			TheBrain.control.P2WinsTMP.text = TheBrain.control.CurrentLanguageStringHolder.Wins + ": 0";
			TheBrain.control.CentralScoreTMP.text = TheBrain.control.CurrentLanguageStringHolder.Score + ": 0";
			TheBrain.control.ClearAllEnemies();
			// TheBrain.control has already been dereferenced above, so this check cannot protect
			// those earlier lines.
			bool flag6 = TheBrain.control != null;
			if (flag6)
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
			// Voices are turned off and then on again, and HasSaidFirstWords is cleared, so the
			// first lines play again in the next session.
			TheBrain.control.SetVoices(false);
			TheBrain.control.SetVoices(true);
			TheBrain.control.HasSaidFirstWords = false;
			this.SetGameMode();
			this.JustChangedMenuButton = false;
			this.JustChangedMenuButtonP2 = false;
			this.SetMenuScreen(TheBrain.MenuScreen.StartMenu);
			bool flag7 = ControlTypeDetectScript.controlDetectStatic != null;	
			if (flag7)
			{
				ControlTypeDetectScript.controlDetectStatic.HasSpawned2P = false;
				bool flag8 = ControlTypeDetectScript.controlDetectStatic._currentDS4 != null && ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.ps4;
				if (flag8)
				{
					ControlTypeDetectScript.controlDetectStatic._currentDS4.SetLightColor(0f, 0f, 0f, 0f);
				}
				bool isCoop = ControlTypeDetectScript.controlDetectStatic.isCoop;
				if (isCoop)
				{
					bool flag9 = ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4 != null && ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4;
					if (flag9)
					{
						ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4.SetLightColor(0f, 0f, 0f, 0f);
					}
					// The co-op lightbar is switched off before the co-op controllers are handed
					// back to P1.
					ControlTypeDetectScript.controlDetectStatic.UnSetCoopControllersUnSpawnCoopPlayerAndResetContsToP1();
				}
				ControlTypeDetectScript.controlDetectStatic.isCoop = false;
				bool flag10 = ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse;
				if (flag10)
				{
					EventSystem.current.SetSelectedGameObject(null, null);
					// The selection is cleared first so that selecting the button counts as a
					// change even when it was already selected. Gamepad and keyboard users then
					// get a highlighted button; mouse users get none.
					EventSystem.current.SetSelectedGameObject(this.SelectButtonFromNumber(this.CurrentSelectedMenuButton).gameObject, null);
				}
				else
				{
					EventSystem.current.SetSelectedGameObject(null, null);
				}
				// isCoop was set to false just above, so this branch never runs within this
				// method.
				bool isCoop2 = ControlTypeDetectScript.controlDetectStatic.isCoop;
				if (isCoop2)
				{
					ControlTypeDetectScript.controlDetectStatic.UnSetCoopControllersAndResetContsToP1();
				}
			}
			// This is reset only after the button at the previous index has been selected, so that
			// index is used on this enable and the next enable starts from 0.
			this.CurrentSelectedMenuButton = 0;
		}
	}
}
