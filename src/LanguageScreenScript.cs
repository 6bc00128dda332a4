/*
 * Shows the language picker only while the saved LangauageHasBeenSet flag is false; otherwise it
 * hides itself at once and tells the menu controller.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace TelraVan
{
    public class LanguageScreenScript : MonoBehaviour
    {
        public BasicMenuScript mainMenuController;

        void OnEnable()
        {
            if (TheBrain.control._dataToSave.LangauageHasBeenSet)
            {
                mainMenuController.LanguageScreenIsActive = false;
                gameObject.SetActive(false);
            }
            else
            {
                mainMenuController.CurrentSelectedFlagLanguageButton = TheBrain.control._dataToSave.LanguageType;
                mainMenuController.LanguageScreenIsActive = true;
                mainMenuController.MakeMenuButtonsNotInteractable();
                EventSystem.current.SetSelectedGameObject(null);
                // Clearing the selection first makes the EventSystem send a fresh select even if
                // this button was already selected. LanguageType indexes FlagLanguageButtonsList,
                // so it must be in range.
                EventSystem.current.SetSelectedGameObject(mainMenuController.FlagLanguageButtonsList[mainMenuController.CurrentSelectedFlagLanguageButton].gameObject);
            }
        }
    }
}
