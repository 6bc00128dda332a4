/*
 * Drives one language-flag button on the start menu's language screen. Awake turns the
 * inspector-chosen language into an index from 0 to 9. OnClick writes that index into the save
 * data, closes the language screen, hands focus back to the main menu and saves the game. Hovering
 * and EventSystem selection both play a selection sound. A shared selectLocked flag, set after a
 * sound plays and cleared 0.1 s later by a coroutine, keeps the two sound paths from firing back
 * to back, while Update keeps the English button from holding EventSystem focus when the mouse is
 * the active control.
 */
using UnityEngine;
using System.Collections;
using Rewired;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
    /// <summary>
    /// Implementing ISelectHandler makes the EventSystem call OnSelect whenever this object becomes
    /// the selected one, whether by keyboard or gamepad navigation or by SetSelectedGameObject;
    /// OnClick and OnMouseOver override hooks of AbstractUIButton.
    /// </summary>
    public class FlagButtonScript : AbstractUIButton, ISelectHandler
    {
        private Button thisButton;

        /// <summary>
        /// Index of this flag, set in Awake from menuButtonType, English 0 through Japanese 9. It
        /// is hidden in the inspector because Awake overwrites it. OnMouseOver copies it into the
        /// menu controller, and Update treats 0 as the English button.
        /// </summary>
        [HideInInspector]
        public int ButtonNumber;

        /// <summary>
        /// True for about 0.1 s after a hover or a select has played the selection sound. While it
        /// is true OnSelect stays silent, so a select arriving right after a hover does not play a
        /// second sound.
        /// </summary>
        private bool selectLocked;

        /// <summary>
        /// Chosen per button in the inspector; it decides both ButtonNumber and which branch of
        /// OnClick runs.
        /// </summary>
        public TheBrain.LanguageTypeEnglish menuButtonType;
        /// <summary>
        /// Menu controller shared with the other flag buttons. OnClick uses its LanguageScreen,
        /// PlayButton and MakeMenuButtonsInteractable, and the sound logic writes and compares its
        /// flag-button indices.
        /// </summary>
        public BasicMenuScript mainMenuController;

        void Awake()
        {
            thisButton = gameObject.GetComponent<Button>();

            // These numbers match the LanguageType value OnClick stores for the same language; for
            // example, German gives ButtonNumber 3 here and LanguageType 3 on click. An enum value
            // with no case leaves ButtonNumber unchanged.
            switch (menuButtonType)
            {
                case TheBrain.LanguageTypeEnglish.English:
                    ButtonNumber = 0;
                    break;

                case TheBrain.LanguageTypeEnglish.Spanish:
                    ButtonNumber = 1;
                    break;

                case TheBrain.LanguageTypeEnglish.French:
                    ButtonNumber = 2;
                    break;

                case TheBrain.LanguageTypeEnglish.German:
                    ButtonNumber = 3;
                    break;

                case TheBrain.LanguageTypeEnglish.Italian:
                    ButtonNumber = 4;
                    break;

                case TheBrain.LanguageTypeEnglish.Portuguese:
                    ButtonNumber = 5;
                    break;

                case TheBrain.LanguageTypeEnglish.Mandarin:
                    ButtonNumber = 6;
                    break;

                case TheBrain.LanguageTypeEnglish.Korean:
                    ButtonNumber = 7;
                    break;

                case TheBrain.LanguageTypeEnglish.Russian:
                    ButtonNumber = 8;
                    break;

                case TheBrain.LanguageTypeEnglish.Japanese:
                    ButtonNumber = 9;
                    break;
            }
        }

        void OnEnable()
        {
            // Unity stops a GameObject's coroutines when it is deactivated, so an UnlockSelectCo
            // cut short while the screen was hidden could leave the lock set. Clearing it here
            // lets the first select after the button is shown again play its sound.
            selectLocked = false;
        }

        void Update()
        {
            //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
            //the english language button is ALWAYS the very first button in the list when the screen is opened
            if (ButtonNumber == 0)
            {
                // Only drops the selection while this button holds it and the mouse is the active
                // control type; with any other control type the selection is kept so navigation
                // has a starting point.
                if (EventSystem.current.currentSelectedGameObject == gameObject)
                {
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                    }
                }
            }
        }

        public override void OnClick()
        {
            // Every case runs the same steps and differs only in the LanguageType stored and in
            // the hints panel. The steps are: store the language index, play the press sound at
            // LowVol, re-enable the main menu buttons, hide the language screen, move focus to
            // Play for non-mouse input, mark the language as chosen, then save.
            switch (menuButtonType)
            {
                case TheBrain.LanguageTypeEnglish.English:
                    TheBrain.control._dataToSave.LanguageType = 0;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);

                    // Mouse users get no forced focus; gamepad or keyboard input needs a selected
                    // object to navigate from, so focus moves to the Play button.
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }

                    // Both this flag and LanguageType are written to _dataToSave before the save
                    // call at the end of the case.
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    // English is the only choice that shows the hints panel; every other case
                    // hides it.
                    TheBrain.control.HintsPanelGO.SetActive(true);
                    // Saving comes after all _dataToSave changes made in this case.
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;

                case TheBrain.LanguageTypeEnglish.Spanish:
                    TheBrain.control._dataToSave.LanguageType = 1;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    // Hidden here, as in each non-English case.
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;

                case TheBrain.LanguageTypeEnglish.French:
                    TheBrain.control._dataToSave.LanguageType = 2;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;


                case TheBrain.LanguageTypeEnglish.German:
                    TheBrain.control._dataToSave.LanguageType = 3;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;

                case TheBrain.LanguageTypeEnglish.Italian:
                    TheBrain.control._dataToSave.LanguageType = 4;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;

                case TheBrain.LanguageTypeEnglish.Portuguese:
                    TheBrain.control._dataToSave.LanguageType = 5;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;

                case TheBrain.LanguageTypeEnglish.Mandarin:
                    TheBrain.control._dataToSave.LanguageType = 6;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }

                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;

                case TheBrain.LanguageTypeEnglish.Korean:
                    TheBrain.control._dataToSave.LanguageType = 7;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;

                case TheBrain.LanguageTypeEnglish.Russian:
                    TheBrain.control._dataToSave.LanguageType = 8;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;

                case TheBrain.LanguageTypeEnglish.Japanese:
                    TheBrain.control._dataToSave.LanguageType = 9;
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1f, TheBrain.control.LowVol);

                    mainMenuController.MakeMenuButtonsInteractable();
                    mainMenuController.LanguageScreen.SetActive(false);
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        //this seems to really fix the erratic behavior of the buttons when messing with multiple control inputs!
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.PlayButton.gameObject);
                    }
                    TheBrain.control._dataToSave.LangauageHasBeenSet = true;
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    LongTermMemory.longTermMemory.SaveTelraVanGame();
                    break;
            }

        
        }


        public override void OnMouseOver()
        {
            // The base hover handling runs first, then the selected sound plays at MidVol.
            base.OnMouseOver();
            
            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

            // OnSelect compares this value with the controller's LastSelectedFlagButton to decide
            // whether to play its sound.
            mainMenuController.CurrentSelectedFlagLanguageButton = ButtonNumber;
            // Locks OnSelect for the next 0.1 s so a select arriving right after this hover does
            // not play the sound again.
            selectLocked = true;
            StopCoroutine(UnlockSelectCo());
            StartCoroutine(UnlockSelectCo());
        }

        public void OnSelect(BaseEventData eventData)
        {
            // Plays only if no sound came from a hover or select in the last 0.1 s and the
            // controller's last and current flag indices differ. For example, with Current at 3
            // after a hover on German, a later select plays only if Last is not 3.
            if (!selectLocked)
            {
                if (mainMenuController.LastSelectedFlagButton != mainMenuController.CurrentSelectedFlagLanguageButton)
                {
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

                    // Locks again so another select within 0.1 s stays silent.
                    selectLocked = true;
                    StopCoroutine(UnlockSelectCo());
                    StartCoroutine(UnlockSelectCo());
                }
            }
        }

        /// <summary>
        /// Clears selectLocked after 0.1 s of real time. WaitForSecondsRealtime ignores
        /// Time.timeScale, so the unlock still happens while the game runs at a time scale of 0.
        /// </summary>
        IEnumerator UnlockSelectCo()
        {
            yield return new WaitForSecondsRealtime(0.1f);
            selectLocked = false;
        }
    } // class FlagButtonScript

} // namespace TelraVan
