using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
    /// <summary>
    /// The start menu's Play, Progress, Options and Quit buttons. OnClick opens the screen or panel
    /// of its type; BasicButtons' Back* cases and BasicMenuScript's Cancel handling undo it.
    /// </summary>
    public class MenuButtonScript : AbstractUIButton
    {
        public enum MenuButtonType
        {
            Play,
            Progress,
            Options,
            Quit
        }
        public MenuButtonType menuButtonType;
        public BasicMenuScript mainMenuController;
        private Button thisButton;

        private void Awake()
        {
            thisButton = gameObject.GetComponent<Button>();
        }

        public override void OnClick()
        {
            // The menu buttons are non-interactable while a panel covers them (quit prompt, quit
            // screen), so a Select read by BasicMenuScript in the same frame does nothing there.
            if (thisButton != null && !thisButton.interactable)
            {
                return;
            }
            switch (menuButtonType)
            {
                case MenuButtonType.Play:
                    mainMenuController.MainMenuScreen.SetActive(false);
                    mainMenuController.ShipSelectScreen.SetActive(true);
                    mainMenuController.CurrentMenuScreen = TheBrain.MenuScreen.ChooseShips;
                    mainMenuController.MakeMenuButtonsNotInteractable();
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(mainMenuController.ShipSelButtonFromNumber(mainMenuController.CurrentSelectedP1ShipSelectorButton, false).gameObject);
                    }
                    else
                    {
                        SetArrowCursorAndClearSelection();
                    }
                    break;
                case MenuButtonType.Progress:
                    mainMenuController.SetUpProgressScreen();
                    mainMenuController.MainMenuScreen.SetActive(false);
                    mainMenuController.ProgressPanelGO.SetActive(true);
                    mainMenuController.CurrentMenuScreen = TheBrain.MenuScreen.Progress;
                    mainMenuController.MakeMenuButtonsNotInteractable();
                    SetArrowCursorAndClearSelection();
                    break;
                case MenuButtonType.Options:
                    mainMenuController.MainMenuScreen.SetActive(false);
                    mainMenuController.OptionsPanelGO.SetActive(true);
                    mainMenuController.CurrentMenuScreen = TheBrain.MenuScreen.Options;
                    mainMenuController.MakeMenuButtonsNotInteractable();
                    SetArrowCursorAndClearSelection();
                    break;
                case MenuButtonType.Quit:
                    // DontQuit sets JustChangedMenuButton, so the No press that closed the prompt
                    // does not reopen it through the menu's Select in the same frame.
                    if (!mainMenuController.JustChangedMenuButton)
                    {
                        mainMenuController.QuitPanelGO.SetActive(true);
                        mainMenuController.MakeMenuButtonsNotInteractable();
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            // No is the default answer.
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(mainMenuController.QuitPanelNoButton.gameObject);
                        }
                        else
                        {
                            SetArrowCursorAndClearSelection();
                        }
                    }
                    break;
            }
        }

        private void SetArrowCursorAndClearSelection()
        {
            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
            {
                Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
            }
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
