/*
 * Handles the Yes and No buttons of the pause menu's quit confirmation panel. Yes sets PauseMusic
 * and quits to the main menu. No re-enables the pause controls that PauseMenuButtonScript
 * disabled, moves selection back to the quit button for non-mouse input and hides the panel. Hover
 * and select sounds use the same 0.1 second realtime lock as the pause buttons, with different
 * sound arguments.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
    public class PauseQuiYesNoButtonScript : AbstractUIButton, ISelectHandler
    {
        private Button thisButton;
        private bool selectLocked;
        /// <summary>
        /// Derived in Awake: 0 for QuitYes and 1 for QuitNo.
        /// </summary>
        [HideInInspector] public int ButtonNumber;

        public MenuButtonType menuButtonType;
        public enum MenuButtonType { QuitYes, QuitNo};


        private void Awake()
        {
            thisButton = this.gameObject.GetComponent<Button>();

            switch (menuButtonType)
            {
                case MenuButtonType.QuitYes:
                    ButtonNumber = 0;
                    break;
                case MenuButtonType.QuitNo:
                    ButtonNumber = 1;
                    break;
                default:
                    break;
            }
        }

        private void OnEnable()
        {
            // Clears a lock that a stopped coroutine may have left set when the object was
            // deactivated.
            selectLocked = false;
        }

        public override void OnClick()
        {
            switch (menuButtonType)
            {
                case MenuButtonType.QuitYes:
                    // This makes MusicControllerScript fade every track down and reset its current
                    // track to -1 on its next updates.
                    MusicControllerScript.musicControl.PauseMusic = true;
                    TheBrain.control.QuitToMainMenu();
                    break;
                case MenuButtonType.QuitNo:
                    // Make pause menu controls interactable.
                    TheBrain.control.PauseResumeButton.interactable = true;
                    TheBrain.control.PauseQuitTMButton.interactable = true;
                    TheBrain.control.PauseMasterVolSlider.interactable = true;
                    TheBrain.control.PauseMusicVolSlider.interactable = true;
                    TheBrain.control.PauseSFXVolSlider.interactable = true;
                    // Only keyboard and controller input needs an explicit selection; mouse users
                    // pick by pointing.
                    if(ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        // Clearing first makes reselecting the quit button register as a change.
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitTMButton.gameObject);
                    }
                    
                    TheBrain.control.PauseQuiYesNoPanel.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// When started as a coroutine, clears enemies immediately, then ends after yielding once.
        /// </summary>
        public IEnumerator ClearAllEnemiesCo()
        {
            TheBrain.control.ClearAllEnemies();
            yield return null;
        }

        /// <summary>
        /// A hover plays the sound unconditionally and takes the lock, silencing an OnSelect within
        /// 0.1 seconds.
        /// </summary>
        public override void OnMouseOver()
        {
            base.OnMouseOver();
            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1.2f, TheBrain.control.LowVol);
            selectLocked = true;

            StopCoroutine(UnlockSelectCo());
            StartCoroutine(UnlockSelectCo());
        }

        public void OnSelect(BaseEventData eventData)
        {
            // While the lock is held, a selection right after a hover or another selection plays
            // no sound.
            if(selectLocked == false)
            {
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1.2f, TheBrain.control.LowVol);
                selectLocked = true;

                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }

        /// <summary>
        /// The realtime wait measures 0.1 seconds of real time regardless of time scale.
        /// </summary>
        IEnumerator UnlockSelectCo()
        {
            yield return new WaitForSecondsRealtime(.1f);

            selectLocked = false;
        }
    }
}
