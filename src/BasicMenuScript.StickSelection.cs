/*
 * Moves menu focus for stick and keyboard input across the main menu buttons and the two players'
 * ship-select columns, and switches which menu screen is shown. Each move method turns an index
 * into a button through a lookup method, clears and then sets the EventSystem selection, and
 * raises a per-player flag that blocks further moves until a realtime delay coroutine clears it.
 * When the mouse was the last controller used, the P1 and main-menu moves keep the index and only
 * re-select the stored button. P1 and P2 keep separate indices, flags and coroutines, so both
 * players can move at the same time.
 */
using System;
using System.Collections.Generic;
using static TelraVan.TheBrain;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using System.Collections;
using Steamworks;



namespace TelraVan
{
    public partial class BasicMenuScript : MonoBehaviour
    {

        /// <summary>
        /// Defaults to the General page of the Options and Progress screens.
        /// </summary>
        public ProgressOptionsScreenType CurrentOptionsScreen = ProgressOptionsScreenType.General; //Options and Progress Button Display

        /// <summary>
        /// TextMeshPro rich-text prefixes that each render a centered red line; the trailing
        /// newline makes any text after it start on a new line.
        /// </summary>
        public string CoopString = "<align=center><color=red>(1P & 2P LOCAL COOP)</color></align>\n"; //for Menu Star Button in Competitive
        public string Comp2POnlyString = "<align=center><color=red>(COMPETITIVE LOCAL 2P ONLY)</color></align>\n"; //for Menu Star Button in Competitive

        public List<Button> FlagLanguageButtonsList = new List<Button>();

        /// <summary>
        /// Seconds of unscaled real time that a move locks out further moves for the same player;
        /// at 0.3, a held stick steps at most about three times a second.
        /// </summary>
        public float MenuButtonTimeGap = 0.3f; //Anti-Lime-Light

