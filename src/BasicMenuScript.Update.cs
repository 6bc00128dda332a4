/*
 * Drives the whole menu scene from one per-frame method. Input from Rewired players is read and
 * routed by CurrentMenuScreen to the start menu, ship selection, the progress pages or the options
 * pages. Player 1's cursor lives in the Unity EventSystem selection plus remembered indices such
 * as CurrentSelectedMenuButton. Rows without a selectable object, and all of player 2's cursor,
 * are shown through Animator bools and triggers. Value changes are paced by the
 * JustChangedMenuButton and JustChangedMenuButtonP2 flags, restarted through ChangeMenuButtonCo
 * and ChangeMenuButtonP2Co. Leaving a screen saves when NeedsToSave is set, swaps panels and sets
 * CurrentMenuScreen, and the final statements record LastControllerType so the next frame can spot
 * a mouse or pad switch.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using TMPro;
using Rewired;
using UnityEngine.UI;
using Rewired.UI.ControlMapper;
using Steamworks;

namespace TelraVan
{
    public partial class BasicMenuScript : MonoBehaviour
    {
        /// <summary>
        /// Every branch dereferences ControlTypeDetectScript.controlDetectStatic and its
        /// CurrentActivePlayer without a null check, and while co-op is on the ship-selection
        /// branch also dereferences CurrentActiveCoopPlayer. These must therefore be set up before
        /// this component starts updating. TheBrain.control, EventSystem.current and the panels,
        /// buttons and Animators referenced here are used the same way; ThisCM and the co-op DS4
        /// reference are the only ones tested for null.
        /// </summary>
        private void Update()
        {
            // Runs every frame and handles only the screen named by CurrentMenuScreen. Branches
            // that switch screens set it to StartMenu, and the new screen's handling starts on the
            // next frame.
            if (CurrentMenuScreen == TheBrain.MenuScreen.StartMenu)
            {
                // While the intro panel or the leaderboard panel is open, the start menu ignores
                // navigation and only Cancel is handled. See the else branch below.
                if (!IntroUIScreen.activeSelf && !TheBrain.control.SteamLBScreenGO.activeSelf)
                {
                    // The language (flag) screen takes the same inputs as the start menu, so the
                    // two are kept mutually exclusive here.
                    if (!LanguageScreen.activeSelf)
                    {
                        // This is a snapshot taken before any input is read, not the live panel
                        // state. If Yes or No closes the panel during this frame,
                        // QuitPanelGO.activeSelf already reads false when the Select block further
                        // down runs. Without the snapshot, the same press would also fire the menu
                        // button at CurrentSelectedMenuButton.
                        bool quitPanelWasOpen = QuitPanelGO.activeSelf;
                        // Leaving the mouse for a pad or keyboard: restore the highlight on the
                        // remembered menu button so there is a visible cursor again.
                        if (LastControllerType == ControlTypeDetectScript.CurrentControllerType.mouse 
                            && ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            // Clearing first makes the following select a real change. The
                            // EventSystem ignores selecting the object that is already selected,
                            // so its highlight would not refresh.
                            EventSystem.current.SetSelectedGameObject(null);
                            // CurrentSelectedMenuButton is not changed by the mouse branches in
                            // this method, so the highlight returns to the button the pad or
                            // keyboard last had. The result of SelectButtonFromNumber is
                            // dereferenced through .gameObject at once, so the index must map to a
                            // button.
                            EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                        }
                        else
                        if (LastControllerType != ControlTypeDetectScript.CurrentControllerType.mouse 
                            && ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            // Switching to the mouse drops the pad or keyboard highlight so it
                            // does not compete with pointer hover.
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(null);
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            // A deflection of 0.2 on the axis is the dead zone. Smaller stick
                            // drift does not move the cursor.
                            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                            {
                                // This block sets no throttle flag and reads the axis every frame
                                // the stick is held, so how often a held stick repeats is up to
                                // SelectButtonDown and SelectButtonUp. A negative value is a push
                                // down and a positive value a push up, and else-if limits it to
                                // one move per frame.
                                SelectButtonDown();
                            }
                            else
                            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                            {
                                SelectButtonUp();
                            }
                            // While the quit confirmation is open, left and right move between Yes
                            // and No, and up and down still run above.
                            if (QuitPanelGO.activeSelf)
                            {
                                // Left only acts when No is selected and right only when Yes is
                                // selected. Holding the stick therefore cannot bounce back and
                                // forth.
                                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.2f)
                                {
                                    // Left only moves from No to Yes, so Yes is the left-hand
                                    // button of the pair. Because the test compares against No, a
                                    // push while some other object holds the selection, such as a
                                    // menu button behind the panel, does nothing here.
                                    if (EventSystem.current.currentSelectedGameObject == QuitPanelNoButton.gameObject)
                                    {

                                        EventSystem.current.SetSelectedGameObject(null);
                                        // The selection sound sits inside the No test, so it only
                                        // plays when the selection really moves. A push that the
                                        // guard blocks stays silent.
                                        EventSystem.current.SetSelectedGameObject(QuitPanelYesButton.gameObject);TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                                    }
                                }
                                else 
                                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.2f)
                                {
                                    // This mirrors the left case: right moves from Yes to No, and
                                    // it is silent when No is already selected or when neither
                                    // button holds the selection.
                                    if (EventSystem.current.currentSelectedGameObject == QuitPanelYesButton.gameObject)
                                    {

                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(QuitPanelNoButton.gameObject);TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);
                                    }
                                }
                                // Select is read here for the Yes or No button. The Select block
                                // further down is skipped in a frame where the panel was open.
                                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                                {
                                    // Select acts on the exact EventSystem selection, not on a
                                    // stored index. When the selection is empty, the recovery
                                    // block further down puts it back on the menu button at
                                    // CurrentSelectedMenuButton, not on Yes or No.
                                    if (EventSystem.current.currentSelectedGameObject == QuitPanelNoButton.gameObject)
                                    {TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                                        // The sound is chosen per button, cancel for No and
                                        // pressed for Yes. The button's own
                                        // QuitYesNoButtonScript.OnClick does the work, so a pad
                                        // press and a pointer click on the same button take the
                                        // same path.
                                        QuitPanelNoButton.GetComponent<QuitYesNoButtonScript>().OnClick();
                                    }
                                    else
                                    if (EventSystem.current.currentSelectedGameObject == QuitPanelYesButton.gameObject)
                                    {TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                        QuitPanelYesButton.GetComponent<QuitYesNoButtonScript>().OnClick();
                                    }
                                }
                                // The audio mixer snapshot is returned to the unpaused state
                                // before the panel closes.
                                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel") && QuitPanelGO.activeSelf)
                                {TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                                    // TransitionTo takes a blend time in seconds, so 0.02 makes
                                    // the switch to the unpaused snapshot nearly instant.
                                    TheBrain.control.UnpausedSnapshot.TransitionTo(0.02f);
                                    // The activeSelf test on Cancel matters when Select and Cancel
                                    // land in the same frame. If No's OnClick above already closed
                                    // the panel, DontQuit is not run a second time.
                                    DontQuit();
                                }
                            }
                            else
                            {
                                // These shortcuts open the intro panel or leaderboard panel only
                                // when the quit panel is closed. Menu buttons are made
                                // non-interactable so pointer clicks cannot act behind the panel.
                                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Bomb"))
                                {
                                    // Once IntroUIScreen is active, the outer test on the next
                                    // frame sends all start-menu input to the Cancel-only branch,
                                    // so navigation stops until Cancel closes the panel. Bomb and
                                    // LeftUse are Rewired action names, and in this method they
                                    // act as panel shortcuts only on the start menu.
                                    IntroUIScreen.SetActive(true);TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                    MakeMenuButtonsNotInteractable();
                                }
                                // This test is not chained to the Bomb test, so pressing both in
                                // one frame opens both overlays. The Cancel branch closes both
                                // together, so the screen returns to a single state either way.
                                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("LeftUse"))
                                {
                                    TheBrain.control.SteamLBScreenGO.SetActive(true);TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                    MakeMenuButtonsNotInteractable();
                                }
                            }
                        }

                        // Recovers from a lost selection, for example after a click on empty
                        // space, whenever a pad or keyboard is in use. Without it, Select and the
                        // arrows would have no target.
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse && EventSystem.current.currentSelectedGameObject == null)
                        {

                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                        }
                            // The switch reads CurrentSelectedMenuButton, not
                            // currentSelectedGameObject, so Select fires the remembered button
                            // even if the EventSystem selection is somewhere else. This test also
                            // has no controller-type check, so Select is read here while the mouse
                            // is active too.
                            if (!quitPanelWasOpen && ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                        {
                            // The indices are fixed: 0 Play, 1 Progress, 2 Options, 3 Quit. The
                            // same numbers are used when returning from each sub-screen, for
                            // example 1 after Progress and 2 after Options.
                            switch (CurrentSelectedMenuButton)
                            {
                                case 0: //Play
// Each case plays the pressed sound and then calls the button's MenuButtonScript.OnClick, the same
// handler a pointer click uses. This switch never changes CurrentMenuScreen itself, so any screen
// change comes from OnClick.
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                    PlayButton.GetComponent<MenuButtonScript>().OnClick();
                                    break;
                                case 1: //Progress
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                    StatsButton.GetComponent<MenuButtonScript>().OnClick();
                                    break;
                                case 2: //Options
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                    OptionsButton.GetComponent<MenuButtonScript>().OnClick();
                                    break;
                                case 3: //Quit
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                    QuitButton.GetComponent<MenuButtonScript>().OnClick();
                                    break;
                                // An index outside 0 to 3 reaches default, and Select does
                                // nothing.
                                default:
                                    break;
                            }

                        }
                    }
                    else
                    {
                        // On the language screen, the first push in any direction only selects the
                        // current flag when nothing is selected. Later pushes move between flags.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                        {
                            // This screen sets no throttle flag in this method, so how fast a held
                            // stick moves between flags is left to the MoveFlagMenuButtons methods
                            // and SelectCurrentFlagMenuButton.
                            if (EventSystem.current.currentSelectedGameObject == null)
                                SelectCurrentFlagMenuButton();
                            else
                                MoveFlagMenuButtonsDown();
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                        {
                            if (EventSystem.current.currentSelectedGameObject == null)
                                SelectCurrentFlagMenuButton();
                            else
                                MoveFlagMenuButtonsUp();
                        }
                        // Horizontal is tested separately from vertical, so a diagonal push is
                        // handled on both axes in the same frame: one vertical step and one
                        // horizontal step.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.2f)
                        {
                            if (EventSystem.current.currentSelectedGameObject == null)
                                SelectCurrentFlagMenuButton();
                            else
                                MoveFlagMenuButtonsLeft();
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.2f)
                        {
                            if (EventSystem.current.currentSelectedGameObject == null)
                                SelectCurrentFlagMenuButton();
                            else
                                MoveFlagMenuButtonsRight();
                        }
                        
                        // Select clicks the flag at CurrentSelectedFlagLanguageButton whatever the
                        // EventSystem holds, even when nothing is selected. The index, not the
                        // highlight, decides which language is picked, and this screen has no
                        // controller-type check, so Select is read with the mouse active as well.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                        {
                            // CurrentSelectedFlagLanguageButton indexes FlagLanguageButtonsList
                            // directly, so it must stay within the list bounds.
                            FlagLanguageButtonsList[CurrentSelectedFlagLanguageButton].gameObject.GetComponent<FlagButtonScript>().OnClick();
                        }
                    }
                }
                else
                {
                    // Cancel closes whichever overlay is open. Both are deactivated because it is
                    // not tracked which one was shown, and the menu buttons are made interactable
                    // again.
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                    {
                        // MakeMenuButtonsInteractable undoes the MakeMenuButtonsNotInteractable
                        // call made when Bomb or LeftUse opened an overlay. Calling
                        // SetActive(false) on the overlay that was not open leaves it as it is.
                        MakeMenuButtonsInteractable();
                        IntroUIScreen.SetActive(false);
                        TheBrain.control.SteamLBScreenGO.SetActive(false);TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);

                    }
                }
            }
            else
            if (CurrentMenuScreen == TheBrain.MenuScreen.ChooseShips)
            {
                // Entering ship selection hides both start-menu overlays in case one was left
                // open.
                IntroUIScreen.SetActive(false);
                // These two lines run every frame while ship selection is shown. The Bomb and
                // LeftUse shortcuts are read only on the start menu, so nothing in this branch
                // turns the overlays back on.
                TheBrain.control.SteamLBScreenGO.SetActive(false);
                // Credits are rewritten every frame, so a purchase made on this screen shows
                // without extra refresh code.
                CurrentCreditsTMP.text = TheBrain.control._dataToSave.Credits.ToString();
                // The second-player prompt depends on whether any joystick is connected. The
                // activeSelf checks keep SetActive from being called every frame.
                if (ReInput.controllers.joystickCount > 0)
                {
                    // The activeSelf tests make each swap happen once. For example, with no pad
                    // connected the connect prompt shows. When joystickCount rises to 1, the next
                    // frame hides it and shows the hold-to-join prompt, and unplugging the last
                    // pad swaps them back.
                    if (ConnectContP2GO.activeSelf)
                    {
                        ConnectContP2GO.SetActive(false);
                        HoldToJoinP2GO.SetActive(true);
                    }
                }
                else
                {
                    if (!ConnectContP2GO.activeSelf)
                    {
                        ConnectContP2GO.SetActive(true);
                        HoldToJoinP2GO.SetActive(false);
                    }
                }
                // In co-op, once the join panel closes, the ray blockers decide which half of the
                // screen takes pointer input. With a keyboard co-op player, player 2's buttons
                // become interactable and player 1's side is blocked. Otherwise player 2's side is
                // blocked.
                if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                {
                    // The join panel is hidden only in the first co-op frame, and the ray blockers
                    // are chosen inside that same test. The blocker layout is therefore decided
                    // once per co-op session, from whether player 2 had the keyboard at that
                    // moment. Later co-op frames, with the panel already hidden, leave the
                    // blockers alone.
                    if (CoopJoinOnShipSelectorPanel.activeSelf)
                    {
                        CoopJoinOnShipSelectorPanel.SetActive(false);
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                        {
                            MakeP2ShipSelectorCoopButtonsInteractable();

                            if (P2RayBlockerGO.activeSelf)
                            {
                                P2RayBlockerGO.SetActive(false);
                                P1RayBlockerGO.SetActive(true);
                            }
                        }
                        else
                        {
                            // For a pad player 2, the buttons are not made interactable here.
                            // Player 2's pad drives its rows through the Animator triggers further
                            // down instead of through the EventSystem.
                            if (!P2RayBlockerGO.activeSelf)
                            {
                                P2RayBlockerGO.SetActive(true);
                                P1RayBlockerGO.SetActive(false);
                            }
                        }
                    }
                    
                }
                else
                {
                    // Without co-op the join panel is shown again, player 2's buttons are locked,
                    // and player 2's half blocks pointer input.
                    if (!CoopJoinOnShipSelectorPanel.activeSelf)
                    {
                        CoopJoinOnShipSelectorPanel.SetActive(true);
                        MakeP2ShipSelectorCoopButtonsNotInteractable();
                    }
                    // This test sits outside the panel test, so the blockers are put back on
                    // player 2's half in every frame co-op is off, even when the join panel was
                    // already showing. For example, after player 2 leaves and isCoop becomes
                    // false, the next frame reshows the panel and moves the blocker back to player
                    // 2's half.
                    if (!P2RayBlockerGO.activeSelf)
                    {
                        P2RayBlockerGO.SetActive(true);
                        P1RayBlockerGO.SetActive(false);

                    }
                }
                // Fill is hold time divided by the full hold time. For example, 0.75 out of 1.5
                // gives a half-filled ring.
                CoopJoinFillImage.fillAmount = ControlTypeDetectScript.controlDetectStatic.currentCoopSpawnHoldTimer / ControlTypeDetectScript.controlDetectStatic.CoopSpawnHoldButtonMaxTime;

                // This is the same mouse or pad handover as on the start menu, using player 1's
                // remembered ship-selector button.
                if (LastControllerType == ControlTypeDetectScript.CurrentControllerType.mouse 
                    && ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    EventSystem.current.SetSelectedGameObject(null);
                    // The remembered player 1 row is restored, not row 0. In this method
                    // ShipSelButtonFromNumber is always called with false, and its result is
                    // dereferenced at once, so the row index must map to a button.
                    EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP1ShipSelectorButton, false).gameObject);
                }
                else
                if (LastControllerType != ControlTypeDetectScript.CurrentControllerType.mouse 
                    && ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    EventSystem.current.SetSelectedGameObject(null);
                }
                else
                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    //must be controller
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                    {
                        // Player 1 cannot move between selector rows after readying up. The
                        // vertical axis is ignored until ready is cancelled.
                        if (!P1Ready)
                        {
                            // Row moves read the axis each frame without a throttle flag in this
                            // method. Any limit on how fast a held stick moves between rows has to
                            // come from P1ShipSelectDown and P1ShipSelectUp.
                            P1ShipSelectDown();
                        }
                    }
                    else
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                    {
                        if (!P1Ready)
                        {
                            P1ShipSelectUp();
                        }
                    }
                    // Select only does something on row 2. Rows 0 and 1 change their value with
                    // left and right in the block below, which sits outside the mouse check, so
                    // NextRight, NextLeft and the stick still change ship and mode while the mouse
                    // is active.
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                    {
                        // Index 2 is player 1's Ready button, which is pressed through its OnClick
                        // so pad and pointer follow the same path.
                        if (CurrentSelectedP1ShipSelectorButton == 2)
                        {
                            // While player 1 is ready, Select on row 2 is ignored. Undoing ready
                            // is left to Cancel, which is handled further down.
                            if (!P1Ready)
                            {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                P1ReadyButton.GetComponent<ShipSelectorButtons>().OnClick();
                            }
                        }
                    }
                }
                // Row 0 changes the ship and row 1 changes the game mode. Both are locked once
                // player 1 is ready.
                if (!P1Ready)
                {
                    if (CurrentSelectedP1ShipSelectorButton == 0) //Ship sel
                    {
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextRight"))
                        {
                            // JustChangedMenuButton turns a held stick into single steps. While it
                            // is set, further left or right input is ignored until it is cleared
                            // again.
                            if (!JustChangedMenuButton)
                            {
                                // In NextShipUp, NextShipDown and SetUpShip, the argument is false
                                // together with player 1's ship and true together with player 2's,
                                // as the pairings with P1Ship and P2Ship in this method show.
                                NextShipUp(false);
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                // JustChangedMenuButton is the same flag the progress and options
                                // screens test. A step made here therefore also holds off page and
                                // value changes there until the flag clears.
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextLeft"))
                        {
                            if (!JustChangedMenuButton)
                            {
                                NextShipDown(false);
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                    }
                    else
                    {
                        // A locked ship may be previewed only while its row is selected. Moving
                        // off the row puts back the last ship player 1 used.
                        if (!TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P1Ship])
                        {
                            // Example: player 1 steps to a locked ship on row 0 and then moves to
                            // row 1. In that frame this branch finds ShipUnlockedList[P1Ship]
                            // false, sets P1Ship back to LastUsedP1Ship and redraws with
                            // SetUpShip(false). P1Ship is used as the list index, so it must stay
                            // within ShipUnlockedList.
                            TheBrain.control.P1Ship = TheBrain.control._dataToSave.LastUsedP1Ship;
                            SetUpShip(false);
                        }
                    }
                    // This is a separate if, not part of the row 0 test, so on row 0 the else
                    // below runs too. With a pad or keyboard on rows 0 and 2,
                    // CheckIfGameModeAvailable therefore runs every frame, including right after a
                    // ship step.
                    if (CurrentSelectedP1ShipSelectorButton == 1)//GameM sel
                    {
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextRight"))
                        {
                            if (!JustChangedMenuButton)
                            {
                                NextGameModeUp();
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextLeft"))
                        {
                            if (!JustChangedMenuButton)
                            {
                                NextGameModeDown();
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                    }
                    else 
                    {
                        // With a pad or keyboard, the game mode is rechecked whenever the mode row
                        // is not selected.
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            CheckIfGameModeAvailable();
                        }
                    }
                    // The buy prompt only exists for a ship that can be bought, so the BuyShip
                    // button is read only while it is visible.
                    if (P1BuyShip.activeSelf)
                    {
                        // BuyShip is read only for player 1, only while player 1 is not ready and
                        // only while the prompt is visible. The ship passed is P1Ship, the one
                        // player 1 is showing at that moment.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("BuyShip")) 
                        {
                            BuyAndUnlockShip(TheBrain.control.P1Ship);
                        }
                    }
                }
                // This is a one-shot flag. When the second player appears while player 1 is ready,
                // player 1 is put back to not ready so both pick again. The flag is always
                // cleared.
                if (TheBrain.control.P2SpawningMessage)
                {
                    // The reset uses the same steps as the Cancel-while-ready path further down:
                    // not ready, player 1's buttons interactable again, and the remembered row
                    // reselected. The cancel sound plays only when player 1 was actually ready.
                    if (P1Ready)
                    {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                        Player1NotReady();
                        MakeP1ShipSelectorCoopButtonsInteractable();
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP1ShipSelectorButton, false).gameObject);
                    }
                    TheBrain.control.P2SpawningMessage = false;
                }
                // Cancel means two things. If player 1 is not ready, it leaves the screen. If
                // player 1 is ready, it only cancels ready.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                {
                    // This Cancel comes from player 1's Rewired player. Player 2's Cancel is read
                    // from CurrentActiveCoopPlayer further down, so each player's Cancel has its
                    // own effect.
                    if (!P1Ready)
                    {
                        // Progress is saved only if something changed, then the flag is cleared so
                        // later exits do not write again.
                        if (NeedsToSave)
                        {
                            // NeedsToSave is cleared only after SaveTelraVanGame returns. If the
                            // save throws, the flag stays set and the next exit tries again.
                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                            NeedsToSave = false;
                        }
                        // Locked ships previewed by either player are reverted to their last used
                        // ships before leaving, so a locked ship is never left selected.
                        if (!TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P1Ship])
                        {
                            TheBrain.control.P1Ship = TheBrain.control._dataToSave.LastUsedP1Ship;
                            SetUpShip(false);
                        }
                        // Player 2's ship is checked whether or not co-op is on, using
                        // LastUsedP2Ship the same way player 1 uses LastUsedP1Ship.
                        if (!TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P2Ship])
                        {
                            TheBrain.control.P2Ship = TheBrain.control._dataToSave.LastUsedP2Ship;
                            SetUpShip(true);
                        }
                            // The panels are swapped and CurrentMenuScreen is set here, so the
                            // start-menu branch takes over on the next frame. This frame still
                            // runs the rest of the ship-selection branch, including the co-op
                            // checks below.
                            ShipSelectScreen.SetActive(false);
                        MainMenuScreen.SetActive(true);
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                        CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                        MakeMenuButtonsInteractable();
                        // Leaving the screen ends co-op, so all controllers go back to player 1
                        // and the ready countdown stops.
                        ControlTypeDetectScript.controlDetectStatic.UnSetCoopControllersAndResetContsToP1();
                        StopReadyCountDown();
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            // Index 0 is Play. With the mouse active, the index is left unchanged
                            // and nothing is selected.
                            CurrentSelectedMenuButton = 0;
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.ps4)
                            {
                                // The DualShock 4 light bar is set to black when the menu is left
                                // with a PS4 pad.
                                ControlTypeDetectScript.controlDetectStatic._currentDS4.SetLightColor(Color.black);
                            }
                        }
                        // The spawn flags are reset so a second player can join again the next
                        // time this screen is entered.
                        ControlTypeDetectScript.controlDetectStatic.StopCoroutine("P2HasSpawnedCheckCo");
                        // HasSpawned2P and MouseBeenTriggered are cleared after the spawn-check
                        // coroutine is stopped by name. StopCoroutine with a string only finds
                        // coroutines that were started with that same string on
                        // controlDetectStatic.
                        ControlTypeDetectScript.controlDetectStatic.HasSpawned2P = false;
                        ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                    }
                    else
                    {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                        Player1NotReady();
                        // MakeP1ShipSelectorCoopButtonsInteractable runs before the reselect, so
                        // the EventSystem is handed a button that can take the selection again.
                        MakeP1ShipSelectorCoopButtonsInteractable();
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(ShipSelButtonFromNumber(CurrentSelectedP1ShipSelectorButton, false).gameObject);
                    }
                }

                // This is a one-shot request after co-op turns on. If neither the current nor the
                // next co-op controller is the mouse, player 2's cursor starts on the ship row.
                // The flag is always cleared.
                if (TheBrain.control.SetCoopOn)
                {
                    if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType != ControlTypeDetectScript.CurrentControllerType.mouse && ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        CurrentSelectedP2ShipSelectorButton = 0;
                        // Player 2's buttons are driven through Animator triggers, not through the
                        // EventSystem, which only holds player 1's selection.
                        P2ShipSSBSc.ThisAnimator.SetTrigger("Highlighted");
                        P2ReadySSBSc.ThisAnimator.SetTrigger("Normal");
                    }
                    TheBrain.control.SetCoopOn = false;
                }
                // Player 2 is handled after player 1 in the same frame and from its own Rewired
                // player, so both players can act in one frame without one blocking the other.
                if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                {
                    // A ready player 2 can only cancel ready. Navigation and ship changes are
                    // handled only while player 2 is not ready.
                    if (P2Ready)
                    {
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Cancel"))
                        {
                            Debug.Log("P2 Not Ready");
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            Player2NotReady();
                            MakeP2ShipSelectorCoopButtonsInteractable();
                            // For any gamepad player 2, the buttons stay non-interactable after
                            // unready, because the pad drives them through triggers. Only a
                            // keyboard and mouse player 2 keeps them clickable.
                            if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4 
                                || ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.xbox
                                || ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.nintendoSwitch
                                || ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.otherJoypad)
                            {
                                MakeP2ShipSelectorCoopButtonsNotInteractable();
                            }
                        }
                    }
                    else
                    {
                        // Cancel from a player 2 who is not ready removes player 2: their locked
                        // ship is reverted, the DS4 light is turned off, controllers are returned
                        // to player 1, and co-op ends.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Cancel"))
                        {
                            Debug.Log("P2 Left");
                            // Player 2's locked preview is reverted first, in the same way as when
                            // player 2 leaves the ship row below and when player 1 leaves the
                            // screen.
                            if (!TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P2Ship])
                            {
                                TheBrain.control.P2Ship = TheBrain.control._dataToSave.LastUsedP2Ship;
                                SetUpShip(true);
                            }
                            if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4)
                            {
                                // _coopPlayerDS4 can be null even when the controller type is ps4,
                                // hence the check.
                                if (ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4 != null)
                                ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4.SetLightColor(Color.black);
                            }
                            // The teardown matches player 1 leaving the screen: controllers,
                            // countdown and spawn flags. However, CurrentMenuScreen stays on ship
                            // selection and player 1's ready state is not touched.
                            ControlTypeDetectScript.controlDetectStatic.UnSetCoopControllersAndResetContsToP1();
                            StopReadyCountDown();
                            ControlTypeDetectScript.controlDetectStatic.StopCoroutine("P2HasSpawnedCheckCo");
                            ControlTypeDetectScript.controlDetectStatic.HasSpawned2P = false;
                            ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                            MakeP2ShipSelectorCoopButtonsNotInteractable();
                            // isCoop is set false here directly, after the controllers are reset,
                            // so the co-op branch is not entered on the next frame.
                            ControlTypeDetectScript.controlDetectStatic.isCoop = false;
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            // Turning these objects off and on again makes their Animators restart
                            // from the default state, which clears any leftover highlight.
                            P2ShipSSBSc.gameObject.SetActive(false);
                            P2ReadySSBSc.gameObject.SetActive(false);
                            P2ShipSSBSc.gameObject.SetActive(true);
                            P2ReadySSBSc.gameObject.SetActive(true);
                        }
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIVertical") < -0.2f)
                        {
                            // Player 2 has two rows: 0 is the ship and 1 is Ready. Down only acts
                            // from 0 and up only from 1. JustChangedMenuButtonP2 throttles player
                            // 2 separately from player 1.
                            if (!JustChangedMenuButtonP2 && CurrentSelectedP2ShipSelectorButton == 0)
                            {
// Example: on the ship row (0), a down push plays the select sound, sets row 1 and swaps the
// triggers so Ready looks highlighted. A held push then waits for JustChangedMenuButtonP2 to
// clear, and later down pushes do nothing because row 1 is the bottom.
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.LowVol);
                                CurrentSelectedP2ShipSelectorButton = 1;
                                P2ShipSSBSc.ThisAnimator.SetTrigger("Normal");
                                P2ReadySSBSc.ThisAnimator.SetTrigger("Highlighted");
                                JustChangedMenuButtonP2 = true;
                                StopCoroutine(ChangeMenuButtonP2Co());
                                StartCoroutine(ChangeMenuButtonP2Co());
                            }
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIVertical") > 0.2f)
                        {
                            // Up only acts from row 1, so on row 0 a held up push does nothing and
                            // sets no throttle.
                            if (!JustChangedMenuButtonP2 && CurrentSelectedP2ShipSelectorButton == 1)
                            {

TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.LowVol);
                                CurrentSelectedP2ShipSelectorButton = 0;
                                P2ShipSSBSc.ThisAnimator.SetTrigger("Highlighted");
                                P2ReadySSBSc.ThisAnimator.SetTrigger("Normal");
                                JustChangedMenuButtonP2 = true;
                                StopCoroutine(ChangeMenuButtonP2Co());
                                StartCoroutine(ChangeMenuButtonP2Co());
                            }
                        }
                        // Select on row 1 readies player 2 through the Ready button's own OnClick,
                        // the same handler a pointer click reaches. From the next frame P2Ready is
                        // read, and the ready branch above takes over.
                        if (CurrentSelectedP2ShipSelectorButton == 1)
                        {
                            if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Select"))
                            {
                                if (!P2Ready)
                                {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                                    // The Animator is set back to Normal after the click so the
                                    // Ready button does not stay highlighted while player 2 is
                                    // ready.
                                    P2ReadySSBSc.OnClick();

                                    P2ReadySSBSc.ThisAnimator.SetTrigger("Normal");
                                }
                            }
                        }

                        if (CurrentSelectedP2ShipSelectorButton == 0) //Ship sel
                        {
                            if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIHorizontal") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("NextRight"))
                            {
                                if (!JustChangedMenuButtonP2)
                                {
                                    // Passing true picks player 2's ship, matching SetUpShip(true)
                                    // with P2Ship. Horizontal input and NextRight or NextLeft
                                    // share one path, throttled by JustChangedMenuButtonP2.
                                    NextShipUp(true);
                                    JustChangedMenuButtonP2 = true;
                                    StopCoroutine(ChangeMenuButtonP2Co());
                                    StartCoroutine(ChangeMenuButtonP2Co());
                                }
                            }
                            else
                            if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIHorizontal") < -0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("NextLeft"))
                            {
                                if (!JustChangedMenuButtonP2)
                                {
                                    NextShipDown(true);
                                    JustChangedMenuButtonP2 = true;
                                    StopCoroutine(ChangeMenuButtonP2Co());
                                    StartCoroutine(ChangeMenuButtonP2Co());
                                }
                            }
                        }
                        else
                        {
                            // As with player 1, a locked ship player 2 previewed is reverted once
                            // the ship row is left.
                            if (!TheBrain.control._dataToSave.ShipUnlockedList[TheBrain.control.P2Ship])
                            {
                                TheBrain.control.P2Ship = TheBrain.control._dataToSave.LastUsedP2Ship;
                                SetUpShip(true);
                            }
                        }

                    }

                }

            }
            else
            if (CurrentMenuScreen == TheBrain.MenuScreen.Progress)
            {
                // Returning from Progress puts the pad cursor on menu button 1, the Progress
                // entry.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                {
                    if (NeedsToSave)
                    {
                        LongTermMemory.longTermMemory.SaveTelraVanGame();
                        NeedsToSave = false;
                    }
                        // Progress keeps no per-page state in this method, so leaving only saves,
                        // swaps panels and restores the cursor. There is no ship revert or co-op
                        // teardown here.
                        MainMenuScreen.SetActive(true);
                    ProgressPanelGO.SetActive(false);
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                    CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                    MakeMenuButtonsInteractable();
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        CurrentSelectedMenuButton = 1;
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                    }
                    // MouseBeenTriggered is cleared on each return to the start menu: here, from
                    // the options exits and from ship selection, and also when player 2 leaves.
                    ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                }
                // Page changes check JustChangedMenuButton, but this block does not set it. Any
                // throttling must come from ChangeProgressScreenRight or ChangeProgressScreenLeft.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextRight"))
                {
                    if (!JustChangedMenuButton)
                    {
                        // NextRight is a button press and UIHorizontal is an axis past 0.2, so a
                        // bumper press and a stick push take the same path to
                        // ChangeProgressScreenRight.
                        ChangeProgressScreenRight();
                    }
                }
                else
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextLeft"))
                {
                    if (!JustChangedMenuButton)
                    {
                        ChangeProgressScreenLeft();
                    }
                }
            }
            else
            if (CurrentMenuScreen == TheBrain.MenuScreen.Options)
            {
                // When the control mapper exists, Cancel closes the mapper first if its canvas is
                // open. Only when the canvas is closed does Cancel leave the options screen.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                {
                    // Unlike most references in this method, ThisCM is tested for null. When it is
                    // null there is no mapper canvas to consider, and Cancel takes the plain exit
                    // in the else branch.
                    if (ThisCM != null)
                    {
                        if (ControlMapperCanvasGO.activeSelf)
                        {
                            // Cancel only closes the mapper while its canvas has fewer than three
                            // children. With more, it does nothing here.
                            if (ControlMapperCanvasGO.transform.childCount < 3)
                            {
                                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                                // Example: with the mapper canvas open and two children, Cancel
                                // reaches ThisCM.Close. With three or more children, this block
                                // does nothing for the press.
                                ThisCM.Close(true);
                            }
                        }
                        else
                        {
                            // The mapper canvas is closed, so this is the normal exit, with the
                            // same steps as the else branch below where ThisCM is null.
                            if (NeedsToSave)
                            {
                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                                NeedsToSave = false;
                            }
                            MainMenuScreen.SetActive(true);
                            OptionsPanelGO.SetActive(false);
                            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                            MakeMenuButtonsInteractable();
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                CurrentSelectedMenuButton = 2;
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                            }
                            ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                        }
                    }
                    else
                    {
                        if (NeedsToSave)
                        {
                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                            NeedsToSave = false;
                        }
                        MainMenuScreen.SetActive(true);
                        OptionsPanelGO.SetActive(false);
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                        CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                        MakeMenuButtonsInteractable();
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            CurrentSelectedMenuButton = 2;
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                        }
                        ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                    }
                }
                // Page switching uses the same under-three-children rule and clears the selection
                // so no control from the old page stays selected.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextRight"))
                {
                    // Pages change only with the NextRight and NextLeft buttons. The stick's
                    // horizontal axis is left to the rows on each page, such as language,
                    // resolution and anti-aliasing.
                    if (!JustChangedMenuButton)
                    {
                        if (ThisCM != null)
                        {
                            if (ControlMapperCanvasGO.transform.childCount < 3)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                ChangeOptionsScreenRight();
                            }
                        }
                        else
                        {
                            EventSystem.current.SetSelectedGameObject(null);
                            ChangeOptionsScreenRight();
                        }
                    }
                }
                else
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextLeft"))
                {
                    if (!JustChangedMenuButton)
                    {
                        if (ThisCM != null)
                        {
                            if (ControlMapperCanvasGO.transform.childCount < 3)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                ChangeOptionsScreenLeft();
                            }
                        }
                        else
                        {
                            EventSystem.current.SetSelectedGameObject(null);
                            ChangeOptionsScreenLeft();
                        }
                    }
                }
                // Each options page also handles Cancel, so leaving the options screen runs from
                // both this switch and the block above.
                switch (CurrentOptionsScreen)
                {
                    case TheBrain.ProgressOptionsScreenType.General:
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                        {
                            if (NeedsToSave)
                            {
                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                                NeedsToSave = false;
                            }
                            MainMenuScreen.SetActive(true);
                            OptionsPanelGO.SetActive(false);
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                            MakeMenuButtonsInteractable();
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                CurrentSelectedMenuButton = 2;
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                            }
                            ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                        }
                        // Up, down, Select and the two horizontal tests form one else-if chain,
                        // checked in that order, so only one acts per frame. A push up and a
                        // Select in the same frame therefore only moves.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                // General page rows: 0 is vibration, 1 is language, 2 is
                                // subtitles. Language has no selectable object, so its row is
                                // shown through the Animator bool "Selected" with the EventSystem
                                // selection empty.
                                switch (CurrentOptionsGeneralButton)
                                {
                                    case 0:
                                        // Up on row 0 only acts when nothing is selected yet,
                                        // which gives a first selection to the vibration toggle.
                                        if (EventSystem.current.currentSelectedGameObject == null)
                                        {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                            EventSystem.current.SetSelectedGameObject(null);
                                            EventSystem.current.SetSelectedGameObject(OptionsGenVibrationToggle.gameObject);
                                            OptionsGenLangAnim.SetBool("Selected", false);
                                            CurrentOptionsGeneralButton = 0;
                                            JustChangedMenuButton = true;
                                            StopCoroutine(ChangeMenuButtonCo());
                                            StartCoroutine(ChangeMenuButtonCo());
                                        }
                                        break;
                                    // From language (1), up goes back to vibration (0): the toggle
                                    // is selected again and the language highlight is switched
                                    // off.
                                    case 1:
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(OptionsGenVibrationToggle.gameObject);
                                        OptionsGenLangAnim.SetBool("Selected", false);
                                        CurrentOptionsGeneralButton = 0;
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    // Example: on subtitles (2), up empties the selection, lights
                                    // language and sets row 1. After the throttle clears, another
                                    // up reaches case 1 and moves to vibration.
                                    case 2:
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        OptionsGenLangAnim.SetBool("Selected", true);
                                        CurrentOptionsGeneralButton = 1;
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                // Down on row 2 is the bottom and does nothing. On row 0, the
                                // first press selects vibration if it is not selected, and the
                                // next press moves to language.
                                switch (CurrentOptionsGeneralButton)
                                {
                                    case 2:
                                        break;
                                    case 0:
                                        if (EventSystem.current.currentSelectedGameObject != OptionsGenVibrationToggle.gameObject)
                                        {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                            EventSystem.current.SetSelectedGameObject(null);
                                            EventSystem.current.SetSelectedGameObject(OptionsGenVibrationToggle.gameObject);
                                            OptionsGenLangAnim.SetBool("Selected", false);
                                            CurrentOptionsGeneralButton = 0;
                                            JustChangedMenuButton = true;
                                            StopCoroutine(ChangeMenuButtonCo());
                                            StartCoroutine(ChangeMenuButtonCo());
                                        }
                                        else
                                        {
// Vibration is already selected, so this down press leaves the toggle and lights language. The
// language row has no selectable object, so the EventSystem selection stays empty.
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                            EventSystem.current.SetSelectedGameObject(null);
                                            OptionsGenLangAnim.SetBool("Selected", true);
                                            CurrentOptionsGeneralButton = 1;
                                            JustChangedMenuButton = true;
                                            StopCoroutine(ChangeMenuButtonCo());
                                            StartCoroutine(ChangeMenuButtonCo());
                                        }
                                        break;
                                    case 1:
// From language (1), down selects the subtitles toggle and turns the language highlight off,
// landing on row 2, the bottom.
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(OptionsGenSubTitlesToggle.gameObject);
                                        OptionsGenLangAnim.SetBool("Selected", false);
                                        CurrentOptionsGeneralButton = 2;
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                        {
                            // Select toggles only when the row index and the EventSystem selection
                            // agree. If the row is 0 but the vibration toggle is not selected, or
                            // the row is 1, Select does nothing here.
                            if (!JustChangedMenuButton)
                            {
                                if (CurrentOptionsGeneralButton == 0)
                                {
                                    if (EventSystem.current.currentSelectedGameObject == OptionsGenVibrationToggle.gameObject)
                                    {
// Assigning isOn from code raises the Toggle's onValueChanged event, so any listener a pointer
// click would trigger also runs for a pad press.
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.MidVol);
                                        // The toggle is flipped by hand, so pad input and pointer
                                        // clicks both end in isOn changing.
                                        OptionsGenVibrationToggle.isOn = OptionsGenVibrationToggle.isOn ? false : true;
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                    }
                                }
                                else
                                if (CurrentOptionsGeneralButton == 2)
                                {
                                    if (EventSystem.current.currentSelectedGameObject == OptionsGenSubTitlesToggle.gameObject)
                                    {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.MidVol);
                                        OptionsGenSubTitlesToggle.isOn = OptionsGenSubTitlesToggle.isOn ? false : true;
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                    }
                                }
                            }
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("UpTime") || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.3f)
                        {
                            // Left and right use a 0.3 threshold here, wider than the 0.2 used for
                            // up and down, and only act on the language row.
                            if (!JustChangedMenuButton)
                            {
                                // Here UpTime and DownTime act as right and left alongside the
                                // stick. CycleLanguage runs before LangScript.SetLanguage, so
                                // SetLanguage is called after the language has already moved one
                                // step.
                                if (CurrentOptionsGeneralButton == 1)
                                {
                                    TheBrain.control.CycleLanguage();
                                    LangScript.SetLanguage();
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }
                            }
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("DownTime") || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.3f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                if (CurrentOptionsGeneralButton == 1)
                                {
                                    TheBrain.control.CycleLanguageDown();
                                    LangScript.SetLanguage();
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }
                            }
                        }
                        // Switching to the mouse drops the language highlight and resets the row
                        // to 0. Otherwise, with a pointer, the bool would keep it looking
                        // selected.
                        if (OptionsGenLangAnim.GetBool("Selected") &&
                            LastControllerType != ControlTypeDetectScript.CurrentControllerType.mouse &&
                            ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(null);
                            OptionsGenLangAnim.SetBool("Selected", false);
                            CurrentOptionsGeneralButton = 0;
                        }

                        break;
                    case TheBrain.ProgressOptionsScreenType.Audio:
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                        {
                            if (NeedsToSave)
                            {
                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                                NeedsToSave = false;
                            }
                            MainMenuScreen.SetActive(true);
                            OptionsPanelGO.SetActive(false);
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                            MakeMenuButtonsInteractable();
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                CurrentSelectedMenuButton = 2;
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                            }
                            ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                        }

                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                        {
                            // break leaves the page switch for this frame while the throttle is
                            // set, which also skips the rest of this case.
                            if (JustChangedMenuButton)
                                break;
                            // The first push only lands on the master volume slider. Later pushes
                            // step through the audio options.
                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                // Index 0 is the master volume slider. CurrentSelectedAudioOption
                                // is the position NextAudioButtonUp and NextAudioButtonDown step
                                // from, so it has to match the object just selected.
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(MainMasterVolSlider.gameObject);
                                CurrentSelectedAudioOption = 0;
                            }
                            else
                            {
                                // The throttle is set after either path, so even the first
                                // selection costs one throttle period before the next step.
                                NextAudioButtonUp();
                            }
                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                        {
                            if (JustChangedMenuButton)
                                break;
                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(MainMasterVolSlider.gameObject);
                                CurrentSelectedAudioOption = 0;
                            }
                            else
                            {
                                NextAudioButtonDown();
                            }
                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }

                        // In this method the Audio page reads only Cancel and up or down. Slider
                        // values are not changed here.
                        break;
                    case TheBrain.ProgressOptionsScreenType.Video:
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                        {

                            if (NeedsToSave)
                            {
                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                                NeedsToSave = false;
                            }
                            MainMenuScreen.SetActive(true);
                            OptionsPanelGO.SetActive(false);
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                            MakeMenuButtonsInteractable();
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                CurrentSelectedMenuButton = 2;
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                            }
                            ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                        }

                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                // The first up press with nothing shown as selected highlights the
                                // resolution row. The switch below still runs in the same frame,
                                // but it sees row 0 already highlighted and does nothing more.
                                if (EventSystem.current.currentSelectedGameObject == null && !AAPanelAnim.GetBool("Selected") && !ResPanelAnim.GetBool("Selected"))
                                {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                    EventSystem.current.SetSelectedGameObject(null);
                                    ResPanelAnim.SetBool("Selected", true);
                                    AAPanelAnim.SetBool("Selected", false);
                                    CurrentOptionsVideoButton = 0;
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }
                                // Video rows: 0 is resolution (Animator highlight only), 1 is
                                // fullscreen, 2 is VSync, 3 is anisotropic filtering, 4 is
                                // anti-aliasing (Animator highlight only). Up moves one row toward
                                // 0.
                                switch (CurrentOptionsVideoButton)
                                {
                                    case 0:
                                        if (!ResPanelAnim.GetBool("Selected"))
                                        {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                            EventSystem.current.SetSelectedGameObject(null);
                                            CurrentOptionsVideoButton = 0;
                                            ResPanelAnim.SetBool("Selected", true);
                                            AAPanelAnim.SetBool("Selected", false);
                                            JustChangedMenuButton = true;
                                            StopCoroutine(ChangeMenuButtonCo());
                                            StartCoroutine(ChangeMenuButtonCo());
                                        }
                                        break;
                                    // From fullscreen (1), up returns to resolution. The selection
                                    // is emptied and ResPanelAnim is lit, because the resolution
                                    // row has no selectable object.
                                    case 1:
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        ResPanelAnim.SetBool("Selected", true);
                                        AAPanelAnim.SetBool("Selected", false);
                                        CurrentOptionsVideoButton = 0;
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    case 2:
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(FullScreenToggle.gameObject);
                                        CurrentOptionsVideoButton = 1;
                                        ResPanelAnim.SetBool("Selected", false);
                                        AAPanelAnim.SetBool("Selected", false);
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    case 3:
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(VSyncToggle.gameObject);
                                        CurrentOptionsVideoButton = 2;
                                        ResPanelAnim.SetBool("Selected", false);
                                        AAPanelAnim.SetBool("Selected", false);
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    // From anti-aliasing (4), up selects the anisotropic filtering
                                    // toggle and switches AAPanelAnim off, so no panel stays lit
                                    // on a toggle row.
                                    case 4:
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(AFToggle.gameObject);
                                        CurrentOptionsVideoButton = 3;
                                        ResPanelAnim.SetBool("Selected", false);
                                        AAPanelAnim.SetBool("Selected", false);
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                // Down moves one row toward 4. Row 4 is the bottom and does
                                // nothing.
                                switch (CurrentOptionsVideoButton)
                                {
                                    case 4:
                                        break;
                                    case 0:
                                        // On row 0, the first down press only lights the
                                        // resolution panel if it is not lit. The next press moves
                                        // to fullscreen.
                                        if (!ResPanelAnim.GetBool("Selected"))
                                        {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

                                            EventSystem.current.SetSelectedGameObject(null);
                                            CurrentOptionsVideoButton = 0;
                                            ResPanelAnim.SetBool("Selected", true);
                                            AAPanelAnim.SetBool("Selected", false);
                                        }
                                        else
                                        {
// Resolution was already lit, so this press selects the fullscreen toggle. The throttle below is
// set in both paths of row 0.
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                            EventSystem.current.SetSelectedGameObject(null);
                                            EventSystem.current.SetSelectedGameObject(FullScreenToggle.gameObject);
                                            CurrentOptionsVideoButton = 1;
                                            ResPanelAnim.SetBool("Selected", false);
                                            AAPanelAnim.SetBool("Selected", false);
                                        }
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    // Example: from fullscreen (1), three down presses land on
                                    // VSync (2), anisotropic filtering (3) and anti-aliasing (4).
                                    // A fourth press reaches case 4 and does nothing.
                                    case 1:
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(VSyncToggle.gameObject);
                                        CurrentOptionsVideoButton = 2;
                                        ResPanelAnim.SetBool("Selected", false);
                                        AAPanelAnim.SetBool("Selected", false);
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    case 2:
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(AFToggle.gameObject);
                                        CurrentOptionsVideoButton = 3;
                                        ResPanelAnim.SetBool("Selected", false);
                                        AAPanelAnim.SetBool("Selected", false);

                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    case 3:
// From anisotropic filtering (3), down empties the selection and lights AAPanelAnim, because the
// anti-aliasing row is highlighted only through its Animator.
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                        EventSystem.current.SetSelectedGameObject(null);
                                        CurrentOptionsVideoButton = 4;
                                        ResPanelAnim.SetBool("Selected", false);
                                        AAPanelAnim.SetBool("Selected", true);

                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                        {
                                // Select depends on the row. Row 0 applies the resolution, and
                                // rows 1 to 3 flip their toggle when it is the EventSystem
                                // selection. Row 4 has no Select action, so anti-aliasing changes
                                // only with left and right.
                                if (!JustChangedMenuButton)
                                {
                                    // On row 0, Select applies the resolution chosen with left and
                                    // right. It only acts while the resolution panel is lit.
                                    if (CurrentOptionsVideoButton == 0)
                                    {
                                        if (ResPanelAnim.GetBool("Selected"))
                                        {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.MidVol);
                                            // This is ResScript's SetScreenResolution, while the
                                            // fullscreen branch below calls this class's own
                                            // SetScreenResolution.
                                            ResScript.SetScreenResolution();
                                            JustChangedMenuButton = true;
                                            StopCoroutine(ChangeMenuButtonCo());
                                            StartCoroutine(ChangeMenuButtonCo());
                                        }
                                    }
                                    else
                                    if (CurrentOptionsVideoButton == 1)
                                    {
                                        if (EventSystem.current.currentSelectedGameObject == FullScreenToggle.gameObject)
                                        {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.MidVol);
                                            FullScreenToggle.isOn = FullScreenToggle.isOn ? false : true;
                                            JustChangedMenuButton = true;


                                            // The preference key is spelled "IsFullSreen". It must
                                            // match wherever the value is read back.
                                            if (FullScreenToggle.isOn == false)
                                            {
                                                ZPlayerPrefs.SetInt("IsFullSreen", 0);
                                                TheBrain.control._gameSettings.IsFullScreen = false;
                                                // In both branches, the preference and
                                                // _gameSettings.IsFullScreen are written before
                                                // SetScreenResolution is called. For example,
                                                // toggling off stores 0 and false and then calls it.
                                                SetScreenResolution();
                                            }
                                            else
                                            {
                                                ZPlayerPrefs.SetInt("IsFullSreen", 1);
                                                TheBrain.control._gameSettings.IsFullScreen = true;
                                                SetScreenResolution();
                                            }
                                            StopCoroutine(ChangeMenuButtonCo());
                                            StartCoroutine(ChangeMenuButtonCo());
                                        }
                                    }
                                    else
                                    if (CurrentOptionsVideoButton == 2)
                                    {
                                        if (EventSystem.current.currentSelectedGameObject == VSyncToggle.gameObject)
                                        {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.MidVol);
                                            VSyncToggle.isOn = VSyncToggle.isOn ? false : true;
                                            JustChangedMenuButton = true;


                                            // VSync is stored twice in preferences and in
                                            // settings. The level is always 0 when off and 1 when
                                            // on, and vSyncCount 1 waits for one vertical blank
                                            // per frame.
                                            if (VSyncToggle.isOn == false)
                                            {
                                                ZPlayerPrefs.SetInt("VSyncOn", 0);
                                                ZPlayerPrefs.SetInt("VSyncLevel", 0);
                                                TheBrain.control._gameSettings.VSyncOn = false;
                                                TheBrain.control._gameSettings.VSyncLevel = 0;
                                                // vSyncCount 0 renders frames without waiting for a
                                                // vertical blank.
                                                QualitySettings.vSyncCount = 0;
                                            }
                                            else
                                            {
                                                ZPlayerPrefs.SetInt("VSyncOn", 1);
                                                ZPlayerPrefs.SetInt("VSyncLevel", 1);
                                                TheBrain.control._gameSettings.VSyncOn = true;
                                                TheBrain.control._gameSettings.VSyncLevel = 1;
                                                QualitySettings.vSyncCount = 1;
                                            }



                                            StopCoroutine(ChangeMenuButtonCo());
                                            StartCoroutine(ChangeMenuButtonCo());
                                        }
                                    }
                                    else
                                    if (CurrentOptionsVideoButton == 3)
                                    {
                                        if (EventSystem.current.currentSelectedGameObject == AFToggle.gameObject)
                                        {
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.MidVol);
                                            AFToggle.isOn = AFToggle.isOn ? false : true;
                                            JustChangedMenuButton = true;


                                            // The saved flag and QualitySettings are changed
                                            // together so the running game matches what will load
                                            // next time.
                                            if (AFToggle.isOn == false)
                                            {
                                                ZPlayerPrefs.SetInt("AFOn", 0);
                                                TheBrain.control._gameSettings.AFOn = false;
                                                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                                            }
                                            else
                                            {
                                                ZPlayerPrefs.SetInt("AFOn", 1);
                                                TheBrain.control._gameSettings.AFOn = true;
                                                // Enable leaves the filtering level to each
                                                // texture's own setting, unlike ForceEnable.
                                                QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
                                            }
                                            StopCoroutine(ChangeMenuButtonCo());
                                            StartCoroutine(ChangeMenuButtonCo());
                                        }
                                    }
                                }
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("UpTime") || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.3f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                // Left and right only change values on the two
                                // Animator-highlighted rows, 0 (resolution) and 4 (anti-aliasing),
                                // and only while their panel is lit.
                                if (CurrentOptionsVideoButton == 0)
                                {
                                    // Row 0 also needs its panel lit. After the mouse-switch
                                    // reset, which leaves the row at 0 with the bool off, left and
                                    // right do nothing until an up or down press lights the panel
                                    // again.
                                    if (ResPanelAnim.GetBool("Selected"))
                                    {
                                        ResScript.ChangeResUp();
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                    }
                                }
                                else
                                if (CurrentOptionsVideoButton == 4)
                                {
                                    if (AAPanelAnim.GetBool("Selected"))
                                    {
                                        TheBrain.control.CycleAA();
                                        // The anti-aliasing label is refreshed right after cycling
                                        // so it shows the new level.
                                        SetAAButtonTMP();
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                    }
                                }

                            }
                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("DownTime") || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.3f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                if (CurrentOptionsVideoButton == 0)
                                {
                                    if (ResPanelAnim.GetBool("Selected"))
                                    {
                                        ResScript.ChangeResDown();
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                    }
                                }
                                else
                                if (CurrentOptionsVideoButton == 4)
                                {
                                    if (AAPanelAnim.GetBool("Selected"))
                                    {
                                        TheBrain.control.CycleAADown();
                                        // SetAAButtonTMP follows CycleAADown just as it follows
                                        // CycleAA, so the label is refreshed in both directions.
                                        SetAAButtonTMP();
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                    }
                                }

                            }
                        }
                        // Switching to the mouse clears both panel highlights and resets the row,
                        // as on the General page.
                        if (LastControllerType != ControlTypeDetectScript.CurrentControllerType.mouse
                            && ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(null);
                            ResPanelAnim.SetBool("Selected", false);
                            AAPanelAnim.SetBool("Selected", false);
                            CurrentOptionsVideoButton = 0;
                        }

                        break;
                    case TheBrain.ProgressOptionsScreenType.Controls:
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                        {
                            if (NeedsToSave)
                            {
                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                                NeedsToSave = false;
                            }
                            MainMenuScreen.SetActive(true);
                            OptionsPanelGO.SetActive(false);
TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                            MakeMenuButtonsInteractable();
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                CurrentSelectedMenuButton = 2;
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(SelectButtonFromNumber(CurrentSelectedMenuButton).gameObject);
                            }
                            ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                        }

                        // On the Controls page, the stick only gives a first selection on
                        // AxisSlider. Moving on from there is left to the EventSystem's own
                        // navigation.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                if (EventSystem.current.currentSelectedGameObject == null)
                                {
                                    EventSystem.current.SetSelectedGameObject(null);
                                    EventSystem.current.SetSelectedGameObject(AxisSlider.gameObject);
                                    CurrentOptionsControlsButton = 0;
                                }
                                // The throttle is set whether or not a first selection was made,
                                // so a held stick on this page causes at most one action per
                                // throttle period in this block.
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }


                        }
                        else
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                        {
                            if (!JustChangedMenuButton)
                            {
                                if (EventSystem.current.currentSelectedGameObject == null)
                                {
                                    EventSystem.current.SetSelectedGameObject(null);
                                    EventSystem.current.SetSelectedGameObject(AxisSlider.gameObject);
                                    CurrentOptionsControlsButton = 0;
                                }
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }

                        }
                        // Unlike General and Video, this page has no Animator highlight to clear,
                        // so the mouse switch only empties the selection and resets
                        // CurrentOptionsControlsButton.
                        if (LastControllerType != ControlTypeDetectScript.CurrentControllerType.mouse
                            && ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(null);
                            CurrentOptionsControlsButton = 0;
                        }

                        break;

                    default:
                        break;
                }
            }



            // These copies must stay the last statements. Next frame compares against them to spot
            // a switch to or from the mouse, so moving them earlier would hide that switch.
            LastSelectedMenuButton = CurrentSelectedMenuButton;
            LastSelectedFlagButton = CurrentSelectedFlagLanguageButton;
            // If the mouse becomes active in frame N, frame N+1 sees Last != mouse and active ==
            // mouse and clears the selection once. From frame N+2 both are mouse and nothing fires
            // again.
            LastControllerType = ControlTypeDetectScript.controlDetectStatic._activeControllerType;
        }
    }
}
