/*
 * Handles clicks, hover and selection for start-menu buttons, with each instance acting according
 * to its MenuButtonType. The actions include closing panels back to the start menu, opening the
 * story screen, cycling leaderboards, changing match length, buying ships, cycling AI pilot voices
 * and un-readying players on ship select. OnClick dispatches on the type and calls into the
 * assigned BasicMenuScript, the shared TheBrain.control and
 * ControlTypeDetectScript.controlDetectStatic. Afterwards it either puts keyboard or gamepad focus
 * on a chosen button or, for mouse users, restores the arrow cursor and clears selection. Two
 * per-instance flags debounce input: JustChangedMenuButton blocks repeat clicks until
 * ChangeMenuButtonCo clears it, and selectLocked keeps the select sound from playing twice until
 * UnlockSelectCo clears it. In co-op, hover, select and exit respond only when isCoopButton equals
 * the active co-op player's hasKeyboard value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
    /// <summary>
    /// OnClick, OnMouseOver and OnMouseExit override members of AbstractUIButton, and
    /// ISelectHandler makes the EventSystem call OnSelect whenever this object becomes selected,
    /// whether by navigation or by SetSelectedGameObject.
    /// </summary>
    public class BasicButtons : AbstractUIButton, ISelectHandler
    {
        //specifies whether these buttons relate to the Menu Panel for P2
        public bool isCoopButton;
        //specifies the type of button associated with each instance of this class
        public enum MenuButtonType
        {
            BackProgress,
            BackOptions,
            BackStory,
            BackLeaderboards,
            OpenStory,
            ChangeLeaderboardType,
            CycleLeaderboardUp,
            CycleLeaderboardDown,
            ChooseShipsBack,
            GameTimeUp,
            GameTimeDown,
            BuyShip,
            ChangeVoiceP1,
            ChangeVoiceP2,
            ChooseShipsBackP2
        }
        /// <summary>
        /// Cached in Awake from the same GameObject; OnMouseOver reads its interactable flag and
        /// fires triggers on its animator, so a Button component must be present.
        /// </summary>
        private Button thisButton;
        /// <summary>
        /// True for 0.1 real seconds after a hover or select sound, so OnSelect stays silent if it
        /// fires right after the hover that caused it.
        /// </summary>
        private bool selectLocked;
        /// <summary>
        /// Set per instance; it alone decides which OnClick branch runs, and any type not listed in
        /// the switch does nothing.
        /// </summary>
        public MenuButtonType menuButtonType;

        /// <summary>
        /// Most OnClick branches check this for null and do nothing when it is unassigned; the
        /// three leaderboard branches never read it.
        /// </summary>
        public BasicMenuScript mainMenuController;
        /// <summary>
        /// Debounce flag for OnClick: while it is true, every debounced branch ignores the click;
        /// ChangeMenuButtonCo sets it back to false after 0.2 real seconds.
        /// </summary>
        private bool JustChangedMenuButton;

        private void Awake()
        {
            // Runs before any pointer callback, so thisButton is set before OnMouseOver reads it.
            thisButton = gameObject.GetComponent<Button>();
        }

        private void OnEnable()
        {
            // Coroutines stop when the GameObject is deactivated, so a flag set just before a
            // panel closed would otherwise stay true; clearing both here makes a re-shown button
            // respond at once.
            selectLocked = false;
            JustChangedMenuButton = false;
        }

        public override void OnClick()
        {
            // Each case guards itself; cases that change screens play the cancel or pressed sound
            // and hand focus back, while cases that only change a value rely on
            // JustChangedMenuButton to avoid repeats.
            switch (menuButtonType)
            {
                case MenuButtonType.BackProgress:
                    // Without a controller nothing happens, not even the sound.
                    if(mainMenuController != null)
                    {
                        // Pending changes are written to storage before leaving the panel, and the
                        // flag is cleared so the next back press does not save again.
                        if (mainMenuController.NeedsToSave)
                        {
                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                            mainMenuController.NeedsToSave = false;
                        }

                        // The start menu is shown before the panel is hidden, and its buttons are
                        // made interactable again before focus is moved onto one of them.
                        mainMenuController.MainMenuScreen.SetActive(true);
                        mainMenuController.ProgressPanelGO.SetActive(false);
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                        mainMenuController.CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                        mainMenuController.MakeMenuButtonsInteractable();
                        // For any non-mouse controller a start-menu button is focused explicitly
                        // so navigation can continue; mouse users get no selection.
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            // The index given to SelectButtonFromNumber differs per back button: 1
                            // here, 2 for Options, and 0 for Story, Leaderboards and ship select.
                            mainMenuController.CurrentSelectedMenuButton = 1;
                            // Clearing first means the following SetSelectedGameObject counts as a
                            // new selection even when the same button was already selected, so its
                            // select handling runs again.
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(mainMenuController.SelectButtonFromNumber(mainMenuController.CurrentSelectedMenuButton).gameObject);

                        }
                        else
                        {
                            // For mouse users the cursor is reset to the arrow image with its
                            // hotspot at the top-left corner, and nothing stays selected.
                            Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(null);
                        }
                    }
                    break;
                // Follows the same order as BackProgress, but hides the options panel and focuses
                // start-menu index 2.
                case MenuButtonType.BackOptions:
                    if (mainMenuController != null)
                    {
                        if (mainMenuController.NeedsToSave)
                        {
                            LongTermMemory.longTermMemory.SaveTelraVanGame();
                            mainMenuController.NeedsToSave = false;
                        }

                        mainMenuController.MainMenuScreen.SetActive(true);
                        mainMenuController.OptionsPanelGO.SetActive(false);
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                        mainMenuController.CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                        mainMenuController.MakeMenuButtonsInteractable();
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            mainMenuController.CurrentSelectedMenuButton = 2;
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(mainMenuController.SelectButtonFromNumber(mainMenuController.CurrentSelectedMenuButton).gameObject);
                        }
                        else
                        {
                            Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(null);
                        }
                    }
                    break;
                // Closes the intro overlay opened by OpenStory and makes the menu buttons
                // interactable again, but does not save or change CurrentMenuScreen.
                case MenuButtonType.BackStory:
                    if (mainMenuController != null)
                    {
                        mainMenuController.MakeMenuButtonsInteractable();
                        mainMenuController.IntroUIScreen.SetActive(false);
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            mainMenuController.CurrentSelectedMenuButton = 0;
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(mainMenuController.SelectButtonFromNumber(mainMenuController.CurrentSelectedMenuButton).gameObject);
                        }
                        else
                        {
                            Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(null);
                        }
                    }
                    break;
                // The leaderboard screen object lives on TheBrain.control rather than on the menu
                // controller, but the null check on mainMenuController still gates the whole
                // branch.
                case MenuButtonType.BackLeaderboards:
                    if (mainMenuController != null)
                    {
                        mainMenuController.MakeMenuButtonsInteractable();
                        TheBrain.control.SteamLBScreenGO.SetActive(false);
                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            mainMenuController.CurrentSelectedMenuButton = 0;
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(mainMenuController.SelectButtonFromNumber(mainMenuController.CurrentSelectedMenuButton).gameObject);
                        }
                        else
                        {
                            Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(null);
                        }
                    }
                    break;
                // Plays the pressed sound at high volume, shows the intro overlay and locks the
                // start-menu buttons so they cannot be used behind it; BackStory reverses both.
                case MenuButtonType.OpenStory:
                    if (!JustChangedMenuButton)
                    {
                        if (mainMenuController != null)
                        {
                            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.HighVol);
                            mainMenuController.IntroUIScreen.SetActive(true);
                            mainMenuController.MakeMenuButtonsNotInteractable();
                        }
                        // Set even when mainMenuController is null, so a second click within the
                        // debounce window is still ignored.
                        JustChangedMenuButton = true;
                        StopCoroutine(ChangeMenuButtonCo());
                        // Clears JustChangedMenuButton 0.2 real seconds later; every debounced
                        // branch below uses the same pattern.
                        StartCoroutine(ChangeMenuButtonCo());
                    }
                    break;
                // The three leaderboard branches only forward to the LeaderboardPanelHandler on
                // the leaderboard screen object and play no sound here.
                case MenuButtonType.ChangeLeaderboardType:
                    if (!JustChangedMenuButton)
                    {
                        TheBrain.control.SteamLBScreenGO.GetComponent<LeaderboardPanelHandler>().ChangeBoardStyle();
                        JustChangedMenuButton = true;
                        StopCoroutine(ChangeMenuButtonCo());
                        StartCoroutine(ChangeMenuButtonCo());
                    }
                    break;
                case MenuButtonType.CycleLeaderboardUp:
                    if (!JustChangedMenuButton)
                    {
                        TheBrain.control.SteamLBScreenGO.GetComponent<LeaderboardPanelHandler>().ChangeLeaderboardUp();
                        JustChangedMenuButton = true;
                        StopCoroutine(ChangeMenuButtonCo());
                        StartCoroutine(ChangeMenuButtonCo());
                    }
                    break;
                case MenuButtonType.CycleLeaderboardDown:
                    if (!JustChangedMenuButton)
                    {
                        TheBrain.control.SteamLBScreenGO.GetComponent<LeaderboardPanelHandler>().ChangeLeaderboardDown();
                        JustChangedMenuButton = true;
                        StopCoroutine(ChangeMenuButtonCo());
                        StartCoroutine(ChangeMenuButtonCo());
                    }
                    break;
                // Acts in two stages: if P1 is not ready the ship select screen is left for the
                // main menu; if P1 is ready, the press only un-readies P1 and stays on ship
                // select.
                case MenuButtonType.ChooseShipsBack:
                    if(mainMenuController != null && !JustChangedMenuButton)
                    {
                        if (!mainMenuController.P1Ready)
                        {
                            // Same save-before-leave rule as the other back buttons.
                            if (mainMenuController.NeedsToSave)
                            {
                                LongTermMemory.longTermMemory.SaveTelraVanGame();
                                mainMenuController.NeedsToSave = false;
                            }
                            mainMenuController.ShipSelectScreen.SetActive(false);
                            mainMenuController.MainMenuScreen.SetActive(true);
                            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            mainMenuController.CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                            mainMenuController.MakeMenuButtonsInteractable();
                            // Co-op controller assignments are dropped and control is given back
                            // to P1, and any running ready countdown is stopped, so leaving ship
                            // select cannot start a match.
                            ControlTypeDetectScript.controlDetectStatic.UnSetCoopControllersAndResetContsToP1();
                            mainMenuController.StopReadyCountDown();
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                mainMenuController.CurrentSelectedMenuButton = 0;
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(mainMenuController.SelectButtonFromNumber(mainMenuController.CurrentSelectedMenuButton).gameObject);

                                // On a PS4 controller the light is set to black when returning to
                                // the main menu.
                                if(ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.ps4)
                                {
                                    ControlTypeDetectScript.controlDetectStatic._currentDS4.SetLightColor(Color.black);
                                }
                            }
                            // StopCoroutine with a string only stops a coroutine that was started
                            // by that same name on the detector; HasSpawned2P and
                            // MouseBeenTriggered are reset so the next visit to ship select starts
                            // with no second player recorded.
                            ControlTypeDetectScript.controlDetectStatic.StopCoroutine("P2HasSpawnedCheckCo");
                            ControlTypeDetectScript.controlDetectStatic.HasSpawned2P = false;
                            ControlTypeDetectScript.controlDetectStatic.MouseBeenTriggered = false;
                            // This second check also covers the mouse path, where the arrow cursor
                            // is restored and selection cleared.
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                mainMenuController.CurrentSelectedMenuButton = 0;
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(mainMenuController.SelectButtonFromNumber(mainMenuController.CurrentSelectedMenuButton).gameObject);
                            }
                            else
                            {
                                Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(null);
                            }
                        }
                        else
                        {
                            // Un-ready path: P1's ship selector buttons become usable again and
                            // focus returns to the P1 selector button last recorded by the
                            // controller.
                            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                            mainMenuController.Player1NotReady();
                            mainMenuController.MakeP1ShipSelectorCoopButtonsInteractable();
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(mainMenuController.ShipSelButtonFromNumber(mainMenuController.CurrentSelectedP1ShipSelectorButton, false).gameObject);
                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }
                    }
                    break;
                // In co-op, only the active co-op player who does not hold the keyboard can change
                // match length; in single player the keyboard check is skipped, and in both cases
                // the change is refused once P1 is ready.
                case MenuButtonType.GameTimeUp:
                    if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if (!ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                        {
                            if (mainMenuController != null && !mainMenuController.P1Ready && !JustChangedMenuButton)
                            {
                                TheBrain.control.MatchLengthUp();
                                // The label shows minutes below the maximum and dashes at or above
                                // it; for example a CurrentMatchLength of 5 with a larger
                                // MaxMatchLength gives the localized MatchLength text followed by
                                // ": 5m".
                                if (TheBrain.control.CurrentMatchLength < TheBrain.MaxMatchLength)
                                {
                                    mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": " + TheBrain.control.CurrentMatchLength.ToString() + "m";
                                }
                                else
                                {
                                    mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": --";
                                }
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                    }
                    else
                    {
                        if (mainMenuController != null && !mainMenuController.P1Ready && !JustChangedMenuButton)
                        {
                            TheBrain.control.MatchLengthUp();
                            if (TheBrain.control.CurrentMatchLength < TheBrain.MaxMatchLength)
                            {
                                mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": " + TheBrain.control.CurrentMatchLength.ToString() + "m";
                            }
                            else
                            {
                                mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": --";
                            }
                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }
                    }
                    
                    break;
                // Mirrors GameTimeUp with MatchLengthDown and the same guards and label rule.
                case MenuButtonType.GameTimeDown:
                    if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if (!ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                        {
                            if (mainMenuController != null && !mainMenuController.P1Ready && !JustChangedMenuButton)
                            {
                                TheBrain.control.MatchLengthDown();
                                if (TheBrain.control.CurrentMatchLength < TheBrain.MaxMatchLength)
                                {
                                    mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": " + TheBrain.control.CurrentMatchLength.ToString() + "m";
                                }
                                else
                                {
                                    mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": --";
                                }
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                    }
                    else
                    {
                        if (mainMenuController != null && !mainMenuController.P1Ready && !JustChangedMenuButton)
                        {
                            TheBrain.control.MatchLengthDown();
                            if (TheBrain.control.CurrentMatchLength < TheBrain.MaxMatchLength)
                            {
                                mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": " + TheBrain.control.CurrentMatchLength.ToString() + "m";
                            }
                            else
                            {
                                mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": --";
                            }
                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }
                    }
                    break;
                // Both branches buy and unlock P1's ship. The flag is set but no
                // ChangeMenuButtonCo is started, so further BuyShip clicks on this instance are
                // ignored until OnEnable clears the flag.
                case MenuButtonType.BuyShip:
                    if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if (mainMenuController != null && !JustChangedMenuButton)
                        {
                            mainMenuController.BuyAndUnlockShip(TheBrain.control.P1Ship);
                            JustChangedMenuButton = true;
                        }
                    }
                    else
                    {
                        if (mainMenuController != null && !JustChangedMenuButton)
                        {
                            mainMenuController.BuyAndUnlockShip(TheBrain.control.P1Ship);
                            JustChangedMenuButton = true;
                        }
                    }
                    break;
                // Passing false cycles the voice for P1; in co-op this only happens while the
                // active co-op player does not hold the keyboard.
                case MenuButtonType.ChangeVoiceP1:
                    if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if (!ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                        {
                            if (mainMenuController != null && !JustChangedMenuButton)
                            {
                                mainMenuController.CycleAIPilotVoices(false);
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                    }
                    else
                    {
                        if (mainMenuController != null && !JustChangedMenuButton)
                        {
                            mainMenuController.CycleAIPilotVoices(false);
                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }
                    }
                    break;
                // Passing true cycles the voice for P2. This only happens in co-op and only while
                // the active co-op player holds the keyboard; outside co-op the branch does
                // nothing.
                case MenuButtonType.ChangeVoiceP2:
                    if(ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                        {
                            if (mainMenuController != null && !JustChangedMenuButton)
                            {
                                mainMenuController.CycleAIPilotVoices(true);
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                    }
                    break;
                // P2 can only back out of being ready: nothing happens unless the game is in
                // co-op, the active co-op player holds the keyboard and P2Ready is true. It never
                // leaves ship select.
                case MenuButtonType.ChooseShipsBackP2:
                    if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                        {
                            if (mainMenuController != null && !JustChangedMenuButton && mainMenuController.P2Ready)
                            {
                                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1f, TheBrain.control.LowVol);
                                mainMenuController.Player2NotReady();
                                mainMenuController.MakeP2ShipSelectorCoopButtonsInteractable();
                                EventSystem.current.SetSelectedGameObject(null);
                                // Focus goes to the P2 selector button last recorded by the
                                // controller.
                                EventSystem.current.SetSelectedGameObject(mainMenuController.ShipSelButtonFromNumber(mainMenuController.CurrentSelectedP2ShipSelectorButton, false).gameObject);
                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Raycasts every UI element under the current mouse position and logs the name of each
        /// hit; it returns nothing and changes no state.
        /// </summary>
        private void IsPointerOverUIObject()
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
            if (results.Count > 0)
            {
                for (int i = 0; i < results.Count; i++)
                {
                    Debug.Log(results[i].gameObject.name);
                }
            }
        }

        /// <summary>
        /// A non-interactable button ignores hover entirely, so there is no sound and no highlight.
        /// </summary>
        public override void OnMouseOver()
        {
            if (!thisButton.interactable)
            {
                return;
            }
            Debug.Log("Over StartButton");

            // In co-op a hover that belongs to the other player is turned away; firing the Normal
            // trigger keeps the button from showing a highlight for the player who is not using
            // it.
            if (ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                if (!isCoopButton)
                {
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                    {
                        thisButton.animator.SetTrigger("Normal");
                        return;
                    }
                }
                else
                {
                    if (!ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                    {
                        thisButton.animator.SetTrigger("Normal");
                        return;
                    }
                }
            }
            // Unlike OnSelect, the hover sound is not gated by selectLocked, but it sets the lock
            // so a select caused by the same hover stays silent.
            base.OnMouseOver();
            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
            selectLocked = true;
            StopCoroutine(UnlockSelectCo());
            StartCoroutine(UnlockSelectCo());
        }
        

        /// <summary>
        /// Uses the same co-op gating as hover, so navigation by the wrong player plays no sound.
        /// </summary>
        public void OnSelect(BaseEventData eventData)
        {
            if (ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                if (!isCoopButton)
                {
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                    {
                        return;
                    }
                }
                else
                {
                    if (!ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                    {
                        return;
                    }
                }
            }
            // Debounce example: a hover at 0.0s locks; a select at 0.05s is silent; a select at
            // 0.15s plays, because UnlockSelectCo cleared the lock at 0.1s.
            if (!selectLocked)
            {
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);
                selectLocked = true;
                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }

        /// <summary>
        /// The base exit handling only runs for the player this button belongs to, which matches
        /// the gating in OnMouseOver.
        /// </summary>
        public override void OnMouseExit()
        {
            if (ControlTypeDetectScript.controlDetectStatic.isCoop)
            {
                if (!isCoopButton)
                {
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                    {
                        return;
                    }
                }
                else
                {
                    if (!ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasKeyboard)
                    {
                        return;
                    }
                }
            }
                base.OnMouseExit();
        }

        /// <summary>
        /// Uses real time so the unlock still happens when Time.timeScale is 0.
        /// </summary>
        IEnumerator UnlockSelectCo()
        {
            yield return new WaitForSecondsRealtime(0.1f);
            selectLocked = false;
        }

        /// <summary>
        /// Public and real-time like UnlockSelectCo; the 0.2-second wait is longer than the
        /// 0.1-second select lock, so click repeats are held off longer than select sounds.
        /// </summary>
        public IEnumerator ChangeMenuButtonCo()
        {
            yield return new WaitForSecondsRealtime(0.2f);
            JustChangedMenuButton = false;
        }
    }
}
