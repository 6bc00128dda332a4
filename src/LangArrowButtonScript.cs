/*
 * Drives one left or right arrow of an options row, with menuType choosing the row; a click cycles
 * that row's setting, and hovering highlights the row and plays a sound. Language and AntiA values
 * change through TheBrain.control, and resolution changes through the menu controller's ResScript;
 * the matching label is then refreshed. OnClick, OnMouseOver and OnSelect share selectLocked: each
 * sets it, and UnlockSelectCo clears it 0.1 real seconds later, so repeats in that window are
 * dropped. Hover and exit also write the controller's current-entry counters and the panel
 * animator's Selected bool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TelraVan
{

    public class LangArrowButtonScript : AbstractUIButton, ISelectHandler
    {
        /// <summary>
        /// Debounce flag for OnClick, OnMouseOver and OnSelect, which all do nothing while it is
        /// true; OnMouseExit does not check it.
        /// </summary>
        private bool selectLocked;
        public MenuButtonType menuButtonType;
        public MenuType menuType;
        public BasicMenuScript mainMenuController;
        void OnEnable()
        {
            // Coroutines stop when the object is deactivated, so a pending unlock may never run.
            // Clearing the flag here keeps the arrow usable once the panel is shown again.
            selectLocked = false;

            switch (menuType)
            {
                case MenuType.Resolution:
                    // Only the left arrow refreshes the label, so a row with both arrows refreshes
                    // it once when enabled. The Language row gets no refresh here.
                    if (menuButtonType == MenuButtonType.LeftButton)
                        mainMenuController.SetResButtonTMP();
                    break;
                case MenuType.AntiA:
                    if (menuButtonType == MenuButtonType.LeftButton)
                        mainMenuController.SetAAButtonTMP();
                    break;
            }
        }

        public override void OnClick()
        {
            if (!selectLocked)
            {
                switch (menuType)
                {
                    case MenuType.Language:
                        // Left steps the language down and right steps it up, then
                        // LangScript.SetLanguage redraws from the new saved value.
                        switch (menuButtonType)
                        {
                            case MenuButtonType.LeftButton:
                                TheBrain.control.CycleLanguageDown();
                                mainMenuController.LangScript.SetLanguage();
                                break;
                            case MenuButtonType.RightButton:
                                TheBrain.control.CycleLanguage();
                                mainMenuController.LangScript.SetLanguage();
                                break;
                        }
                        break;
                    case MenuType.Resolution:
                        switch (menuButtonType)
                        {
                            case MenuButtonType.LeftButton:
                                // Unlike the Language and AntiA rows, no label refresh follows the
                                // change in this method.
                                mainMenuController.ResScript.ChangeResDown();
                                break;
                            case MenuButtonType.RightButton:
                                mainMenuController.ResScript.ChangeResUp();
                                break;
                        }
                        break;
                    case MenuType.AntiA:
                        switch (menuButtonType)
                        {
                            case MenuButtonType.LeftButton:
                                TheBrain.control.CycleAADown();
                                mainMenuController.SetAAButtonTMP();
                                break;
                            case MenuButtonType.RightButton:
                                TheBrain.control.CycleAA();
                                mainMenuController.SetAAButtonTMP();
                                break;
                        }
                        break;
                }
                // The lock is taken after the change, so a second click within 0.1 s is dropped.
                selectLocked = true;
                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }

        public override void OnMouseOver()
        {
            if (!selectLocked)
            {
                // Clearing the EventSystem selection first means no other button stays selected
                // while this one is hovered.
                EventSystem.current.SetSelectedGameObject(null);
                base.OnMouseOver();
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1f, TheBrain.control.MidVol);

                switch (menuType)
                {
                    case MenuType.Language:
                        mainMenuController.OptionsGenLangAnim.SetBool("Selected", true);
                        // The counters record the hovered entry: 1 on the general counter for
                        // Language, and 0 or 4 on the video counter for Resolution or AntiA.
                        mainMenuController.CurrentOptionsGeneralButton = 1;
                        break;
                    case MenuType.Resolution:
                        mainMenuController.ResPanelAnim.SetBool("Selected", true);
                        mainMenuController.CurrentOptionsVideoButton = 0;
                        break;
                    case MenuType.AntiA:
                        mainMenuController.AAPanelAnim.SetBool("Selected", true);
                        mainMenuController.CurrentOptionsVideoButton = 4;
                        break;
                }
                selectLocked = true;
                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }

        public void OnSelect(BaseEventData eventData)
        {
            if (!selectLocked)
            {
                // Plays the same sound as hover but changes no highlight. Because the lock is
                // shared, a hover and a select that arrive together play it once.
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1f, TheBrain.control.MidVol);
                selectLocked = true;
                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }

        public override void OnMouseExit()
        {
            // This ignores selectLocked, so leaving always resets the counter to 0 and clears
            // Selected, even inside the lock window. Counters are reset before base.OnMouseExit
            // and the animator bool after it.
            switch (menuType)
            {
                case MenuType.Language:
                    mainMenuController.CurrentOptionsGeneralButton = 0;
                    break;
                case MenuType.Resolution:
                    mainMenuController.CurrentOptionsVideoButton = 0;
                    break;
                case MenuType.AntiA:
                    mainMenuController.CurrentOptionsVideoButton = 0;
                    break;
            }
            base.OnMouseExit();
            switch (menuType)
            {
                case MenuType.Language:
                    mainMenuController.OptionsGenLangAnim.SetBool("Selected", false);
                    break;
                case MenuType.Resolution:
                    mainMenuController.ResPanelAnim.SetBool("Selected", false);
                    break;
                case MenuType.AntiA:
                    mainMenuController.AAPanelAnim.SetBool("Selected", false);
                    break;
            }
        }
        
        private IEnumerator UnlockSelectCo()
        {
            // The realtime wait ignores Time.timeScale, so the unlock still happens while the game
            // is paused.
            yield return new WaitForSecondsRealtime(.1f);
            selectLocked = false;
        }

        public enum MenuButtonType
        {
            LeftButton,
            RightButton
        }

        public enum MenuType
        { 
            Language,
            Resolution,
            AntiA
        }
    }
}
