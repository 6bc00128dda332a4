/*
 * Drives the ship-select screen of the start menu for one or two players. It shows the chosen
 * ship's picture, name, cost and lock state, fills a stats panel from that ship's settings, and
 * runs the ready flow. SetUpShip reads the selected index (P1Ship or P2Ship) from TheBrain.control
 * and ends by calling SetUpShipStats for the same player, so the picture and the stats stay in
 * step. Player1Ready and Player2Ready set flags that CheckIfReady tests. When every needed player
 * is ready, a three-second real-time countdown saves the game and starts loading the level, and
 * either NotReady method cancels it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using Rewired.Integration.UnityUI;
using Rewired;
using System.Diagnostics;
using UnityEngine.SceneManagement;
using System.Collections;

using Debug = UnityEngine.Debug;

namespace TelraVan
{
    public partial class BasicMenuScript : MonoBehaviour 
    {
		/// <summary>
		/// Redraws one player's ship card from the current selection: false draws player 1, true
		/// draws player 2. The same index picks the scale, sprite, cost and unlock flag, so it must
		/// be valid for all of those lists.
		/// </summary>
		public void SetUpShip(bool isCoop)
		{
			if (!isCoop)
			{
				// X and Y get the same per-ship factor and Z stays 1, so the sprite keeps its
				// proportions; a factor of 1.5 gives scale (1.5, 1.5, 1).
				P1ShipImage.rectTransform.localScale = new Vector3(TheBrain.control.ShipImageScaleList[TheBrain.control.P1Ship], TheBrain.control.ShipImageScaleList[TheBrain.control.P1Ship], 1f);

                // Ship 0 is always shown as owned, whatever ShipUnlockedList or Credits hold.
                if (TheBrain.control.P1Ship == 0)
                {
					P1ShipImage.sprite = TheBrain.control.P1ShipList[0];
					P1ShipImage.color = Color.white;
					// ShipCostTMP is shared by both player branches, so it shows the cost of
					// whichever ship was drawn last.
					ShipCostTMP.text = TheBrain.control.ShipCostsList[TheBrain.control.P1Ship].ToString();
					P1ShipCost.SetActive(false);
					P1ShipNameTMP.text = GetShipNameForLanguage(false);
					P1BuyShip.SetActive(false);
					P1ShipLocked.SetActive(false);
                }
				else if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P1Ship])
                {
					P1ShipImage.sprite = TheBrain.control.P1ShipList[TheBrain.control.P1Ship];
					P1ShipImage.color = Color.white;
					ShipCostTMP.text = TheBrain.control.ShipCostsList[TheBrain.control.P1Ship].ToString();
					P1ShipCost.SetActive(false);
					P1ShipNameTMP.text = GetShipNameForLanguage(false);
					P1BuyShip.SetActive(false);
					P1ShipLocked.SetActive(false);
				}
				else if (TheBrain.control._dataToSave.Credits >= TheBrain.control.ShipCostsList[TheBrain.control.P1Ship])
				{
					// Locked but affordable: the ship is shown in full colour with its name, and
					// the cost, buy button and lock icon are all visible.
					P1ShipImage.sprite = TheBrain.control.P1ShipList[TheBrain.control.P1Ship];
					P1ShipImage.color = Color.white;
					ShipCostTMP.text = TheBrain.control.ShipCostsList[TheBrain.control.P1Ship].ToString();
					P1ShipCost.SetActive(true);
					P1ShipNameTMP.text = GetShipNameForLanguage(false);
					P1BuyShip.SetActive(true);
					P1ShipLocked.SetActive(true);
				}
                else
                {
					// Locked and not affordable: the sprite is tinted black so only its outline
					// shows, and the name is hidden behind "???". The cost and lock icon stay
					// visible, but there is no buy button.
					P1ShipImage.sprite = TheBrain.control.P1ShipList[TheBrain.control.P1Ship];
					P1ShipImage.color = Color.black;
					P1ShipNameTMP.text = "???";
					ShipCostTMP.text = TheBrain.control.ShipCostsList[TheBrain.control.P1Ship].ToString();
					P1ShipCost.SetActive(true);
					P1BuyShip.SetActive(false);
					P1ShipLocked.SetActive(true);
				}

                // The stats panel uses its own unlocked-or-affordable test, separate from the
                // branches above.
                SetUpShipStats(false);
			}
			else if(isCoop)
            {
				// Player 2 has only three states (ship 0, unlocked, locked) and never shows a buy
				// option or touches the cost and buy objects.
				P2ShipImage.rectTransform.localScale = new Vector3(TheBrain.control.ShipImageScaleList[TheBrain.control.P2Ship], TheBrain.control.ShipImageScaleList[TheBrain.control.P2Ship], 1f);

				if (TheBrain.control.P2Ship == 0)
				{
					P2ShipImage.sprite = TheBrain.control.P2ShipList[0];
					P2ShipImage.color = Color.white;
					ShipCostTMP.text = TheBrain.control.ShipCostsList[TheBrain.control.P2Ship].ToString();
					P2ShipNameTMP.text = GetShipNameForLanguage(true);
					P2ShipLocked.SetActive(false);
				}
				else if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P2Ship])
				{
					P2ShipImage.sprite = TheBrain.control.P2ShipList[TheBrain.control.P2Ship];
					P2ShipImage.color = Color.white;
					ShipCostTMP.text = TheBrain.control.ShipCostsList[TheBrain.control.P2Ship].ToString();
					P2ShipNameTMP.text = GetShipNameForLanguage(true);
					P2ShipLocked.SetActive(false);
				}
				else
				{
					// Any locked ship is drawn as a black silhouette for player 2, even if Credits
					// would cover its cost.
					P2ShipImage.sprite = TheBrain.control.P2ShipList[TheBrain.control.P2Ship];
					P2ShipImage.color = Color.black;
					P2ShipNameTMP.text = "???";
					ShipCostTMP.text = TheBrain.control.ShipCostsList[TheBrain.control.P2Ship].ToString();
					P2ShipLocked.SetActive(true);
				}

				SetUpShipStats(true);
			}
        }

		/// <summary>
		/// Fills one player's stats panel from the PlayerShipList entry at the selected index. If
		/// the ship does not qualify, a blank panel is shown instead.
		/// </summary>
		public void SetUpShipStats(bool isCoop)
        {
			if (!isCoop)
            {
				// Player 1 sees stats for an unlocked ship or for one the current Credits can buy,
				// which matches the full-colour cases in SetUpShip.
				if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P1Ship] || TheBrain.control._dataToSave.Credits >= TheBrain.control.ShipCostsList[TheBrain.control.P1Ship])
				{
					// The shield icon keeps its colour, and only its alpha changes: 1 when the
					// ship starts with a shield, 0.1 when it does not.
					if (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].HasShieldAtStart)
						P1StartShieldImage.color = new Color(P1StartShieldImage.color.r, P1StartShieldImage.color.g, P1StartShieldImage.color.b, 1f);
					else
						P1StartShieldImage.color = new Color(P1StartShieldImage.color.r, P1StartShieldImage.color.g, P1StartShieldImage.color.b, 0.1f);
					// The first StartBigBombs icons are drawn opaque and the rest at 0.3 alpha;
					// for example, 2 lights bombs 1 and 2 and dims bomb 3. Values outside 0–3
					// leave the alphas from the previous ship.
					switch (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].StartBigBombs)
					{
						case 0:
							P1Bomb1Image.color = new Color(P1Bomb1Image.color.r, P1Bomb1Image.color.g, P1Bomb1Image.color.b, 0.3f);
							P1Bomb2Image.color = new Color(P1Bomb2Image.color.r, P1Bomb2Image.color.g, P1Bomb2Image.color.b, 0.3f);
							P1Bomb3Image.color = new Color(P1Bomb3Image.color.r, P1Bomb3Image.color.g, P1Bomb3Image.color.b, 0.3f);
							break;
						case 1:
							P1Bomb1Image.color = new Color(P1Bomb1Image.color.r, P1Bomb1Image.color.g, P1Bomb1Image.color.b, 1f);
							P1Bomb2Image.color = new Color(P1Bomb2Image.color.r, P1Bomb2Image.color.g, P1Bomb2Image.color.b, 0.3f);
							P1Bomb3Image.color = new Color(P1Bomb3Image.color.r, P1Bomb3Image.color.g, P1Bomb3Image.color.b, 0.3f);
							break;
						case 2:
							P1Bomb1Image.color = new Color(P1Bomb1Image.color.r, P1Bomb1Image.color.g, P1Bomb1Image.color.b, 1f);
							P1Bomb2Image.color = new Color(P1Bomb2Image.color.r, P1Bomb2Image.color.g, P1Bomb2Image.color.b, 1f);
							P1Bomb3Image.color = new Color(P1Bomb3Image.color.r, P1Bomb3Image.color.g, P1Bomb3Image.color.b, 0.3f);
							break;
						case 3:
							P1Bomb1Image.color = new Color(P1Bomb1Image.color.r, P1Bomb1Image.color.g, P1Bomb1Image.color.b, 1f);
							P1Bomb2Image.color = new Color(P1Bomb2Image.color.r, P1Bomb2Image.color.g, P1Bomb2Image.color.b, 1f);
							P1Bomb3Image.color = new Color(P1Bomb3Image.color.r, P1Bomb3Image.color.g, P1Bomb3Image.color.b, 1f);
							break;
					}
					// MaxBigBombs sets how many icons exist at all. With Max 2 and Start 1, icons
					// 1 and 2 are shown, with only icon 1 opaque.
					switch (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxBigBombs)
					{
						case 0:
							P1Bomb1Image.gameObject.SetActive(false);
							P1Bomb2Image.gameObject.SetActive(false);
							P1Bomb3Image.gameObject.SetActive(false);
							break;
						case 1:
							P1Bomb1Image.gameObject.SetActive(true);
							P1Bomb2Image.gameObject.SetActive(false);
							P1Bomb3Image.gameObject.SetActive(false);
							break;
						case 2:
							P1Bomb1Image.gameObject.SetActive(true);
							P1Bomb2Image.gameObject.SetActive(true);
							P1Bomb3Image.gameObject.SetActive(false);
							break;
						case 3:
							P1Bomb1Image.gameObject.SetActive(true);
							P1Bomb2Image.gameObject.SetActive(true);
							P1Bomb3Image.gameObject.SetActive(true);
							break;
					}
					// The leading space in the text is kept for layout, and the same pattern is
					// used for fuel and ammo.
					P1GunsTMP.text = " " + TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].GunLevel.ToString();
					// Level 1 shows only the first turret object and level 2 shows only the
					// second, so the two are never active together. Other levels leave both as
					// they were.
					switch (TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].TurretLevel)
					{
						case 0:
							P1Turret1GO.SetActive(false);
							P1Turret2GO.SetActive(false);
							break;
						case 1:
							P1Turret1GO.SetActive(true);
							P1Turret2GO.SetActive(false);
							break;
						case 2:
							P1Turret1GO.SetActive(false);
							P1Turret2GO.SetActive(true);
							break;
					}
					P1MaxFuelStatTMP.text = " " + TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxFuel.ToString();
					P1MaxAmmoStatTMP.text = " " + TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MaxAmmo.ToString();
					// Each bar is the ship's value divided by a menu-wide maximum held by
					// TheBrain.control; a speed of 6 against a MaxSpeed of 12 fills half the bar.
					P1SpeedFill.fillAmount = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].MoveForwardSpeed / TheBrain.control.MaxSpeed;
					P1BoostFill.fillAmount = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].FastMoveForwardSpeed / TheBrain.control.MaxBoost;
					// Brake is measured as the distance of SlowMoveForwardSpeed from 4. A value of
					// 1 gives 3 / MaxBrake, so a lower slow speed shows as a longer brake bar.
					P1BrakeFill.fillAmount = Mathf.Abs(TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].SlowMoveForwardSpeed - 4f) / TheBrain.control.MaxBrake;
					P1AccelFill.fillAmount = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].Acceleration / TheBrain.control.MaxAccel;
					P1HandlingFill.fillAmount = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].RotationSpeed / TheBrain.control.MaxHandling;
					P1MagnetFill.fillAmount = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].CollectableDistance / TheBrain.control.MaxMagnet;
					// Fire rate is measured as the distance of NextShotTimerMax from 1, so a 0.25
					// timer gives 0.75 / MaxFireRate and shorter timers below 1 fill more.
					// Image.fillAmount clamps any result to the 0–1 range.
					P1FireRateFill.fillAmount = Mathf.Abs(TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].NextShotTimerMax - 1f) / TheBrain.control.MaxFireRate;
					P1WeaponTimeFill.fillAmount = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].UsingPowerUpGunTimerMax / TheBrain.control.MaxWeaponTime;

					// The full panel and the blank panel are switched as a pair, so exactly one of
					// them is visible after every call.
					P1ShipStatspanelGO.SetActive(true);
					P1ShipStatsBlankPanelGO.SetActive(false);
				}
				else
				{
					P1ShipStatspanelGO.SetActive(false);
					P1ShipStatsBlankPanelGO.SetActive(true);
				}

			}
			else
            {
				// Player 2 sees stats only for unlocked ships, so an affordable locked ship, or
				// ship 0 when it is not marked unlocked, shows the blank panel.
				if (TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P2Ship])
				{
					if (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].HasShieldAtStart)
						P2StartShieldImage.color = new Color(P2StartShieldImage.color.r, P2StartShieldImage.color.g, P2StartShieldImage.color.b, 1f);
					else
						P2StartShieldImage.color = new Color(P2StartShieldImage.color.r, P2StartShieldImage.color.g, P2StartShieldImage.color.b, 0.1f);
					switch (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].StartBigBombs)
					{
						case 0:
							P2Bomb1Image.color = new Color(P2Bomb1Image.color.r, P2Bomb1Image.color.g, P2Bomb1Image.color.b, 0.3f);
							P2Bomb2Image.color = new Color(P2Bomb2Image.color.r, P2Bomb2Image.color.g, P2Bomb2Image.color.b, 0.3f);
							P2Bomb3Image.color = new Color(P2Bomb3Image.color.r, P2Bomb3Image.color.g, P2Bomb3Image.color.b, 0.3f);
							break;
						case 1:
							P2Bomb1Image.color = new Color(P2Bomb1Image.color.r, P2Bomb1Image.color.g, P2Bomb1Image.color.b, 1f);
							P2Bomb2Image.color = new Color(P2Bomb2Image.color.r, P2Bomb2Image.color.g, P2Bomb2Image.color.b, 0.3f);
							P2Bomb3Image.color = new Color(P2Bomb3Image.color.r, P2Bomb3Image.color.g, P2Bomb3Image.color.b, 0.3f);
							break;
						case 2:
							P2Bomb1Image.color = new Color(P2Bomb1Image.color.r, P2Bomb1Image.color.g, P2Bomb1Image.color.b, 1f);
							P2Bomb2Image.color = new Color(P2Bomb2Image.color.r, P2Bomb2Image.color.g, P2Bomb2Image.color.b, 1f);
							P2Bomb3Image.color = new Color(P2Bomb3Image.color.r, P2Bomb3Image.color.g, P2Bomb3Image.color.b, 0.3f);
							break;
						case 3:
							P2Bomb1Image.color = new Color(P2Bomb1Image.color.r, P2Bomb1Image.color.g, P2Bomb1Image.color.b, 1f);
							P2Bomb2Image.color = new Color(P2Bomb2Image.color.r, P2Bomb2Image.color.g, P2Bomb2Image.color.b, 1f);
							P2Bomb3Image.color = new Color(P2Bomb3Image.color.r, P2Bomb3Image.color.g, P2Bomb3Image.color.b, 1f);
							break;
					}
					switch (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxBigBombs)
					{
						case 0:
							P2Bomb1Image.gameObject.SetActive(false);
							P2Bomb2Image.gameObject.SetActive(false);
							P2Bomb3Image.gameObject.SetActive(false);
							break;
						case 1:
							P2Bomb1Image.gameObject.SetActive(true);
							P2Bomb2Image.gameObject.SetActive(false);
							P2Bomb3Image.gameObject.SetActive(false);
							break;
						case 2:
							P2Bomb1Image.gameObject.SetActive(true);
							P2Bomb2Image.gameObject.SetActive(true);
							P2Bomb3Image.gameObject.SetActive(false);
							break;
						case 3:
							P2Bomb1Image.gameObject.SetActive(true);
							P2Bomb2Image.gameObject.SetActive(true);
							P2Bomb3Image.gameObject.SetActive(true);
							break;
					}
					P2GunsTMP.text = " " + TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].GunLevel.ToString();
					switch (TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].TurretLevel)
					{
						case 0:
							P2Turret1GO.SetActive(false);
							P2Turret2GO.SetActive(false);
							break;
						case 1:
							P2Turret1GO.SetActive(true);
							P2Turret2GO.SetActive(false);
							break;
						case 2:
							P2Turret1GO.SetActive(false);
							P2Turret2GO.SetActive(true);
							break;
					}
					P2MaxFuelStatTMP.text = " " + TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxFuel.ToString();
					P2MaxAmmoStatTMP.text = " " + TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MaxAmmo.ToString();
					P2SpeedFill.fillAmount = TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].MoveForwardSpeed / TheBrain.control.MaxSpeed;
					P2BoostFill.fillAmount = TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].FastMoveForwardSpeed / TheBrain.control.MaxBoost;
					// Same brake mapping as player 1: |SlowMoveForwardSpeed − 4| / MaxBrake.
					P2BrakeFill.fillAmount = Mathf.Abs(TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].SlowMoveForwardSpeed - 4f) / TheBrain.control.MaxBrake;
					P2AccelFill.fillAmount = TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].Acceleration / TheBrain.control.MaxAccel;
					P2HandlingFill.fillAmount = TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].RotationSpeed / TheBrain.control.MaxHandling;
					P2MagnetFill.fillAmount = TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].CollectableDistance / TheBrain.control.MaxMagnet;
					// Same fire-rate mapping as player 1: |NextShotTimerMax − 1| / MaxFireRate.
					P2FireRateFill.fillAmount = Mathf.Abs(TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].NextShotTimerMax - 1f) / TheBrain.control.MaxFireRate;
					P2WeaponTimeFill.fillAmount = TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship].UsingPowerUpGunTimerMax / TheBrain.control.MaxWeaponTime;

					P2ShipStatspanelGO.SetActive(true);
					P2ShipStatsBlankPanelGO.SetActive(false);
				}
				else
                {
					P2ShipStatspanelGO.SetActive(false);
					P2ShipStatsBlankPanelGO.SetActive(true);
				}
			}
		}

		/// <summary>
		/// Marks player 1 as ready, changes the back label to the localized not-ready text,
		/// switches on the player's ray blocker and then tests whether the countdown can start.
		/// </summary>
		public void Player1Ready()
        {
			// The unlock check runs before the ready flag is set, so it sees the selection as it
			// was.
			CheckIfCurrentShipUnlocked(false);
			P1Ready = true;
			P1CentreTMP.text = "P1";
			P1BackTMP.text = " " + TheBrain.control.CurrentLanguageStringHolder.NotReady;
			P1RayBlockerGO.SetActive(true);

			// Setting P1Ready must come first, because CheckIfReady reads it.
			CheckIfReady();
		}

		/// <summary>
		/// Player 2's version shows a separate not-ready object instead of relabelling a button.
		/// </summary>
		public void Player2Ready()
        {
			P2Ready = true;
			P2CentreTMP.text = "P2";
			P2NotReadyGO.SetActive(true);
			P2RayBlockerGO.SetActive(true);

			CheckIfReady();
		}

		/// <summary>
		/// Starts the countdown only when every player in the current mode is ready. Solo needs
		/// only P1Ready, and co-op needs both flags.
		/// </summary>
		public void CheckIfReady()
        {
			// The mode comes from ControlTypeDetectScript, not from the ship index fields.
			if (!ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
				if (P1Ready)
					StartReadyCountDown();
			}
			else if(P1Ready && P2Ready)
            {
				StartReadyCountDown();
			}
		}

		/// <summary>
		/// Reverses Player1Ready: it clears the flag and centre text, restores the back label,
		/// switches off the ray blocker and cancels any running countdown.
		/// </summary>
		public void Player1NotReady()
        {
			P1Ready = false;
			P1CentreTMP.text = "";
			P1BackTMP.text = " " + TheBrain.control.CurrentLanguageStringHolder.Back;
			P1RayBlockerGO.SetActive(false);

			StopReadyCountDown();
		}

		/// <summary>
		/// Reverses Player2Ready, then restores focus according to the co-op player's controller
		/// type.
		/// </summary>
		public void Player2NotReady()
        {
			P2Ready = false;
			P2CentreTMP.text = "";
			P2NotReadyGO.SetActive(false);
			P2RayBlockerGO.SetActive(false);
            // For a non-mouse controller, the ready button's animator is set back to its
            // highlighted look. For a mouse, the P2 buttons are made interactable again and the
            // EventSystem selection is cleared instead.
            if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType != ControlTypeDetectScript.CurrentControllerType.mouse)
            {
				P2ReadySSBSc.ThisAnimator.SetTrigger("Highlighted");
			}
            else
            {
				P2ShipButton.interactable = true;
				P2ReadyButton.interactable = true;
				EventSystem.current.SetSelectedGameObject(null);
			}

			// Cancelling here means one player backing out stops the countdown for both.
			StopReadyCountDown();
		}

		/// <summary>
		/// Launches the countdown coroutine, and StopReadyCountDown is the way it is cancelled.
		/// </summary>
		public void StartReadyCountDown()
		{
			StopCoroutine(StartReadyCountDownCo());
			StartCoroutine(StartReadyCountDownCo());
		}

		/// <summary>
		/// Ticks 3, 2, 1 with a beep on each second, then locks the menu, saves the game and starts
		/// loading the level.
		/// </summary>
		IEnumerator StartReadyCountDownCo()
		{
			// Music is paused for the whole countdown.
			MusicControllerScript.musicControl.PauseMusic = true;

			// The last-used ships are written into the save data before SaveTelraVanGame at the end
			// of the countdown, so the saved file records the ships the level starts with.
			TheBrain.control._dataToSave.LastUsedP1Ship = TheBrain.control.P1Ship;
			TheBrain.control._dataToSave.LastUsedP2Ship = TheBrain.control.P2Ship;

			// Each number is shown before its beep and before the one-second wait, so "3" appears
			// at once and the load starts about three seconds later.
			CountDownTMP.text = "3";
			TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.BeepTimerAC, transform, 0.8f, TheBrain.control.MidVol);
			// Real-time waits keep the countdown running at the same pace even if Time.timeScale
			// has been changed.
			yield return new WaitForSecondsRealtime(1f);
			CountDownTMP.text = "2";
			TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.BeepTimerAC, transform, 0.8f, TheBrain.control.MidVol);
			yield return new WaitForSecondsRealtime(1f);
			CountDownTMP.text = "1";
			TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.BeepTimerAC, transform, 0.8f, TheBrain.control.MidVol);
			yield return new WaitForSecondsRealtime(1f);

			// The final beep passes 1.2f where the ticks pass 0.8f.
			TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.BeepTimerAC, transform, 1.2f, TheBrain.control.MidVol);

			// The arrow cursor is restored and both ray blockers are switched on before the load
			// starts, whatever each player's ready state was.
			Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
			P1RayBlockerGO.SetActive(true);
			P2RayBlockerGO.SetActive(true);
			// The save happens after the last-used ships were written at the top of the coroutine,
			// so the save includes them.
			LongTermMemory.longTermMemory.SaveTelraVanGame();
			TheBrain.control.LoadingInfoPanel.SetActive(true);

			// Which scene loads is decided by TheBrain.control from the current game mode.
			TheBrain.control.StartALevelASync(TheBrain.control.SceneNumberFromGameMode(), LongTermMemory.longTermMemory.ASOPublic);

		}

		/// <summary>
		/// Cancels the countdown and clears its digit.
		/// </summary>
		public void StopReadyCountDown()
		{
			// StopAllCoroutines stops every coroutine started by this MonoBehaviour, not only the
			// countdown.
			StopAllCoroutines();
			CountDownTMP.text = "";

		}

		/// <summary>
		/// Player 2's selector has two buttons, ship and ready, and this pair of methods switches
		/// both together.
		/// </summary>
		public void MakeP2ShipSelectorCoopButtonsInteractable()
		{
			P2ShipButton.interactable = true;
			P2ReadyButton.interactable = true;
		}

		public void MakeP2ShipSelectorCoopButtonsNotInteractable()
		{
			P2ShipButton.interactable = false;
			P2ReadyButton.interactable = false;
		}

		/// <summary>
		/// Player 1's selector also includes the mode button, so all three are switched together.
		/// </summary>
		public void MakeP1ShipSelectorCoopButtonsInteractable()
		{
			P1ShipButton.interactable = true;
			P1ModeButton.interactable = true;
			P1ReadyButton.interactable = true;
		}

		public void MakeP1ShipSelectorCoopButtonsNotInteractable()
		{
			P1ShipButton.interactable = false;
			P1ModeButton.interactable = false;
			P1ReadyButton.interactable = false;
		}

	}
}
