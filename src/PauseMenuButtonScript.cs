/*
 * Drives one pause-menu button whose action is set by menuButtonType: quit to menu, toggle pause,
 * try again or open the quit confirmation panel, each through TheBrain. Hovering or selecting
 * plays a select sound through TheBrain. A 0.1 second realtime lock then keeps an OnSelect that
 * follows a hover or selection from playing the sound again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
    public class PauseMenuButtonScript : AbstractUIButton, ISelectHandler
    {
        private Button thisButton;
        private bool selectLocked;
        /// <summary>
        /// Hidden from the inspector because Awake derives it from menuButtonType as a value from 0
        /// to 3.
        /// </summary>
        [HideInInspector] public int ButtonNumber;

        public MenuButtonType menuButtonType;
        public enum MenuButtonType { QuitToMenu, ResumeGame, TryAgain, OpenQuitPanel};


        private void Awake()
        {
            thisButton = this.gameObject.GetComponent<Button>();

            switch (menuButtonType)
            {
                case MenuButtonType.QuitToMenu:
                    ButtonNumber = 0;
                    break;
                case MenuButtonType.ResumeGame:
                    ButtonNumber = 1;
                    break;
                case MenuButtonType.TryAgain:
                    ButtonNumber = 2;
                    break;
                case MenuButtonType.OpenQuitPanel:
                    ButtonNumber = 3;
                    break;
                default:
                    break;
            }
        }

        private void OnEnable()
        {
            // Coroutines stop when the object is deactivated, so the lock is cleared here in case
            // it was still held.
            selectLocked = false;
        }

        public override void OnClick()
        {
            switch(menuButtonType)
            {
                case MenuButtonType.QuitToMenu:
                    TheBrain.control.QuitToMainMenu();
                    break;
                case MenuButtonType.ResumeGame:
                    TheBrain.control.PauseAndUnpauseGame();
                    break;
                case MenuButtonType.TryAgain:
                    TheBrain.control.TryAgain();
                    break;
                case MenuButtonType.OpenQuitPanel:

                    // Make pause menu controls non-interactable.
                    TheBrain.control.PauseResumeButton.interactable = false;
                    // The volume sliders are disabled along with the buttons, so input stays on
                    // the confirmation panel.
                    TheBrain.control.PauseQuitTMButton.interactable = false;
                    TheBrain.control.PauseMasterVolSlider.interactable = false;
                    TheBrain.control.PauseMusicVolSlider.interactable = false;
                    TheBrain.control.PauseSFXVolSlider.interactable = false;

                    TheBrain.control.PauseQuiYesNoPanel.SetActive(true);
                    // Index 1 matches the ButtonNumber that PauseQuiYesNoButtonScript gives its
                    // QuitNo button.
                    PersistentUICanvasScript.persistentUICanvas.CurrentSelectedQuitYesNoButton = 1;
                    // Clearing first makes the following selection a real change. With mouse input
                    // nothing is preselected.
                    EventSystem.current.SetSelectedGameObject(null);
                    if(ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        EventSystem.current.SetSelectedGameObject(TheBrain.control.PauseQuitNoButton.gameObject);
                    }



                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A hover always plays the sound regardless of the lock, then takes the lock so an
        /// OnSelect within 0.1 seconds stays silent.
        /// </summary>
        public override void OnMouseOver()
        {
            base.OnMouseOver();

            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1f, TheBrain.control.MidVol);
            selectLocked = true;

            StopCoroutine(UnlockSelectCo());
            StartCoroutine(UnlockSelectCo());
        }

        public void OnSelect(BaseEventData eventData)
        {
            // While the lock is held, a selection right after a hover or another selection is
            // silent.
            if (selectLocked == false)
            {
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1f, TheBrain.control.MidVol);
                selectLocked = true;

                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }

        /// <summary>
        /// WaitForSecondsRealtime counts unscaled time, so the unlock arrives after 0.1 real
        /// seconds whatever the game's time scale is.
        /// </summary>
        IEnumerator UnlockSelectCo()
        {
            yield return new WaitForSecondsRealtime(.1f);

            selectLocked = false;
        }
    }
}
