/*
 * Drives pad and keyboard navigation of the pause menu, its quit confirmation panel and the
 * game-over screen, on a canvas kept as a single instance across scene loads. Each frame Update
 * checks which screens TheBrain.control has active. On the first frame a screen is seen open, it
 * picks a starting selection based on whether the mouse is the detected control type. It then
 * reads vertical and horizontal axes and Select/Cancel from one player, or in co-op from either of
 * two players. Moves go through the Next...Button methods, which keep an integer index in step
 * with the EventSystem selection, and clicks call OnClick on the component that index points to.
 * The shared JustChangedMenuButton flag, set on each accepted move or click and cleared by
 * ChangeMenuButtonCo, spaces out input from a held stick or button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using TMPro;

namespace TelraVan
{
    /// <summary>
    /// All navigation state lives in the public and private fields of the one surviving instance.
    /// OnEnable puts the selection indices and the open-screen flags back to their starting values.
    /// </summary>
    public class PersistentUICanvasScript : MonoBehaviour
    {


        //singleton
        [HideInInspector]
        public static PersistentUICanvasScript persistentUICanvas;


        /// <summary>
        /// Index into the pause list as NextPauseButtonUp/Down walk it: 0 PauseResumeButton, 1
        /// PauseQuitTMButton, 2 master, 3 music, 4 SFX, 5 voice slider. Only 0 and 1 have Select
        /// actions in Update; on the sliders, Select does nothing here.
        /// </summary>
        public int CurrentSelectedPauseButton = 0;

        /// <summary>
        /// Game-over index: -1 GameOverTwitterButton, 0 GameOverTryAgainButton, 1
        /// GameOverQuitTmButton. Because it starts at 0, the first move up reaches -1 rather than
        /// the list beginning at its top entry.
        /// </summary>
        public int CurrentSelectedGameOverButton = 0;

        /// <summary>
        /// Quit panel choice: 0 is PauseQuitYesButton and 1 is PauseQuitNoButton. Starting at 1
        /// means Select without any horizontal input picks No. Update never resets it when the
        /// panel opens, so it keeps the last choice until OnEnable runs again.
        /// </summary>
        public int CurrentSelectedQuitYesNoButton = 1;

        /// <summary>
        /// Cooldown shared by all three screens. While it is true, axis moves and pause-menu clicks
        /// are ignored. It is set after each accepted move or click and cleared by
        /// ChangeMenuButtonCo, so a stick held past the dead zone steps once per MenuButtonTimeGap
        /// instead of once per frame.
        /// </summary>
        public bool JustChangedMenuButton = false;

        /// <summary>
        /// Seconds before JustChangedMenuButton clears, counted by WaitForSecondsRealtime, which
        /// ignores Time.timeScale, so the gap still runs out while time is scaled to zero. Example:
        /// holding down from Resume moves to index 1 at once, to 2 about 0.3 s later, and so on
        /// until 5.
        /// </summary>
        public float MenuButtonTimeGap = 0.3f;

        public bool NeedsToSave = false;

        /// <summary>
        /// Keeps one canvas across scene loads. The first instance claims the static and is marked
        /// DontDestroyOnLoad, and any later copy destroys its whole GameObject.
        /// </summary>
        private void Awake()
        {


            //singleton - get rid of this if it already exists on the persistent
            if (persistentUICanvas == null)
            {
                //dont delete this singleton if this is the first instance of it existing - since its the only one
                DontDestroyOnLoad(gameObject);

                persistentUICanvas = this;





            }
            else if (persistentUICanvas != this)
            {
                // Unity defers Destroy to the end of the frame, so this copy's OnEnable still
                // runs; it resets only the copy's own fields and leaves the static pointing at the
                // first instance.
                Destroy(gameObject);
            }


        }


        /// <summary>
        /// Runs on every enable, not just the first, so hiding and showing the canvas starts
        /// navigation fresh. The indices go back to Resume, TryAgain and No. Both last-update flags
        /// are cleared, so a screen that is already open is treated as newly opened on the next
        /// Update.
        /// </summary>
        private void OnEnable()
        {

            NeedsToSave = false;

            CurrentSelectedPauseButton = 0;

            CurrentSelectedGameOverButton = 0;

            CurrentSelectedQuitYesNoButton = 1;

            pauseWasOpenLastUpdate = false;

            gameOverWasOpenLastUpdate = false;



        }


        //menu bools last update

        private bool pauseWasOpenLastUpdate = false;

        /// <summary>
        /// Snapshots of PauseMenuUIScreen and GameOverUIScreen activeSelf, taken at the end of each
        /// Update. Comparing them with the current state finds the first frame a screen is open.
        /// </summary>
        private bool gameOverWasOpenLastUpdate = false;


        /// <summary>
        /// Polls rather than reacting to events. The pause block and the game-over block are
        /// independent ifs, so if both screens were active, both would read the same input this
        /// frame. Inside the pause block, vertical moves are handled before Select. When a move and
        /// a Select land on one frame, the move arms the cooldown and that Select is dropped.
        /// </summary>
        private void Update()
        {





            //handles menus
            if (TheBrain.control.PauseMenuUIScreen.activeSelf == true)
            {
                //just did first opened
                if (pauseWasOpenLastUpdate == false)
                {
                    // First frame open. With mouse control nothing is highlighted, but the index
                    // is still 0, so a Select press from the player input would trigger Resume.
                    // With other control types, PauseResumeButton gets focus and the cursor is
                    // hidden.
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                        CurrentSelectedPauseButton = 0;
                    }
                    else
                    {
                        //move this here to make sure it clicks the right one
                        EventSystem.current.SetSelectedGameObject(null);
                        // The null clear just before makes this a real change even when Resume was
                        // already selected, so its select events run again. Every selection in
                        // this class is made with the same null-then-target pair.
                        EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseResumeButton.gameObject);
                        CurrentSelectedPauseButton = 0;
                        Cursor.visible = false;
                    }

                }




                // Applied every frame the pause screen is open, so the cursor follows the detected
                // control type if the player switches between mouse and pad mid-menu.
                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    Cursor.visible = true;
                }
                else
                {
                    Cursor.visible = false;
                }


                // Single player reads only CurrentActivePlayer. The else branch is the same logic
                // with each input check OR-ed with CurrentActiveCoopPlayer, so a change to one
                // branch needs mirroring in the other.
                if (ControlTypeDetectScript.controlDetectStatic.isCoop == false)
                {
                    //main menu change stuff
                    if (TheBrain.control.PauseQuiYesNoPanel.activeSelf == false && ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                    {
                        // An axis reading below -0.2 counts as down, and the band from -0.2 to 0.2
                        // is a dead zone. Example: -0.5 steps down one entry, while -0.1 does
                        // nothing. The test above also blocks vertical moves while
                        // PauseQuiYesNoPanel is open.
                        if (JustChangedMenuButton == false)
                        {

                            // With nothing selected, for instance after the mouse branch cleared
                            // the selection, the first move lands on Resume and resets the index
                            // instead of stepping. This puts the index and the highlighted object
                            // back in agreement.
                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseResumeButton.gameObject);
                                CurrentSelectedPauseButton = 0;
                            }
                            else
                            {
                                // Steps from CurrentSelectedPauseButton, not from whatever the
                                // EventSystem currently has selected.
                                NextPauseButtonDown();



                            }







                            // The cooldown is armed whether the move stepped, landed on Resume, or
                            // hit the end of the list.
                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }

                    }
                    else if (TheBrain.control.PauseQuiYesNoPanel.activeSelf == false && ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                    {
                        if (JustChangedMenuButton == false)
                        {
                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseResumeButton.gameObject);
                                CurrentSelectedPauseButton = 0;

                            }
                            else
                            {
                                // A positive axis steps up. At index 0, NextPauseButtonUp leaves
                                // the selection as it is, so there is no wrap to the bottom.
                                NextPauseButtonUp();



                            }

                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }

                    }





                    //if clicked button - the actual clicking part
                    if (TheBrain.control.PauseQuiYesNoPanel.activeSelf == false)
                    {
                        {
                            // Select acts on the stored index, not the EventSystem selection.
                            // Indices 2 to 5 match neither branch and are ignored here.
                            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                            {
                                if (CurrentSelectedPauseButton == 0)
                                {
                                    if (JustChangedMenuButton == false)
                                    {
                                        // The Resume action itself lives in
                                        // PauseMenuButtonScript.OnClick, reached through
                                        // GetComponent on the button. The press first calls
                                        // TheBrain.control with ButtonPressedAudioClip at HighVol.
                                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1, TheBrain.control.HighVol);
                                        TheBrain.control.PauseResumeButton.GetComponent<PauseMenuButtonScript>().OnClick();
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                    }


                                }
                                else if (CurrentSelectedPauseButton == 1)
                                {
                                    if (JustChangedMenuButton == false)
                                    {
                                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1, TheBrain.control.HighVol);
                                        // If this OnClick opens PauseQuiYesNoPanel, the panel
                                        // block below runs in the same frame while Select still
                                        // reports down. The cooldown armed on the next line is
                                        // what stops that one press from also confirming the
                                        // Yes/No choice.
                                        TheBrain.control.PauseQuitTMButton.GetComponent<PauseMenuButtonScript>().OnClick();
                                        JustChangedMenuButton = true;
                                        StopCoroutine(ChangeMenuButtonCo());
                                        StartCoroutine(ChangeMenuButtonCo());
                                    }


                                }

                            }
                        }



                    }
                    // This is a separate if, not an else. It is evaluated after the click above,
                    // so it sees whatever panel state that click left behind.
                    if (TheBrain.control.PauseQuiYesNoPanel.activeSelf == true)
                    {
                        //dont want to do all the controls update stuff unless quit screen is open

                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                        {
                            // The choice comes from the stored index, not from the EventSystem
                            // selection. Yes uses ButtonPressedAudioClip at HighVol, and No uses
                            // ButtonCancelAudioClip at LowVol, before each button's
                            // PauseQuiYesNoButtonScript.OnClick.
                            if (CurrentSelectedQuitYesNoButton == 0)
                            {
                                if (JustChangedMenuButton == false)
                                {
                                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1, TheBrain.control.HighVol);
                                    TheBrain.control.PauseQuitYesButton.GetComponent<PauseQuiYesNoButtonScript>().OnClick();
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }


                            }
                            if (CurrentSelectedQuitYesNoButton == 1)
                            {
                                if (JustChangedMenuButton == false)
                                {
                                    // This runs only when the stored choice is still 1. That
                                    // includes the case where the panel opened and the player
                                    // pressed Select without any horizontal input.
                                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1, TheBrain.control.LowVol);
                                    TheBrain.control.PauseQuitNoButton.GetComponent<PauseQuiYesNoButtonScript>().OnClick();
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }


                            }

                        }


                        //closes quit screen
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel"))
                        {
                            //this sets both back to normal when theyre closed as well in case they had pressed quit in the middle of changing either
                            TheBrain.control.PauseResumeButton.interactable = true;
                            TheBrain.control.PauseQuitTMButton.interactable = true;

                            TheBrain.control.PauseMasterVolSlider.interactable = true;
                            TheBrain.control.PauseMusicVolSlider.interactable = true;
                            TheBrain.control.PauseSFXVolSlider.interactable = true;


                            // For pad or keyboard, focus returns to PauseQuitTMButton.
                            // CurrentSelectedPauseButton is not touched, so a later vertical move
                            // steps from whatever index was stored.
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitTMButton.gameObject);
                            }


                            // Cancel hides the panel without calling the No button's OnClick and
                            // without a sound. The horizontal handling below still runs this
                            // frame, because the panel check was made on entry to this block.
                            TheBrain.control.PauseQuiYesNoPanel.SetActive(false);
                        }




                        //changes between two buttons with input
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.2f)
                        {
                            // Left moves only from No to Yes, and right, below, only from Yes to
                            // No. If something else is selected, such as PauseQuitTMButton,
                            // neither matches and the push just arms the cooldown.
                            if (JustChangedMenuButton == false)
                            {
                                if (EventSystem.current.currentSelectedGameObject == null)
                                {
                                    // When nothing is selected, focus goes to No and the choice
                                    // becomes 1, whichever direction was pushed.
                                    EventSystem.current.SetSelectedGameObject(null);
                                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitNoButton.gameObject);
                                    CurrentSelectedQuitYesNoButton = 1;
                                }
                                else
                                {
                                    // The choice index is rewritten from the actual EventSystem
                                    // selection here, unlike the pause list, which steps from its
                                    // stored index.
                                    if (EventSystem.current.currentSelectedGameObject == TheBrain.control.PauseQuitNoButton.gameObject)
                                    {
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitYesButton.gameObject);
                                        CurrentSelectedQuitYesNoButton = 0;
                                    }
                                }





                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }

                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.2f)
                        {
                            if (JustChangedMenuButton == false)
                            {
                                if (EventSystem.current.currentSelectedGameObject == null)
                                {
                                    EventSystem.current.SetSelectedGameObject(null);
                                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitNoButton.gameObject);
                                    CurrentSelectedQuitYesNoButton = 1;

                                }
                                else
                                {
                                    // Mirror of the left case. Example: with Yes focused and
                                    // choice 0, a push right focuses No and sets the choice to 1;
                                    // another push right changes nothing.
                                    if (EventSystem.current.currentSelectedGameObject == TheBrain.control.PauseQuitYesButton.gameObject)
                                    {
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitNoButton.gameObject);
                                        CurrentSelectedQuitYesNoButton = 1;

                                    }
                                }

                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }

                        }
                    }
                }
                //coop version
                else
                {
                    //main menu change stuff
                    if (TheBrain.control.PauseQuiYesNoPanel.activeSelf == false && (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIVertical") < -0.2f))
                    {
                        // Either player's stick past the dead zone counts. If one pushes down and
                        // the other up on the same frame, the down test is checked first and wins.
                        if (JustChangedMenuButton == false)
                        {
                            //changes currently selected

                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseResumeButton.gameObject);
                                CurrentSelectedPauseButton = 0;
                            }
                            else
                            {
                                NextPauseButtonDown();



                            }







                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }

                    }
                    else if (TheBrain.control.PauseQuiYesNoPanel.activeSelf == false && (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIVertical") > 0.2f))
                    {
                        if (JustChangedMenuButton == false)
                        {
                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseResumeButton.gameObject);
                                CurrentSelectedPauseButton = 0;

                            }
                            else
                            {
                                NextPauseButtonUp();



                            }

                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }

                    }




                    //if clicked button - the actual clicking part
                    if (TheBrain.control.PauseQuiYesNoPanel.activeSelf == false)
                    {
                        // Select from either player is accepted. Both pressing on the same frame
                        // still gives one action, since the branches are keyed on one index and
                        // the cooldown is armed after it.
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select") || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Select"))
                        {
                            if (CurrentSelectedPauseButton == 0)
                            {
                                //was causing a problem when pressing resume by itself and it immediately opening the quit screen on /next frame when you click quit
                                if (JustChangedMenuButton == false)
                                {
                                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1, TheBrain.control.HighVol);
                                    TheBrain.control.PauseResumeButton.GetComponent<PauseMenuButtonScript>().OnClick();
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }


                            }
                            else if (CurrentSelectedPauseButton == 1)
                            {
                                if (JustChangedMenuButton == false)
                                {
                                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1, TheBrain.control.HighVol);
                                    TheBrain.control.PauseQuitTMButton.GetComponent<PauseMenuButtonScript>().OnClick();
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }
                            }

                        }
                    }
                    if (TheBrain.control.PauseQuiYesNoPanel.activeSelf == true)
                    {
                        //dont want to do all the controls update stuff unless quit screen is open

                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select") || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Select"))
                        {
                            if (CurrentSelectedQuitYesNoButton == 0)
                            {
                                if (JustChangedMenuButton == false)
                                {
                                    // Same Yes/No handling as single player, with Select accepted
                                    // from either player and the same cooldown gate.
                                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1, TheBrain.control.HighVol);
                                    TheBrain.control.PauseQuitYesButton.GetComponent<PauseQuiYesNoButtonScript>().OnClick();
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }


                            }
                            if (CurrentSelectedQuitYesNoButton == 1)
                            {
                                if (JustChangedMenuButton == false)
                                {
                                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonCancelAudioClip, transform, 1, TheBrain.control.LowVol);
                                    TheBrain.control.PauseQuitNoButton.GetComponent<PauseQuiYesNoButtonScript>().OnClick();
                                    JustChangedMenuButton = true;
                                    StopCoroutine(ChangeMenuButtonCo());
                                    StartCoroutine(ChangeMenuButtonCo());
                                }


                            }

                        }


                        //closes quit screen
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Cancel") || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Cancel"))
                        {
                            //this sets both back to normal when theyre closed as well in case they had pressed quit in the middle of changing either
                            TheBrain.control.PauseResumeButton.interactable = true;
                            TheBrain.control.PauseQuitTMButton.interactable = true;

                            TheBrain.control.PauseMasterVolSlider.interactable = true;
                            TheBrain.control.PauseMusicVolSlider.interactable = true;
                            TheBrain.control.PauseSFXVolSlider.interactable = true;

                            // Same close path as single player: re-enable the listed controls,
                            // refocus PauseQuitTMButton for non-mouse control, then hide the
                            // panel.
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitTMButton.gameObject);
                            }


                            TheBrain.control.PauseQuiYesNoPanel.SetActive(false);
                        }




                        //changes between two buttons with input
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") < -0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIHorizontal") < -0.2f)
                        {
                            // Left from either player is tested before right, so opposite
                            // horizontal pushes from the two players resolve to left.
                            if (JustChangedMenuButton == false)
                            {
                                //changes currently selected

                                if (EventSystem.current.currentSelectedGameObject == null)
                                {
                                    EventSystem.current.SetSelectedGameObject(null);
                                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitNoButton.gameObject);
                                    CurrentSelectedQuitYesNoButton = 1;
                                }
                                else
                                {
                                    if (EventSystem.current.currentSelectedGameObject == TheBrain.control.PauseQuitNoButton.gameObject)
                                    {
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitYesButton.gameObject);
                                        CurrentSelectedQuitYesNoButton = 0;
                                    }
                                }





                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }

                        }
                        else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIHorizontal") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIHorizontal") > 0.2f)
                        {
                            if (JustChangedMenuButton == false)
                            {
                                if (EventSystem.current.currentSelectedGameObject == null)
                                {
                                    EventSystem.current.SetSelectedGameObject(null);
                                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitNoButton.gameObject);
                                    CurrentSelectedQuitYesNoButton = 1;

                                }
                                else
                                {
                                    if (EventSystem.current.currentSelectedGameObject == TheBrain.control.PauseQuitYesButton.gameObject)
                                    {
                                        EventSystem.current.SetSelectedGameObject(null);
                                        EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitNoButton.gameObject);
                                        CurrentSelectedQuitYesNoButton = 1;

                                    }
                                }

                                JustChangedMenuButton = true;
                                StopCoroutine(ChangeMenuButtonCo());
                                StartCoroutine(ChangeMenuButtonCo());
                            }

                        }
                    }
                }
            }


            //game over screen
            if (TheBrain.control.GameOverUIScreen.activeSelf == true)
            {

                //just did first opened
                if (gameOverWasOpenLastUpdate == false)
                {
                    // First frame the game-over screen is seen open. Mouse control leaves nothing
                    // selected, and other control types focus GameOverTryAgainButton. Either way
                    // the index is 0, so the first move up goes to the -1 entry.
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                        CurrentSelectedGameOverButton = 0;
                    }
                    else
                    {
                        //move this here to make sure it clicks the right one
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverTryAgainButton.gameObject);
                        CurrentSelectedGameOverButton = 0;
                        Cursor.visible = false;
                    }

                }




                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    Cursor.visible = true;
                }
                else
                {
                    Cursor.visible = false;
                }


                // Nothing here checks PauseQuiYesNoPanel, so the game-over list is navigable
                // whenever its screen is active.
                if (ControlTypeDetectScript.controlDetectStatic.isCoop == false)
                {

                    //main menu change stuff
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f)
                    {
                        if (JustChangedMenuButton == false)
                        {

                            // Example: the screen opens under mouse control, then a pad pushes
                            // down. This frame only selects TryAgain at index 0, and about 0.3 s
                            // later a push still held reaches QuitTm at 1.
                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverTryAgainButton.gameObject);
                                CurrentSelectedGameOverButton = 0;
                            }
                            else
                            {
                                // Like the pause list, this steps from the stored
                                // CurrentSelectedGameOverButton.
                                NextGameOverButtonDown();
                            }
                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());

                        }

                    }
                    else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f)
                    {
                        if (JustChangedMenuButton == false)
                        {
                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverTryAgainButton.gameObject);
                                CurrentSelectedGameOverButton = 0;

                            }
                            else
                            {
                                NextGameOverButtonUp();
                            }

                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }

                    }



                    //if clicked button - the actual clicking part
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select"))
                    {
                        // Unlike the pause menu, Select here has no JustChangedMenuButton check
                        // and makes no audio call, so it fires on every frame GetButtonDown
                        // reports. -1 calls TwitterButtonScript.OnClick, while 0 and 1 go through
                        // PauseMenuButtonScript.
                        if (CurrentSelectedGameOverButton == -1)
                        {
                            TheBrain.control.GameOverTwitterButton.GetComponent<TwitterButtonScript>().OnClick();
                        }
                        else if (CurrentSelectedGameOverButton == 0)
                        {
                            TheBrain.control.GameOverTryAgainButton.GetComponent<PauseMenuButtonScript>().OnClick();
                        }
                        else if (CurrentSelectedGameOverButton == 1)
                        {
                            TheBrain.control.GameOverQuitTmButton.GetComponent<PauseMenuButtonScript>().OnClick();
                        }

                    }
                }
                //coop version
                else
                {
                    //main menu change stuff
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") < -0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIVertical") < -0.2f)
                    {
                        // Same navigation as single player, with either player's input accepted.
                        // Down is tested before up.
                        if (JustChangedMenuButton == false)
                        {
                            //changes currently selected

                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverTryAgainButton.gameObject);
                                CurrentSelectedGameOverButton = 0;
                            }
                            else
                            {
                                NextGameOverButtonDown();
                            }







                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }

                    }
                    else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("UIVertical") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetAxis("UIVertical") > 0.2f)
                    {
                        if (JustChangedMenuButton == false)
                        {
                            if (EventSystem.current.currentSelectedGameObject == null)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverTryAgainButton.gameObject);
                                CurrentSelectedGameOverButton = 0;

                            }
                            else
                            {
                                NextGameOverButtonUp();


                            }

                            JustChangedMenuButton = true;
                            StopCoroutine(ChangeMenuButtonCo());
                            StartCoroutine(ChangeMenuButtonCo());
                        }

                    }




                    //if clicked button - the actual clicking part
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Select") || ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("Select"))
                    {
                        // Same Select handling as single player, with no cooldown check. A press
                        // from either player on the same frame still triggers only the branch for
                        // the one stored index.
                        if (CurrentSelectedGameOverButton == -1)
                        {
                            TheBrain.control.GameOverTwitterButton.GetComponent<TwitterButtonScript>().OnClick();
                        }
                        else if (CurrentSelectedGameOverButton == 0)
                        {
                            TheBrain.control.GameOverTryAgainButton.GetComponent<PauseMenuButtonScript>().OnClick();
                        }
                        else if (CurrentSelectedGameOverButton == 1)
                        {
                            TheBrain.control.GameOverQuitTmButton.GetComponent<PauseMenuButtonScript>().OnClick();
                        }
                    }

                }



            }


            //end of the menus stuff - do some constant number per frame stuff
            pauseWasOpenLastUpdate = TheBrain.control.PauseMenuUIScreen.activeSelf;
            // Both snapshots are taken after all handling, so the next frame compares against this
            // frame's final state. If something this frame hid a screen, its flag is false, and
            // reopening it later counts as a fresh open.
            gameOverWasOpenLastUpdate = TheBrain.control.GameOverUIScreen.activeSelf;
        }

        //change button
        public void NextPauseButtonUp()
        {
            // Moves focus one entry toward Resume and keeps the index in step. Index 0 and any
            // value outside 0 to 5 fall through unchanged, so the list has no wrap.
            switch (CurrentSelectedPauseButton)
            {
                case 0:
                    break;
                case 1:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseResumeButton.gameObject);
                    CurrentSelectedPauseButton = 0;
                    break;


                case 2:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitTMButton.gameObject);
                    CurrentSelectedPauseButton = 1;
                    break;
                // Each case selects the object for the index one lower. From 3 it goes to
                // PauseMasterVolSlider at 2, matching the order NextPauseButtonDown walks.
                case 3:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseMasterVolSlider.gameObject);
                    CurrentSelectedPauseButton = 2;
                    break;
                case 4:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseMusicVolSlider.gameObject);
                    CurrentSelectedPauseButton = 3;
                    break;
                case 5:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseSFXVolSlider.gameObject);
                    CurrentSelectedPauseButton = 4;
                    break;
                default:
                    break;
            }
        }

        public void NextPauseButtonDown()
        {
            // Mirror of the up method: each case selects the object for the index plus one, ending
            // at PauseVoiceVolSlider at 5. At 5, or at an out-of-range index, nothing changes.
            // Example: from 3, down selects PauseSFXVolSlider and sets 4.
            switch (CurrentSelectedPauseButton)
            {
                case 0:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitTMButton.gameObject);
                    CurrentSelectedPauseButton = 1;
                    break;
                case 1:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseMasterVolSlider.gameObject);
                    CurrentSelectedPauseButton = 2;
                    break;
                case 2:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseMusicVolSlider.gameObject);
                    CurrentSelectedPauseButton = 3;
                    break;
                case 3:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseSFXVolSlider.gameObject);
                    CurrentSelectedPauseButton = 4;
                    break;


                // PauseVoiceVolSlider is reached only on the way down. Going up from 5 returns to
                // the SFX slider at 4.
                case 4:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseVoiceVolSlider.gameObject);
                    CurrentSelectedPauseButton = 5;
                    break;
                case 5:
                    break;
                default:
                    break;
            }
        }

        public void NextGameOverButtonUp()
        {
            // The list has three entries: -1, 0 and 1. Up from 0 reaches GameOverTwitterButton at
            // -1, and up from -1 falls to default and stays.
            switch (CurrentSelectedGameOverButton)
            {
                case 0:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverTwitterButton.gameObject);
                    CurrentSelectedGameOverButton = -1;
                    break;
                case 1:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverTryAgainButton.gameObject);
                    CurrentSelectedGameOverButton = 0;
                    break;
                default:
                    break;
            }
        }

        public void NextGameOverButtonDown()
        {
            // Down from -1 returns to TryAgain at 0, and from 0 goes to GameOverQuitTmButton at 1.
            // Index 1 is the bottom and stays put.
            switch (CurrentSelectedGameOverButton)
            {
                case -1:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverTryAgainButton.gameObject);
                    CurrentSelectedGameOverButton = 0;
                    break;
                case 0:
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(TheBrain.control.GameOverQuitTmButton.gameObject);
                    CurrentSelectedGameOverButton = 1;
                    break;
                default:
                    break;
            }
        }




        /// <summary>
        /// Started by Update after every accepted move or click. It waits MenuButtonTimeGap seconds
        /// of unscaled time, then clears JustChangedMenuButton, which lets the next axis move or
        /// pause-menu Select through.
        /// </summary>
        public IEnumerator ChangeMenuButtonCo()
        {
            yield return new WaitForSecondsRealtime(MenuButtonTimeGap);
            JustChangedMenuButton = false;
        }


    }


}