        //Menu Buttons Selection
        private void P1ShipSelectUp()
        {
            // With the mouse last used, the index is kept and the stored P1 button is only
            // selected again, so focus returns to where it was rather than moving.
            if (LastControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
            {
                if (!JustChangedMenuButton)
                {
                    control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1f, control.MidVol);
                    // Clearing the selection first makes the next SetSelectedGameObject a real
                    // change, so the button gets a fresh select event even if it was already
                    // selected.
                    EventSystem.current.SetSelectedGameObject(null, null);
                    EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP1ShipSelectorButton, false).gameObject, null);

                    // While this flag is true, every P1 ship move and main-menu move ignores
                    // input, because they all share it.
                    JustChangedMenuButton = true;
                    StopCoroutine(ChangeMenuButtonCo());
                    StartCoroutine(ChangeMenuButtonCo());
                }
            }
            else
            {
                // Index 0 is the ship button; an up push at 0 is ignored, so there is no
                // wrap-around.
                if (!JustChangedMenuButton && (CurrentSelectedP1ShipSelectorButton > 0))
                {
                    control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1f, control.MidVol);
                    CurrentSelectedP1ShipSelectorButton--;
                    EventSystem.current.SetSelectedGameObject(null, null);
                    EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP1ShipSelectorButton, false).gameObject, null);

                    JustChangedMenuButton = true;
                    StopCoroutine(ChangeMenuButtonCo());
                    StartCoroutine(ChangeMenuButtonCo());
                }
            }
        }
        private void P1ShipSelectDown()
        {
            if (LastControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
            {
                if (!JustChangedMenuButton)
                {
                    control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1f, control.MidVol);
                    EventSystem.current.SetSelectedGameObject(null, null);
                    EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP1ShipSelectorButton, false).gameObject, null);

                    JustChangedMenuButton = true;
                    StopCoroutine(ChangeMenuButtonCo());
                    StartCoroutine(ChangeMenuButtonCo());
                }
            }
            else
            {
                // Bound 2 matches the three P1 buttons in ShipSelButtonFromNumber. From 1 (mode),
                // a down push moves to 2 (ready); from 2, it does nothing.
                if (!JustChangedMenuButton && (CurrentSelectedP1ShipSelectorButton < 2))
                {
                    control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1f, control.MidVol);
                    CurrentSelectedP1ShipSelectorButton++;
                    EventSystem.current.SetSelectedGameObject(null, null);
                    EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP1ShipSelectorButton, false).gameObject, null);

                    JustChangedMenuButton = true;
                    StopCoroutine(ChangeMenuButtonCo());
                    StartCoroutine(ChangeMenuButtonCo());
                }
            }
        }
        private void P2ShipSelectUp()
        {
            // P2 has no mouse branch, so it always moves its index, and an up push at 0 is
            // ignored.
            if (!JustChangedMenuButtonP2 && (CurrentSelectedP2ShipSelectorButton > 0))
            {
                control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1f, control.MidVol);
                CurrentSelectedP2ShipSelectorButton--;
                EventSystem.current.SetSelectedGameObject(null, null);
                // The P2 index is looked up with isCoop true, so it picks from the P2 buttons.
                EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP2ShipSelectorButton, true).gameObject, null);

                // P2 uses its own flag and coroutine, so its lockout is independent of P1 and the
                // main menu.
                JustChangedMenuButtonP2 = true;
                StopCoroutine(ChangeMenuButtonP2Co());
                StartCoroutine(ChangeMenuButtonP2Co());
            }
        }
        /// <summary>
        /// Bound 1 covers the two P2 buttons, ship (0) and ready (1), because the P2 side of the
        /// lookup has no mode button.
        /// </summary>
        public void P2ShipSelectDown()
        {
            // This guard reads JustChangedMenuButtonP2, the flag the delay below sets,
            // so P2 moves are held back by the P2 delay flag.
            if (!JustChangedMenuButtonP2 && (CurrentSelectedP2ShipSelectorButton < 1))
            {
                control.ReleaseReusableAudioSourceInStartMenu(control.ButtonSelectedAudioClip, transform, 1f, control.MidVol);
                CurrentSelectedP2ShipSelectorButton++;
                EventSystem.current.SetSelectedGameObject(null, null);
                EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP2ShipSelectorButton, true).gameObject, null);

                JustChangedMenuButtonP2 = true;
                StopCoroutine(ChangeMenuButtonP2Co());
                StartCoroutine(ChangeMenuButtonP2Co());
            }
        }

        /// <summary>
        /// With isCoop false, 0, 1 and 2 give the P1 ship, mode and ready buttons. With isCoop
        /// true, 0 and 1 give the P2 ship and ready buttons. Any other number leaves the result
        /// null.
        /// </summary>
        public Button ShipSelButtonFromNumber(int number, bool isCoop) //For Menu Selection with Stick pushes
        {
            Button returnButton = null;
            if (!isCoop)
            {
                switch (number)
                {
                    case 0:
                        returnButton = P1ShipButton;
                        break;
                    case 1:
                        returnButton = P1ModeButton;
                        break;
                    case 2:
                        returnButton = P1ReadyButton;
                        break;
                }
            }
            else
            {
                switch (number)
                {
                    case 0:
                        returnButton = P2ShipButton;
                        break;
                    case 1:
                        returnButton = P2ReadyButton;
                        break;
                }
            }
            return returnButton;
        }

        /// <summary>
        /// Same pattern as the P1 ship moves, applied to the four main-menu buttons, but no select
        /// sound is played.
        /// </summary>
        private void SelectButtonUp()
        {
            if (LastControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
            {
                if (!JustChangedMenuButton)
                {
                    EventSystem.current.SetSelectedGameObject(null, null);
                    EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject, null);

                    JustChangedMenuButton = true;
                    StopCoroutine(ChangeMenuButtonCo());
                    StartCoroutine(ChangeMenuButtonCo());
                }
            }
            else
            {
                if (!JustChangedMenuButton && (CurrentSelectedMenuButton > 0))
                {
                    CurrentSelectedMenuButton--;
                    EventSystem.current.SetSelectedGameObject(null, null);
                    EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject, null);

                    JustChangedMenuButton = true;
                    StopCoroutine(ChangeMenuButtonCo());
                    StartCoroutine(ChangeMenuButtonCo());
                }
            }
        }
        public void SelectButtonDown() //For Menu Selection with Stick pushes
        {
            if (LastControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
            {
                if (!JustChangedMenuButton)
                {
                    EventSystem.current.SetSelectedGameObject(null, null);
                    EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject, null);

                    JustChangedMenuButton = true;
                    StopCoroutine(ChangeMenuButtonCo());
                    StartCoroutine(ChangeMenuButtonCo());
                }
            }
            else
            {
                // Bound 3 stops at the quit button. The lookup also lists cases 4 and 5, but they
                // return null and these moves never reach them.
                if (!JustChangedMenuButton && (CurrentSelectedMenuButton < 3))
                {
                    CurrentSelectedMenuButton++;
                    EventSystem.current.SetSelectedGameObject(null, null);
                    EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject, null);

                    JustChangedMenuButton = true;
                    StopCoroutine(ChangeMenuButtonCo());
                    StartCoroutine(ChangeMenuButtonCo());
                }
            }
        }
        /// <summary>
        /// Clears the shared flag after MenuButtonTimeGap seconds of real time, so the lockout
        /// still ends when Time.timeScale is zero.
        /// </summary>
        public IEnumerator ChangeMenuButtonCo()
        {
            yield return new WaitForSecondsRealtime(MenuButtonTimeGap);
            JustChangedMenuButton = false;
        }
        /// <summary>
        /// P2 counterpart of ChangeMenuButtonCo; it clears only the P2 flag.
        /// </summary>
        private IEnumerator ChangeMenuButtonP2Co()
        {
            yield return new WaitForSecondsRealtime(MenuButtonTimeGap);
            JustChangedMenuButtonP2 = false;
        }
        /// <summary>
        /// Index order 0 play, 1 stats, 2 options, 3 quit is the order the stick steps through.
        /// Numbers 4, 5 and any others return null.
        /// </summary>
        public Button SelectButtonFromNumber(int number) //For Menu Selection with Stick pushes
        {
            Button returnButton = null;
            switch (number)
            {
                case 0:
                    returnButton = PlayButton;
                    break;
                case 1:
                    returnButton = StatsButton;
                    break;
                case 2:
                    returnButton = OptionsButton;
                    break;
                case 3:
                    returnButton = QuitButton;
                    break;
                case 4:
                    break;
                case 5:
                    break;
            }
            return returnButton;
        }
        /// <summary>
        /// Re-enables the four main buttons. Only when control reports the Steam build does it also
        /// enable the leaderboards button and move the Steam panel.
        /// </summary>
        public void MakeMenuButtonsInteractable()
        {
            PlayButton.interactable = true;
            StatsButton.interactable = true;
            OptionsButton.interactable = true;
            QuitButton.interactable = true;

            if (control.IsSteamVersion)
            {
                SteamLeaderboardsButton.interactable = true;
                // The panel is shown by copying the position of the on-screen anchor transform,
                // not by activating it.
                control.SteamPanelOnMenuScript.transform.position = (control.SteamPanelOnScreenTrans.position);
            }
            
        }
        /// <summary>
        /// Mirror of MakeMenuButtonsInteractable. In the Steam build, the panel is moved to the
        /// off-screen anchor rather than deactivated.
        /// </summary>
        public void MakeMenuButtonsNotInteractable()
        {
            PlayButton.interactable = false;
            StatsButton.interactable = false;
            OptionsButton.interactable = false;
            QuitButton.interactable = false;

            if (control.IsSteamVersion)
            {
                SteamLeaderboardsButton.interactable = false;
                control.SteamPanelOnMenuScript.transform.position = (control.SteamPanelOffScreenTrans.position);
            }

        }

        /// <summary>
        /// Only ChooseShips turns the ship-select panel on; every other case turns it off before
        /// recording the new screen.
        /// </summary>
        private void SetMenuScreen(MenuScreen menuScreen)
        {
            switch (menuScreen)
            {
                case MenuScreen.StartMenu:
                    ShipSelectScreen.SetActive(false);
                    CurrentMenuScreen = MenuScreen.StartMenu;
                    break;
                case MenuScreen.ChooseShips:
                    ShipSelectScreen.SetActive(true);
                    CurrentMenuScreen = MenuScreen.ChooseShips;
                    break;
                case MenuScreen.Options:
                    ShipSelectScreen.SetActive(false);
                    CurrentMenuScreen = MenuScreen.Options;
                    break;
                case MenuScreen.Progress:
                    ShipSelectScreen.SetActive(false);
                    CurrentMenuScreen = MenuScreen.Progress;
                    break;
                // Unhandled values fall back to StartMenu, so CurrentMenuScreen is left as one of
                // the four handled screens.
                default:
                    ShipSelectScreen.SetActive(false);
                    CurrentMenuScreen = MenuScreen.StartMenu;
                    break;
            }

            
        }
    }
}
