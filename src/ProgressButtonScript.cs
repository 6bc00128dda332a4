/*
 * Drives one tab button of either the progress screen (main, challenges, achievements, enemies) or
 * the options screen (general, audio, video, controls). Awake turns the inspector-set tab type
 * into a 0–3 position within its group. OnClick shows that tab's panel on the shared
 * BasicMenuScript, hides its three siblings, records it as current and sets each tab Animator's
 * "Selected" flag so that only this tab's is true. Hover and navigation selection play a button
 * sound through TheBrain, and selectLocked, cleared 0.1 s later by a real-time coroutine, keeps
 * one gesture from sounding through both paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
    public class ProgressButtonScript : AbstractUIButton, ISelectHandler
    {
        #region Inspector Variables

        #endregion

        #region Public Variables

        /// <summary>
        /// Button on this same GameObject, looked up once in Awake.
        /// </summary>
        Button thisButton;

        /// <summary>
        /// True for 0.1 s after a hover or select sound; while set, OnSelect stays silent. OnEnable
        /// clears it because Unity stops coroutines when the object is deactivated, which could
        /// otherwise leave it stuck true.
        /// </summary>
        private bool selectLocked;

        /// <summary>
        /// Position of this tab within its own group of four, 0 to 3; the two groups reuse the same
        /// numbers, so MainProgress and General both get 0.
        /// </summary>
        [HideInInspector]
        public int ButtonNumber; // get from button type

        /// <summary>
        /// Set in the inspector; selects both the index given in Awake and the branch OnClick runs.
        /// </summary>
        public TheBrain.ProgressOptionsScreenType menuButtonType;
        /// <summary>
        /// Shared controller holding the panels, the tab Animators and the current-screen fields
        /// that every tab button reads and writes.
        /// </summary>
        public BasicMenuScript mainMenuController;

        #endregion

        #region Private Variables

        #endregion

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        void Awake()
        {
            // Fetched in Awake so it is ready before any click or hover reaches this button.
            thisButton = gameObject.GetComponent<Button>();

            // Set variables according to what type of menu button this is
            switch (menuButtonType)
            {
                // Progress tabs are numbered 0 to 3 in the order main, challenges, achievements,
                // enemies.
                case TheBrain.ProgressOptionsScreenType.MainProgress:
                    ButtonNumber = 0;
                    break;


                case TheBrain.ProgressOptionsScreenType.Challenges:
                    ButtonNumber = 1;
                    break;


                case TheBrain.ProgressOptionsScreenType.Achievements:
                    ButtonNumber = 2;
                    break;


                case TheBrain.ProgressOptionsScreenType.Enemies:
                    ButtonNumber = 3;
                    break;


                // Options tabs restart at 0, so the number only tells tabs apart within one group,
                // not across both.
                case TheBrain.ProgressOptionsScreenType.General:
                    ButtonNumber = 0;
                    break;


                case TheBrain.ProgressOptionsScreenType.Audio:
                    ButtonNumber = 1;
                    break;


                case TheBrain.ProgressOptionsScreenType.Video:
                    ButtonNumber = 2;
                    break;


                case TheBrain.ProgressOptionsScreenType.Controls:
                    ButtonNumber = 3;
                    break;

                // Any other type leaves ButtonNumber at the int default of 0.
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs each time the menu containing this button is shown.
        /// </summary>
        void OnEnable()
        {
            selectLocked = false;
        }

        // Update is called once per frame
        void Update()
        {
            
        }


        /// <summary>
        /// Use this method to detect if you should perform a menu action
        /// </summary>
        public override void OnClick()
        {
            // Call the Menu controller to perform the reaction
            // for the menu button being clicked on
            switch (menuButtonType)
            {
                // Every progress branch takes the same steps: activate its own panel, deactivate
                // the other three, record the screen, then set its Animator's Selected to true and
                // the other three to false.
                case TheBrain.ProgressOptionsScreenType.MainProgress:

                    // A click on the tab already shown is ignored, so neither the panels nor the
                    // Animator flags are touched.
                    if (mainMenuController.CurrentProgressScreen != TheBrain.ProgressOptionsScreenType.MainProgress)
                    {
                        // Show the next panel GameObject
                        mainMenuController.ProgMainPanelGO.SetActive(true);
                        // The other three panels are turned off explicitly, since any one of them
                        // may be the one currently showing.
                        mainMenuController.ProgChallengesPanelGO.SetActive(false);
                        mainMenuController.ProgAchPanelGO.SetActive(false);
                        mainMenuController.ProgEnemiesPanelGO.SetActive(false);

                        // Set the currently selected panel
                        mainMenuController.CurrentProgressScreen = TheBrain.ProgressOptionsScreenType.MainProgress;

                        // Set the Animator Controller parameters
                        mainMenuController.ProgressmainButtonAnim.SetBool("Selected", true);
                        // The Animators are updated after CurrentProgressScreen, so the recorded
                        // screen and the highlighted tab agree once the branch ends.
                        mainMenuController.ProgChallButAnim.SetBool("Selected", false);
                        mainMenuController.ProgAchButAnim.SetBool("Selected", false);
                        mainMenuController.ProgEnemiesButAnim.SetBool("Selected", false);
                    }
                    break;


                case TheBrain.ProgressOptionsScreenType.Challenges:

                    // Same guard and ordering as the main tab, with the challenges panel and
                    // Animator as the active pair.
                    if (mainMenuController.CurrentProgressScreen != TheBrain.ProgressOptionsScreenType.Challenges)
                    {
                        // Show the next panel GameObject
                        mainMenuController.ProgMainPanelGO.SetActive(false);
                        mainMenuController.ProgChallengesPanelGO.SetActive(true);
                        mainMenuController.ProgAchPanelGO.SetActive(false);
                        mainMenuController.ProgEnemiesPanelGO.SetActive(false);

                        // Set the currently selected panel
                        mainMenuController.CurrentProgressScreen = TheBrain.ProgressOptionsScreenType.Challenges;

                        // Set the Animator Controller parameters
                        mainMenuController.ProgressmainButtonAnim.SetBool("Selected", false);
                        mainMenuController.ProgChallButAnim.SetBool("Selected", true);
                        mainMenuController.ProgAchButAnim.SetBool("Selected", false);
                        mainMenuController.ProgEnemiesButAnim.SetBool("Selected", false);
                    }
                    break;


                case TheBrain.ProgressOptionsScreenType.Achievements:

                    // Same pattern, with the achievements panel and Animator as the active pair.
                    if (mainMenuController.CurrentProgressScreen != TheBrain.ProgressOptionsScreenType.Achievements)
                    {
                        // Show the next panel GameObject
                        mainMenuController.ProgMainPanelGO.SetActive(false);
                        mainMenuController.ProgChallengesPanelGO.SetActive(false);
                        mainMenuController.ProgAchPanelGO.SetActive(true);
                        mainMenuController.ProgEnemiesPanelGO.SetActive(false);

                        // Set the currently selected panel
                        mainMenuController.CurrentProgressScreen = TheBrain.ProgressOptionsScreenType.Achievements;

                        // Set the Animator Controller parameters
                        mainMenuController.ProgressmainButtonAnim.SetBool("Selected", false);
                        mainMenuController.ProgChallButAnim.SetBool("Selected", false);
                        mainMenuController.ProgAchButAnim.SetBool("Selected", true);
                        mainMenuController.ProgEnemiesButAnim.SetBool("Selected", false);
                    }
                    break;


                case TheBrain.ProgressOptionsScreenType.Enemies:

                    // Same pattern, with the enemies panel and Animator as the active pair.
                    if (mainMenuController.CurrentProgressScreen != TheBrain.ProgressOptionsScreenType.Enemies)
                    {
                        // Show the next panel GameObject
                        mainMenuController.ProgMainPanelGO.SetActive(false);
                        mainMenuController.ProgChallengesPanelGO.SetActive(false);
                        mainMenuController.ProgAchPanelGO.SetActive(false);
                        mainMenuController.ProgEnemiesPanelGO.SetActive(true);

                        // Set the currently selected panel
                        mainMenuController.CurrentProgressScreen = TheBrain.ProgressOptionsScreenType.Enemies;

                        // Set the Animator Controller parameters
                        mainMenuController.ProgressmainButtonAnim.SetBool("Selected", false);
                        mainMenuController.ProgChallButAnim.SetBool("Selected", false);
                        mainMenuController.ProgAchButAnim.SetBool("Selected", false);
                        mainMenuController.ProgEnemiesButAnim.SetBool("Selected", true);
                    }
                    break;


                // Options tabs compare against CurrentOptionsScreen rather than
                // CurrentProgressScreen, so the two groups keep their own selection apart.
                case TheBrain.ProgressOptionsScreenType.General:

                    if (mainMenuController.CurrentOptionsScreen != TheBrain.ProgressOptionsScreenType.General)
                    {
                        // With ThisCM null the switch is unconditional (else branch). With it set,
                        // the switch happens only while ControlMapperCanvasGO has fewer than three
                        // children; at three or more, e.g. 3, the click leaves the current tab and
                        // its Animator flags as they were.
                        if (mainMenuController.ThisCM != null)
                        {
                            // childCount counts only direct children of the canvas transform, not
                            // deeper descendants.
                            if (mainMenuController.ControlMapperCanvasGO.transform.childCount < 3)
                            {
                                // Show the next panel GameObject
                                mainMenuController.OptionsGenGO.SetActive(true);
                                // Both sides of the ThisCM test run the same switch; only the
                                // child-count gate differs.
                                mainMenuController.OptionsAudioGO.SetActive(false);
                                mainMenuController.OptionsVideoGO.SetActive(false);
                                mainMenuController.OptionsControlsGO.SetActive(false);

                                // Set the currently selected panel
                                mainMenuController.CurrentOptionsScreen = TheBrain.ProgressOptionsScreenType.General;

                                // Set the Animator Controller parameters
                                mainMenuController.OptionsGenButAnim.SetBool("Selected", true);
                                mainMenuController.OptionsAudioButAnim.SetBool("Selected", false);
                                mainMenuController.OptionsVideoButAnim.SetBool("Selected", false);
                                mainMenuController.OptionsControlsButAnim.SetBool("Selected", false);
                            }
                        }
                        else
                        {
                            // Show the next panel GameObject
                            mainMenuController.OptionsGenGO.SetActive(true);
                            mainMenuController.OptionsAudioGO.SetActive(false);
                            mainMenuController.OptionsVideoGO.SetActive(false);
                            mainMenuController.OptionsControlsGO.SetActive(false);

                            // Set the currently selected panel
                            mainMenuController.CurrentOptionsScreen = TheBrain.ProgressOptionsScreenType.General;

                            // Set the Animator Controller parameters
                            mainMenuController.OptionsGenButAnim.SetBool("Selected", true);
                            mainMenuController.OptionsAudioButAnim.SetBool("Selected", false);
                            mainMenuController.OptionsVideoButAnim.SetBool("Selected", false);
                            mainMenuController.OptionsControlsButAnim.SetBool("Selected", false);
                        }
                    }
                    break;


                case TheBrain.ProgressOptionsScreenType.Audio:

                    // Audio uses the same two-way ThisCM gate as General, with the audio panel and
                    // Animator as the active pair.
                    if (mainMenuController.CurrentOptionsScreen != TheBrain.ProgressOptionsScreenType.Audio)
                    {
                        if (mainMenuController.ThisCM != null)
                        {
                            if (mainMenuController.ControlMapperCanvasGO.transform.childCount < 3)
                            {
                                // Show the next panel GameObject
                                mainMenuController.OptionsGenGO.SetActive(false);
                                mainMenuController.OptionsAudioGO.SetActive(true);
                                mainMenuController.OptionsVideoGO.SetActive(false);
                                mainMenuController.OptionsControlsGO.SetActive(false);

                                // Set the currently selected panel
                                mainMenuController.CurrentOptionsScreen = TheBrain.ProgressOptionsScreenType.Audio;

                                // Set the Animator Controller parameters
                                mainMenuController.OptionsGenButAnim.SetBool("Selected", false);
                                mainMenuController.OptionsAudioButAnim.SetBool("Selected", true);
                                mainMenuController.OptionsVideoButAnim.SetBool("Selected", false);
                                mainMenuController.OptionsControlsButAnim.SetBool("Selected", false);
                            }
                        }
                        else
                        {
                            // Show the next panel GameObject
                            mainMenuController.OptionsGenGO.SetActive(false);
                            mainMenuController.OptionsAudioGO.SetActive(true);
                            mainMenuController.OptionsVideoGO.SetActive(false);
                            mainMenuController.OptionsControlsGO.SetActive(false);

                            // Set the currently selected panel
                            mainMenuController.CurrentOptionsScreen = TheBrain.ProgressOptionsScreenType.Audio;

                            // Set the Animator Controller parameters
                            mainMenuController.OptionsGenButAnim.SetBool("Selected", false);
                            mainMenuController.OptionsAudioButAnim.SetBool("Selected", true);
                            mainMenuController.OptionsVideoButAnim.SetBool("Selected", false);
                            mainMenuController.OptionsControlsButAnim.SetBool("Selected", false);
                        }
                    }
                    break;


                case TheBrain.ProgressOptionsScreenType.Video:

                    // Video uses the same two-way ThisCM gate as General, with the video panel and
                    // Animator as the active pair.
                    if (mainMenuController.CurrentOptionsScreen != TheBrain.ProgressOptionsScreenType.Video)
                    {
                        if (mainMenuController.ThisCM != null)
                        {
                            if (mainMenuController.ControlMapperCanvasGO.transform.childCount < 3)
                            {
                                // Show the next panel GameObject
                                mainMenuController.OptionsGenGO.SetActive(false);
                                mainMenuController.OptionsAudioGO.SetActive(false);
                                mainMenuController.OptionsVideoGO.SetActive(true);
                                mainMenuController.OptionsControlsGO.SetActive(false);

                                // Set the currently selected panel
                                mainMenuController.CurrentOptionsScreen = TheBrain.ProgressOptionsScreenType.Video;

                                // Set the Animator Controller parameters
                                mainMenuController.OptionsGenButAnim.SetBool("Selected", false);
                                mainMenuController.OptionsAudioButAnim.SetBool("Selected", false);
                                mainMenuController.OptionsVideoButAnim.SetBool("Selected", true);
                                mainMenuController.OptionsControlsButAnim.SetBool("Selected", false);
                            }
                        }
                        else
                        {
                            // Show the next panel GameObject
                            mainMenuController.OptionsGenGO.SetActive(false);
                            mainMenuController.OptionsAudioGO.SetActive(false);
                            mainMenuController.OptionsVideoGO.SetActive(true);
                            mainMenuController.OptionsControlsGO.SetActive(false);

                            // Set the currently selected panel
                            mainMenuController.CurrentOptionsScreen = TheBrain.ProgressOptionsScreenType.Video;

                            // Set the Animator Controller parameters
                            mainMenuController.OptionsGenButAnim.SetBool("Selected", false);
                            mainMenuController.OptionsAudioButAnim.SetBool("Selected", false);
                            mainMenuController.OptionsVideoButAnim.SetBool("Selected", true);
                            mainMenuController.OptionsControlsButAnim.SetBool("Selected", false);
                        }
                    }
                    break;


                // The Controls tab switches without the ThisCM or child-count gate the other
                // options tabs apply.
                case TheBrain.ProgressOptionsScreenType.Controls:

                    if (mainMenuController.CurrentOptionsScreen != TheBrain.ProgressOptionsScreenType.Controls)
                    {
                        // Show the next panel GameObject
                        mainMenuController.OptionsGenGO.SetActive(false);
                        mainMenuController.OptionsAudioGO.SetActive(false);
                        mainMenuController.OptionsVideoGO.SetActive(false);
                        mainMenuController.OptionsControlsGO.SetActive(true);

                        // Set the currently selected panel
                        mainMenuController.CurrentOptionsScreen = TheBrain.ProgressOptionsScreenType.Controls;

                        // Set the Animator Controller parameters
                        mainMenuController.OptionsGenButAnim.SetBool("Selected", false);
                        mainMenuController.OptionsAudioButAnim.SetBool("Selected", false);
                        mainMenuController.OptionsVideoButAnim.SetBool("Selected", false);
                        mainMenuController.OptionsControlsButAnim.SetBool("Selected", true);

                        // The overlay follows ControlTypeDetectScript's KeysAreRedefined flag, but
                        // only when Controls is newly chosen; repeat clicks on the shown Controls
                        // tab skip the guard above and never refresh it.
                        if (ControlTypeDetectScript.controlDetectStatic.KeysAreRedefined == true)
                        {
                            mainMenuController.RedefinedKeysOverlayPanelGO.SetActive(true);
                        }
                        else
                        {
                            mainMenuController.RedefinedKeysOverlayPanelGO.SetActive(false);
                        }
                    }
                    break;

                // Unhandled types make a click do nothing.
                default:
                    break;
            }
        }


        /// <summary>
        /// Hover feedback, including the base handler, runs only while CurrentProgressScreen
        /// differs from this button's type; hovering the progress tab already shown is silent.
        /// </summary>
        public override void OnMouseOver()
        {
            if (mainMenuController.CurrentProgressScreen != menuButtonType)
            {
                // The base hover handler is called inside the check, so it is skipped along with
                // the sound.
                base.OnMouseOver();

                // Play High note because it's absolutely selected
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

                // This is so OnSelect() won't happen too quickly after just having been accessed with the mouse
                selectLocked = true;
                // Locks OnSelect for 0.1 s so a hover that also makes the event system select this
                // button doesn't play the sound a second time.
                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }

        /// <summary>
        /// Raises the select event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public void OnSelect(BaseEventData eventData)
        {
            // Play Mid note because it's not actually selected, just coming near that way - so the sound isn't as confident!
            // But also don't play it if the button was already accessed with the mouse and is currently active
            if (selectLocked == false && mainMenuController.LastSelectedMenuButton != mainMenuController.CurrentSelectedMenuButton)
            {
                // Reached only when no hover or select sound played in the last 0.1 s and the
                // controller reports LastSelectedMenuButton differing from
                // CurrentSelectedMenuButton; otherwise selection is silent.
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

                // Locking here as well keeps a quick repeat of select or hover within 0.1 s from
                // sounding twice.
                selectLocked = true;
                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }


        /// <summary>
        /// Each start waits its own 0.1 s and then clears the flag, whatever has happened in
        /// between.
        /// </summary>
        IEnumerator UnlockSelectCo()
        {
            // WaitForSecondsRealtime counts unscaled time, so the lock still expires when
            // Time.timeScale is 0, as it may be in a paused menu.
            yield return new WaitForSecondsRealtime(0.1f);
            selectLocked = false;
        }
    }
}
