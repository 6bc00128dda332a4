/*
 * Runs the title-screen menu. It switches between the start menu, the save-slot list, the brawl
 * menu and four tabbed option pages by toggling panel GameObjects and moving the EventSystem
 * selection. Update polls the active Rewired player every frame to swap between pointer and stick
 * navigation, handle back and tab input, fade music, ease the loading bar, and react to a save
 * deletion flagged on LongTermMemory. Save slots are read from .dat files into instantiated holder
 * buttons, whose explicit up/down Navigation links are built when the list is made and patched
 * when one is removed. Shared state lives on TheBrain.control, LongTermMemory.longTermMemory and
 * ControlTypeDetectScript.controlDetectStatic.
 */
using Rewired;
using Rewired.Integration;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityStandardAssets.ImageEffects;
using MoreMountains.Tools;

namespace TelraVan
{
    public class MainMenuControllerScript : MonoBehaviour
    {
        [Header("Debug Options")]
        public bool DebugOn;
        public GameObject DebugPanelGO;
        public TextMeshProUGUI DebugSaveTMP;

        [Space(5)]
        [Header("General Options")]
        public TextMeshProUGUI CurrentBuildDetailsTMP;
        public TextMeshProUGUI StartScreenVersionNumberTMP;
        public Image LoadingProgressBarImage;
        public AudioSource MenuMusicAS;
        /// <summary>
        /// Volume that OnEnable restores each time the menu is enabled, undoing any earlier fade.
        /// </summary>
        public float MenuMusicVolume = 1;
        /// <summary>
        /// While true, Update lowers MenuMusicAS by Time.deltaTime per frame and clears this flag
        /// at zero. From 1, the fade takes about one second.
        /// </summary>
        public bool FadeMenuMusic;
        public GameObject ShipSelectScreen;
        /// <summary>
        /// Written only by SetMenuScreen. In StartMenu, Update waits for any button on the active
        /// player and then moves to ChooseShips.
        /// </summary>
        public TheBrain.MenuScreen CurrentMenuScreen;

        public Animator StartMenuButtonsPanelAnim;
        /// <summary>
        /// The display dropdown is shown only when this is true and LongTermMemory reports more
        /// than one display; see SetUpGraphicsMenuNavigation.
        /// </summary>
        public bool AllowDisplayDropDown;
        public AudioSource PS4TestDS4SpeakerAS;

        public GameObject SaveGameInfoButtonHolderPrefabGO;
        public Transform LoadMenuContentParentTransform;
        public TextMeshProUGUI MenuWarningText;
        public TextMeshProUGUI LoadMenuWarningText;
        /// <summary>
        /// The holder whose save matches CurrentSaveNumber when the list was built. The
        /// LoadGameMenu case of SetMenuType selects it for non-mouse input.
        /// </summary>
        private SaveHolderScript _saveHolderToSelect;
        [HideInInspector]
        public SaveHolderScript _saveHolderSelectedByYesNo;
        /// <summary>
        /// Holder buttons in ascending file index order, as SetUpLoadGameMenuCo builds them. The
        /// up/down navigation chain and the index LongTermMemory stores for deletion both assume
        /// this order.
        /// </summary>
        public List<Button> SaveHolderButtonList = new List<Button>();
        /// <summary>
        /// Awake fills this with the seven main buttons. Enabling and disabling the main menu loops
        /// over it, so a button left out stays interactable.
        /// </summary>
        public List<Button> StartMenuButtonList = new List<Button>();
        /// <summary>
        /// The main button that opened the current sub-menu. The MainStartMenu case of SetMenuType
        /// reselects it on return, subject to the save-count rule there.
        /// </summary>
        public Button ButtonToReturnTo;
        public GameObject MainMenuLoadingScreen;
        public GameObject LoadControlInstructionsGO;


        public GameObject QuitYesNoGo;
        public GameObject DeleteYesNoGO;
        public GameObject NewGameYesNo;
        public Button QuitYesBut;
        public Button QuitNoBut;
        public Button DeleteYesBut;
        public Button DeleteNoBut;
        public Button NewGameYesBut;
        public Button NewGameNoBut;
        public TextMeshProUGUI DeleteYesNoTMP;

        public Camera MainCamera;
        public Camera UICamera;

        public Button ContinueBut;
        public Button NewGameBut;
        public Button LoadGameBut;
        public Button BrawlBut;
        public Button OptionsBut;
        public Button QuitBut;
        public Button InvisibleBut;
        public Button GraphicsInvisBut;
        public Button AudioInvisBut;
        public Button ControlsInvisBut;
        public Button ProgressInvisBut;
        public Button LoadInvisBut;
        public Button BrawlInvisBut;
        public GameObject ResDDGO;
        public GameObject DisplayDDGO;
        public GameObject GraphicsUpGO;
        public GameObject GraphicsDownGO;
        public GameObject AudioUpGO;
        public GameObject AudioDownGO;
        public GameObject ControlsUpGO;
        public GameObject ControlsDownGO;
        public GameObject ProgressUpGO;
        public GameObject ProgressDownGO;
        public GameObject LoadUpGO;
        public GameObject LoadDownGO;
        public GameObject BrawlUpGO;
        public GameObject BrawlDownGO;
        public Button GraphicsOptionsButton;
        public Button AudioOptionsButton;
        public Button ControlOptionsButton;
        public Button ProgressOptionsButton;
        /// <summary>
        /// Object selected when stick input first arrives while the active controller type is mouse
        /// and Vertical is positive.
        /// </summary>
        private GameObject OnUpButtonGO;
        /// <summary>
        /// Object selected when stick input first arrives in any other case. Every yes/no panel and
        /// several menu cases overwrite it.
        /// </summary>
        private GameObject OnDownButtonGO;
        /// <summary>
        /// The hidden button used as a neutral selection for the current page. Each page has its
        /// own, so nothing visible looks selected until the player navigates.
        /// </summary>
        private GameObject CurrentInvisibleButton;

        public Button VSyncBut;
        public Button FramerateBut;
        public Button AABut;
        public Toggle FullscreenToggle;
        public Toggle AFToggle;
        public TMP_Dropdown ResTMPDropdown;
        public TMP_Dropdown DisplayTMPDropDown;
        public GameObject DisplayPanel;

        // Menus
        public enum StartMenuType
        {
            MainStartMenu,
            LoadGameMenu,
            BrawlMenu,
            OptionsGraphicsMenu,
            OptionsAudioMenu,
            OptionsControlsMenu,
            OptionsProgressMenu
        }
        /// <summary>
        /// Changed only by SetMenuType. Update reads it to decide what GoBack and the tab buttons
        /// do.
        /// </summary>
        public StartMenuType CurrentStartMenuEnum;
        public GameObject LoadGameMenuGO;
        public GameObject BrawlMenuGO;
        public GameObject OptionsMenuGO;
        public GameObject OptionsGraphicsMenuGO;
        public GameObject OptionsAudioMenuGO;
        public GameObject OptionsControlsMenuGO;
        public GameObject OptionsProgressMenuGO;

        // Steam 
        public GameObject SteamUserInfoGO;
        public Image SteamAvatarImage;
        public TextMeshProUGUI SteamNameTMP;
        public TextMeshProUGUI SteamPercentageCompleteTMP;

        /// <summary>
        /// Awake runs before OnEnable, which reaches ActivateMainMenuButtons through
        /// InitialiseStartMenu. That call needs StartMenuButtonList to be filled here first.
        /// </summary>
        private void Awake()
        {
            SetUpMainButtonList();
        }
        // Use this for initialization
        private void Start()
        {
            // The "None" default is overwritten on the next line, so the build line always ends in
            // "Win".
            string platformName = "None";

            platformName = "Win";

            // Stays empty for any DevStage not listed below, giving an empty "()" in the build
            // text.
            string devStage = "";
            switch (TheBrain.control.CurrentDevStageEnum)
            {
                case TheBrain.DevStage.Early_Dev:
                    devStage = "Early Dev";
                    break;
                case TheBrain.DevStage.Pre_Alpha:
                    devStage = "Pre-Alpha";
                    break;
                case TheBrain.DevStage.Alpha:
                    devStage = "Alpha";
                    break;
                case TheBrain.DevStage.Beta:
                    devStage = "Beta";
                    break;
                case TheBrain.DevStage.Released:
                    devStage = "Released";
                    break;
                default:
                    break;
            }

            // Joins build details, version, build date, stage and platform into one line, e.g.
            // "<details> v<version> - <date> (Beta) - Win".
            CurrentBuildDetailsTMP.text = TheBrain.control.CurrentBuildDetails + " v" + TheBrain.control.VersionNumberUniversal + 
                " - " + TheBrain.control.BuildDate + " (" + devStage + ") - " + platformName;

            StartScreenVersionNumberTMP.text = "v" + TheBrain.control.VersionNumberUniversal + " - " + devStage;

            // Starts the loading-overlay coroutine, which keeps the overlay opaque for 0.2s real
            // time and then fades and hides it.
            StopCoroutine(WaitToTurnOffLoadingScreen());
            StartCoroutine(WaitToTurnOffLoadingScreen());
            // Builds the save-slot buttons in the background. It does nothing when there are no
            // saves.
            SetUpLoadGameMenu();
            QuitYesNoGo.SetActive(false);
        }

        private void OnEnable()
        {
            // Runs on every enable, not just the first. Returning to the menu locks movement,
            // restores music volume, resets game speed to 1 and rebuilds the start menu.
            TheBrain.control.LockMovement = true;

            FadeMenuMusic = false;
            MenuMusicAS.volume = MenuMusicVolume;
            TheBrain.control.CurrentGameSpeed = 1;

            // Runs before the pools are hidden, so the co-op reset inside SetMenuType works while
            // the pooled players are still active.
            InitialiseStartMenu();

            // Deactivates every child of the player pool and then the co-op pool, so no pooled
            // player object stays active behind the menu.
            for (int i = 0; i < ControlTypeDetectScript.controlDetectStatic.PlayerPool.childCount; i++)
            {
                ControlTypeDetectScript.controlDetectStatic.PlayerPool.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < ControlTypeDetectScript.controlDetectStatic.CoopPlayerPool.childCount; i++)
            {
                ControlTypeDetectScript.controlDetectStatic.CoopPlayerPool.GetChild(i).gameObject.SetActive(false);
            }

            InitialiseOptionsMenus();
        }

        /// <summary>
        /// Empty body, so the call from OnEnable has no effect.
        /// </summary>
        private void InitialiseOptionsMenus()
        {
        }

        /// <summary>
        /// Called at the top of every Update. Null checks let the scene run without the debug panel
        /// or text assigned.
        /// </summary>
        private void RunDebug()
        {
            if (DebugOn)
            {
                if (DebugPanelGO != null)
                {
                    if (!DebugPanelGO.activeSelf)
                    {
                        DebugPanelGO.SetActive(true);
                    }
                }

                if (DebugSaveTMP != null)
                {
                    string currentSaveSlotString = "";

                    // The text is only rewritten when a save exists. With no save, DebugSaveTMP
                    // keeps whatever it showed before.
                    if (LongTermMemory.longTermMemory.SaveGameExists)
                    {
                        currentSaveSlotString = "\nCurrently Save Debugging";

                        string debug = "\n";
                        string shipSelection = "\n";
                        string tutorial = "\n";
                        string gameMode = "\n";

                        DebugSaveTMP.text = "Save Exists = " + LongTermMemory.longTermMemory.SaveGameExists.ToString() + 
                            "\nSave Count = " + LongTermMemory.longTermMemory.NumberOfSaves + 
                            currentSaveSlotString + debug + shipSelection + tutorial + gameMode;

                        if (LongTermMemory.longTermMemory.SaveGameExists)
                        {
                            DebugSaveTMP.color = Color.green;
                        }
                        else
                        {
                            DebugSaveTMP.color = Color.red;
                        }
                    }
                }
                else
                {
                    // This branch pairs with the DebugSaveTMP null check: the panel is hidden only
                    // when DebugOn is true and DebugSaveTMP is unassigned. With DebugOn false,
                    // nothing here runs.
                    if (DebugPanelGO != null)
                    {
                        if (DebugPanelGO.activeSelf)
                        {
                            DebugPanelGO.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ShipSelectScreen is active only for ChooseShips. Any value not listed falls back to
        /// StartMenu with the ship screen hidden.
        /// </summary>
        private void SetMenuScreen(TheBrain.MenuScreen menuScreen)
        {
            switch (menuScreen)
            {
                case TheBrain.MenuScreen.StartMenu:
                    ShipSelectScreen.SetActive(false);
                    CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                    break;

                case TheBrain.MenuScreen.ChooseShips:
                    ShipSelectScreen.SetActive(true);
                    CurrentMenuScreen = TheBrain.MenuScreen.ChooseShips;
                    break;

                case TheBrain.MenuScreen.Options:
                    ShipSelectScreen.SetActive(false);
                    CurrentMenuScreen = TheBrain.MenuScreen.Options;
                    break;

                case TheBrain.MenuScreen.Progress:
                    ShipSelectScreen.SetActive(false);
                    CurrentMenuScreen = TheBrain.MenuScreen.Progress;
                    break;

                default:
                    ShipSelectScreen.SetActive(false);
                    CurrentMenuScreen = TheBrain.MenuScreen.StartMenu;
                    break;
            }
        }

        /// <summary>
        /// Order per frame: debug, screen switch, music fade, loading bar, pending deletion,
        /// load-menu input, switching to and from stick navigation, then GoBack. The deletion step
        /// must run before the load-menu checks so they see the updated list.
        /// </summary>
        private void Update()
        {
            RunDebug();

            switch (CurrentMenuScreen)
            {
                case TheBrain.MenuScreen.StartMenu:
                    // Only the StartMenu screen reacts here. Any button on the active Rewired
                    // player moves to ship selection; the other screens have no per-frame logic.
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAnyButtonDown())
                    {
                        SetMenuScreen(TheBrain.MenuScreen.ChooseShips);
                    }
                    break;

                case TheBrain.MenuScreen.ChooseShips:
                    break;

                case TheBrain.MenuScreen.Options:
                    break;

                case TheBrain.MenuScreen.Progress:
                    break;

                default:
                    break;
            }

            if (FadeMenuMusic)
            {
                // Mathf.Max clamps at zero. For example, at 1.0 volume a 0.016s frame leaves
                // 0.984, and about one second of frames reaches 0.
                MenuMusicAS.volume = Mathf.Max(0, MenuMusicAS.volume - Time.deltaTime);
                if (MenuMusicAS.volume <= 0)
                {
                    MenuMusicAS.volume = 0;
                    FadeMenuMusic = false;
                }
            }

            if (LongTermMemory.longTermMemory.fillTargetLoadingBar > 0)
            {
                // MMMaths.Approach moves the fill toward the target by at most deltaTime per
                // frame. With fill 0.2, target 0.8 and a 0.1s frame, the fill becomes 0.3.
                LoadingProgressBarImage.fillAmount = MMMaths.Approach(LoadingProgressBarImage.fillAmount, LongTermMemory.longTermMemory.fillTargetLoadingBar, Time.deltaTime * 1); ;
            }
            else
            {
                // A target of zero or below snaps the bar empty at once instead of easing down.
                LoadingProgressBarImage.fillAmount = 0;
            }

            // A value above -1 marks a pending deletion. RemoveLoadGameButton resets it to -1, so
            // the removal runs once per deletion.
            if (LongTermMemory.longTermMemory.SaveNumberJustDeleted > -1)
            {
                RemoveLoadGameButton(LongTermMemory.longTermMemory.SaveNumberJustDeleted);
            }

            if (CurrentStartMenuEnum == StartMenuType.LoadGameMenu)
            {
                // Control hints are shown only while at least one save exists; they hide when the
                // last one is removed.
                if (LongTermMemory.longTermMemory.NumberOfSaves > 0)
                {
                    if (!LoadControlInstructionsGO.activeSelf)
                    {
                        LoadControlInstructionsGO.SetActive(true);
                    }
                }   
                else
                {
                    if (LoadControlInstructionsGO.activeSelf)
                    {
                        LoadControlInstructionsGO.SetActive(false);
                    }
                }

                // DeleteItem opens the confirmation only when the selected object is a save
                // holder. This keeps the hidden button or the panel's own buttons from triggering
                // it.
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("DeleteItem") && EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<SaveHolderScript>() != null)
                {
                    OpenDeleteYesNoPanel(EventSystem.current.currentSelectedGameObject.GetComponent<SaveHolderScript>());
                }

                // For any non-mouse controller type, TheBrain.control.ClearPointerMess is called
                // every frame while the load menu is open.
                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    TheBrain.control.ClearPointerMess();
                }
            }

            // Entering stick mode: movement past 0.1 on the primary axes, past 0.2 on the
            // secondary axes, or a Reload, SwitchWeapon or TabUp press selects a starting object,
            // hides the cursor, and sets hasSetJoypadMovement so this runs only once until the
            // mouse moves again.
            if (!ControlTypeDetectScript.controlDetectStatic.hasSetJoypadMovement)
            {
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("Horizontal") > 0.1f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("Horizontal") < -0.1f
                    || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("Vertical") > 0.1f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("Vertical") < -0.1f
                    || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("SecondaryHorizontal") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("SecondaryHorizontal") < -0.2f
                     || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("SecondaryVertical") > 0.2f || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("SecondaryVertical") < -0.2f
                    || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Reload") || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("SwitchWeapon") || ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("TabUp"))
                {
                    // With the mouse type active, a positive Vertical picks OnUpButtonGO and
                    // anything else picks OnDownButtonGO. Other controller types always start on
                    // OnDownButtonGO.
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetAxis("Vertical") > 0.1f)
                        {
                            // Clearing to null first makes the following SetSelectedGameObject
                            // deselect and reselect, even if the target was already selected.
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(OnUpButtonGO.gameObject);
                        }
                        else
                        {
                            EventSystem.current.SetSelectedGameObject(null);
                            EventSystem.current.SetSelectedGameObject(OnDownButtonGO.gameObject);
                        }
                    }
                    else
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                        EventSystem.current.SetSelectedGameObject(OnDownButtonGO);
                    }

                    ControlTypeDetectScript.controlDetectStatic.hasSetJoypadMovement = true;
                    // Recolours each connected pad's light to its player colour whenever stick
                    // navigation begins.
                    if (ControlTypeDetectScript.controlDetectStatic._currentDS4 != null)
                    {
                        ControlTypeDetectScript.controlDetectStatic._currentDS4.SetLightColor(TheBrain.control.PlayerOneColour);
                    }
                    if (ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4 != null)
                    {
                        ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4.SetLightColor(TheBrain.control.PlayerTwoColour);
                    }
                    Cursor.visible = false;

                    TheBrain.control.ClearPointerMess();
                }
            }

            // While in stick mode, mouse motion past 0.1 on either axis returns to pointer mode.
            // It clears the selection, destroys any fourth child under the two dropdowns, shows
            // the cursor and clears hasSetJoypadMovement.
            if (ControlTypeDetectScript.controlDetectStatic.hasSetJoypadMovement)
            {
                if (Input.GetAxis("MouseAxis1") > 0.1f || Input.GetAxis("MouseAxis1") < -0.1f || Input.GetAxis("MouseAxis2") > 0.1f || Input.GetAxis("MouseAxis2") < -0.1f)
                {
                    EventSystem.current.SetSelectedGameObject(null);
                    if (ResDDGO.transform.childCount > 3)
                    {
                        Destroy(ResDDGO.transform.GetChild(3).gameObject);
                    }
                    if (DisplayDDGO.transform.childCount > 3)
                    {
                        Destroy(DisplayDDGO.transform.GetChild(3).gameObject);
                    }
                    ControlTypeDetectScript.controlDetectStatic.hasSetJoypadMovement = false;
                    Cursor.visible = true;
                }

                // Tab cycling between option pages: the mouse type uses TabUp to move right only,
                // other types use NextRight and NextLeft. Both helpers ignore menus that are not
                // option pages.
                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("TabUp"))
                    {
                        MoveOptionsRight();
                    }
                }
                else
                {
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextRight"))
                    {
                        MoveOptionsRight();
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("NextLeft"))
                    {
                        MoveOptionsLeft();
                    }
                }
            }

            // GoBack goes up one level. Option pages save volume and return to the main menu. The
            // load menu closes the delete panel first, if open, before returning. Brawl returns
            // directly. On the main menu it only closes an open quit panel.
            if (ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("GoBack"))
            {
                if (EventSystem.current.currentSelectedGameObject != ResDDGO.gameObject && EventSystem.current.currentSelectedGameObject != DisplayDDGO.gameObject)
                {
                    if (CurrentStartMenuEnum == StartMenuType.OptionsGraphicsMenu ||
                        CurrentStartMenuEnum  == StartMenuType.OptionsAudioMenu || CurrentStartMenuEnum == StartMenuType.OptionsControlsMenu || 
                        CurrentStartMenuEnum == StartMenuType.OptionsProgressMenu)
                    {
                        // Volume is saved before leaving any option page, whichever tab is active.
                        LongTermMemory.longTermMemory.SaveVolume();

                        SetMenuType(StartMenuType.MainStartMenu);
                    }
                    else if (CurrentStartMenuEnum == StartMenuType.LoadGameMenu)
                    {
                        if (DeleteYesNoGO.activeSelf)
                        {
                            CloseDeleteYesNoPanel();
                        }
                        else
                        {
                            SetMenuType(StartMenuType.MainStartMenu);
                        }
                    }
                    else if (CurrentStartMenuEnum == StartMenuType.BrawlMenu)
                    {
                        SetMenuType(StartMenuType.MainStartMenu);
                    }
                    else
                    {
                        if (QuitYesNoGo.activeSelf)
                        {
                            CloseQuitYesNoPanel();
                        }
                    }
                }
                else
                {
                    // A dropdown with a fourth child has its child destroyed, and focus is put
                    // back on the dropdown itself. The first GoBack therefore closes the list, and
                    // only a second press leaves the page.
                    if (EventSystem.current.currentSelectedGameObject == ResDDGO.gameObject)
                    {
                        if (ResDDGO.transform.childCount > 3)
                        {
                            EventSystem.current.SetSelectedGameObject(null);
                            Destroy(ResDDGO.transform.GetChild(3).gameObject);
                            EventSystem.current.SetSelectedGameObject(ResDDGO);
                        }
                        else
                        {
                            if (CurrentStartMenuEnum == StartMenuType.OptionsGraphicsMenu ||
                        CurrentStartMenuEnum == StartMenuType.OptionsAudioMenu || CurrentStartMenuEnum == StartMenuType.OptionsControlsMenu ||
                        CurrentStartMenuEnum == StartMenuType.OptionsProgressMenu)
                            {
                                LongTermMemory.longTermMemory.SaveVolume();

                                SetMenuType(StartMenuType.MainStartMenu);
                            }
						}
                    }
                    else
                    {
                        if (DisplayDDGO.transform.childCount > 3)
                        {
                            EventSystem.current.SetSelectedGameObject(null);
                            Destroy(DisplayDDGO.transform.GetChild(3).gameObject);
                            EventSystem.current.SetSelectedGameObject(DisplayDDGO);
                        }
                        else
                        {
                            if (CurrentStartMenuEnum == StartMenuType.OptionsGraphicsMenu ||
                        CurrentStartMenuEnum == StartMenuType.OptionsAudioMenu || CurrentStartMenuEnum == StartMenuType.OptionsControlsMenu ||
                        CurrentStartMenuEnum == StartMenuType.OptionsProgressMenu)
                            {
                                LongTermMemory.longTermMemory.SaveVolume();

                                SetMenuType(StartMenuType.MainStartMenu);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disables all main buttons and puts the default selection on No. OnDownButtonGO is
        /// NewGameYesBut whichever way ReadyToContinue is set.
        /// </summary>
        public void OpenNewGameYesNoPanel()
        {
            EventSystem.current.SetSelectedGameObject(null);
            NewGameYesNo.SetActive(true);

            MakeAllMainMenuButtonsNotInteractable();
            if (TheBrain.control.ReadyToContinue)
            {
                OnDownButtonGO = NewGameYesBut.gameObject;
            }
            else
            {
                OnDownButtonGO = NewGameYesBut.gameObject;
            }
            OnUpButtonGO = NewGameBut.gameObject;
            CurrentInvisibleButton = InvisibleBut.gameObject;
            EventSystem.current.SetSelectedGameObject(NewGameNoBut.gameObject);
        }

        /// <summary>
        /// Reverses OpenNewGameYesNoPanel. Main buttons become interactable again, focus returns to
        /// NewGameBut, and the up target becomes ContinueBut when a game can be continued,
        /// otherwise QuitBut.
        /// </summary>
        public void CloseNewGameYesNoPanel()
        {
            EventSystem.current.SetSelectedGameObject(null);
            NewGameYesNo.SetActive(false);

            SetUpMenuButtons();
            if (TheBrain.control.ReadyToContinue)
            {
                OnUpButtonGO = ContinueBut.gameObject;
            }
            else
            {
                OnUpButtonGO = QuitBut.gameObject;
            }
            OnDownButtonGO = OptionsBut.gameObject;
            CurrentInvisibleButton = InvisibleBut.gameObject;
            EventSystem.current.SetSelectedGameObject(NewGameBut.gameObject);
        }

        /// <summary>
        /// Disables the main buttons and selects No by default. The stick-entry target is Yes when
        /// ReadyToContinue is true, otherwise No.
        /// </summary>
        public void OpenQuitYesNoPanel()
        {
            EventSystem.current.SetSelectedGameObject(null);
            QuitYesNoGo.SetActive(true);

            MakeAllMainMenuButtonsNotInteractable();
            if (TheBrain.control.ReadyToContinue)
            {
                OnDownButtonGO = QuitYesBut.gameObject;
            }
            else
            {
                OnDownButtonGO = QuitNoBut.gameObject;
            }
            OnUpButtonGO = QuitBut.gameObject;
            CurrentInvisibleButton = InvisibleBut.gameObject;
            EventSystem.current.SetSelectedGameObject(QuitNoBut.gameObject);
        }

        /// <summary>
        /// Re-enables the main buttons and returns focus to QuitBut. Called from the Update GoBack
        /// handling on the main menu when the quit panel is active.
        /// </summary>
        public void CloseQuitYesNoPanel()
        {
            EventSystem.current.SetSelectedGameObject(null);
            QuitYesNoGo.SetActive(false);

            SetUpMenuButtons();
            if (TheBrain.control.ReadyToContinue)
            {
                OnDownButtonGO = ContinueBut.gameObject;
            }
            else
            {
                OnDownButtonGO = NewGameBut.gameObject;
            }
            OnUpButtonGO = QuitBut.gameObject;
            CurrentInvisibleButton = InvisibleBut.gameObject;
            EventSystem.current.SetSelectedGameObject(QuitBut.gameObject);
        }

        /// <summary>
        /// Same loop as DeactivateMainMenuButtons but leaves the current selection alone, so the
        /// panel can then select its own button.
        /// </summary>
        public void MakeAllMainMenuButtonsNotInteractable()
        {
            for (int i = 0; i < StartMenuButtonList.Count; i++)
            {
                StartMenuButtonList[i].interactable = false;
            }
        }

        /// <summary>
        /// Uses real-time waits, so timing does not depend on Time.timeScale. The overlay stays
        /// opaque for 0.2s, fades to alpha 0 over 0.1s, and is deactivated 0.2s later, about 0.4s
        /// in all.
        /// </summary>
        IEnumerator WaitToTurnOffLoadingScreen()
        {
            TheBrain.control.LoadingScreenUIGO.SetActive(true);
            LongTermMemory.longTermMemory.LoadingCanvasGroup.alpha = 1;
            yield return new WaitForSecondsRealtime(0.2f);

            StartCoroutine(MMFade.FadeCanvasGroup(LongTermMemory.longTermMemory.LoadingCanvasGroup, 0.1f, 0, true));
            yield return new WaitForSecondsRealtime(0.2f);

            TheBrain.control.LoadingScreenUIGO.SetActive(false);
            TheBrain.control.LoadingInfoPanel.SetActive(false);
        }

        /// <summary>
        /// Moves the panel onto the chosen holder, disables every holder so navigation stays inside
        /// the panel, and selects No by default.
        /// </summary>
        public void OpenDeleteYesNoPanel(SaveHolderScript saveHolder)
        {
            EventSystem.current.SetSelectedGameObject(null);
            _saveHolderSelectedByYesNo = saveHolder;
            this.DeleteYesNoGO.transform.position = saveHolder.transform.position;

            // Save numbers start at 0 but are shown from 1, so SaveNumber 0 reads "Delete Save
            // 1?".
            DeleteYesNoTMP.text = "Delete Save " + (saveHolder.gameObject.GetComponent<SaveHolderScript>().SaveNumber + 1) + "?";

            DeleteYesNoGO.SetActive(true);
            for (int i = 0; i < SaveHolderButtonList.Count; i++)
            {
                SaveHolderButtonList[i].interactable = false;
            }
            EventSystem.current.SetSelectedGameObject(DeleteNoBut.gameObject);
            OnDownButtonGO = DeleteYesBut.gameObject;
            OnUpButtonGO = DeleteNoBut.gameObject;
        }

        /// <summary>
        /// Needs _saveHolderSelectedByYesNo to be set, since focus goes back to that holder before
        /// the field is cleared.
        /// </summary>
        public void CloseDeleteYesNoPanel()
        {
            EventSystem.current.SetSelectedGameObject(null);
            for (int i = 0; i < SaveHolderButtonList.Count; i++)
            {
                SaveHolderButtonList[i].interactable = true;
            }
            EventSystem.current.SetSelectedGameObject(_saveHolderSelectedByYesNo.gameObject);
            _saveHolderSelectedByYesNo = null;
            DeleteYesNoGO.SetActive(false);
        }

        /// <summary>
        /// Starts the coroutine that finds the holder's list index and passes the deletion to
        /// LongTermMemory.
        /// </summary>
        public void DeleteSaveGame(SaveHolderScript saveHolder)
        {
            StopCoroutine("DeleteSaveGameCo");
            StartCoroutine(DeleteSaveGameCo(saveHolder));
        }

        IEnumerator DeleteSaveGameCo(SaveHolderScript saveHolder)
        {
            // Stays -1 if no button in the list carries this SaveNumber; that value is passed on
            // unchanged.
            int currentSelectedIndexInList = -1;

            for (int i = 0; i < SaveHolderButtonList.Count; i++)
            {
                if (SaveHolderButtonList[i].GetComponent<SaveHolderScript>().SaveNumber == saveHolder.SaveNumber)
                {
                    currentSelectedIndexInList = i;
                    break;
                }
            }

            // RemoveLoadGameButton later reads SaveHolderToDelete and
            // SaveHolderToDeleteIndexInList from LongTermMemory, so this call is where those
            // values are expected to be set.
            LongTermMemory.longTermMemory.DeleteSpecificTelraVanGame(saveHolder.SaveNumber, saveHolder, currentSelectedIndexInList);
            yield return null;
        }

        /// <summary>
        /// Called from Update once SaveNumberJustDeleted is set. It patches navigation around the
        /// removed button, destroys it, moves the selection, and clears the deletion flags.
        /// </summary>
        public void RemoveLoadGameButton(int saveNumber)
        {
            LoadMenuWarningText.gameObject.SetActive(false);

            // Index 0 clears both links on the hidden load button instead of pointing it at the
            // new first holder.
            if (LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList == 0)
            {
                // Navigation is a struct, so each edit reads a copy, changes one link and assigns
                // it back; otherwise the change is lost.
                Navigation navigationTest = LoadInvisBut.gameObject.GetComponent<Selectable>().navigation;
                navigationTest.selectOnDown = null;
                LoadInvisBut.gameObject.GetComponent<Selectable>().navigation = navigationTest;

                navigationTest = LoadInvisBut.gameObject.GetComponent<Selectable>().navigation;
                navigationTest.selectOnUp = null;
                LoadInvisBut.gameObject.GetComponent<Selectable>().navigation = navigationTest;
            }
            else
            {
                // When the last button is deleted, its upper neighbour becomes the end of the
                // chain with no down link. This assumes at least two buttons in the list.
                if (saveNumber == SaveHolderButtonList[SaveHolderButtonList.Count - 1].gameObject.GetComponent<SaveHolderScript>().SaveNumber)
                {
                    Navigation navigationTest = SaveHolderButtonList[SaveHolderButtonList.Count - 2].gameObject.GetComponent<Selectable>().navigation;
                    navigationTest.selectOnDown = null;
                    SaveHolderButtonList[SaveHolderButtonList.Count - 2].gameObject.GetComponent<Selectable>().navigation = navigationTest;
                }
                else
                {
                    Navigation navigationTest = LoadInvisBut.gameObject.GetComponent<Selectable>().navigation;
                    navigationTest.selectOnDown = SaveHolderButtonList[0];
                    LoadInvisBut.gameObject.GetComponent<Selectable>().navigation = navigationTest;

                    navigationTest = LoadInvisBut.gameObject.GetComponent<Selectable>().navigation;
                    navigationTest.selectOnDown = SaveHolderButtonList[0];
                    LoadInvisBut.gameObject.GetComponent<Selectable>().navigation = navigationTest;

                    // Links the neighbours across the gap. For [A, B, C] with B at index 1, C's up
                    // becomes A and A's down becomes C.
                    navigationTest = SaveHolderButtonList[LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList + 1].gameObject.GetComponent<Selectable>().navigation;
                    navigationTest.selectOnUp = SaveHolderButtonList[LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList - 1];
                    SaveHolderButtonList[LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList + 1].gameObject.GetComponent<Selectable>().navigation = navigationTest;

                    navigationTest = SaveHolderButtonList[LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList - 1].gameObject.GetComponent<Selectable>().navigation;
                    navigationTest.selectOnDown = SaveHolderButtonList[LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList + 1];
                    SaveHolderButtonList[LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList - 1].gameObject.GetComponent<Selectable>().navigation = navigationTest;
                }
            }

            EventSystem.current.SetSelectedGameObject(null);
            // Destroy is deferred to the end of the frame, but RemoveAt takes the button out of
            // the list at once, so the selection code below only sees the remaining holders.
            Destroy(LongTermMemory.longTermMemory.SaveHolderToDelete.gameObject);
            SaveHolderButtonList.RemoveAt(LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList);
            EventSystem.current.SetSelectedGameObject(null);

            // With no saves left, focus falls back to the hidden load button.
            if (LongTermMemory.longTermMemory.NumberOfSaves == 0)
            {
                EventSystem.current.SetSelectedGameObject(LoadInvisBut.gameObject);
            }
            else
            {
                // When the current save was deleted, the first remaining holder becomes current.
                // Its marker is shown, it is selected for non-mouse input, and LoadTelraVanGame
                // runs.
                if (LongTermMemory.longTermMemory._currentLastSavedGameData.CurrentSaveNumber == LongTermMemory.longTermMemory.SaveNumberJustDeleted)
                {
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        EventSystem.current.SetSelectedGameObject(SaveHolderButtonList[0].gameObject);
                    }
                    else
                    {
                        EventSystem.current.SetSelectedGameObject(LoadInvisBut.gameObject);
                    }
                    LongTermMemory.longTermMemory._currentLastSavedGameData.CurrentSaveNumber = SaveHolderButtonList[0].gameObject.GetComponent<SaveHolderScript>().SaveNumber;
                    SaveHolderButtonList[0].gameObject.GetComponent<SaveHolderScript>().CurrentSaveImage.gameObject.SetActive(true);
                    LongTermMemory.longTermMemory.LoadTelraVanGame();
                }
                else
                {
                    // Otherwise focus goes to the holder whose current-save marker is showing, or
                    // to the hidden button for the mouse.
                    for (int i = 0; i < SaveHolderButtonList.Count; i++)
                    {
                        if (SaveHolderButtonList[i].gameObject.GetComponent<SaveHolderScript>().CurrentSaveImage.gameObject.activeSelf)
                        {
                            if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                            {
                                EventSystem.current.SetSelectedGameObject(SaveHolderButtonList[i].gameObject);
                                break;
                            }
                            else
                            {
                                EventSystem.current.SetSelectedGameObject(LoadInvisBut.gameObject);
								break;
                            }
                        }
                    }
                }
            }


            // Resets the deletion flags so Update does not run the removal again.
            LongTermMemory.longTermMemory.SaveNumberJustDeleted = -1;
            LongTermMemory.longTermMemory.SaveHolderToDelete = null;
            LongTermMemory.longTermMemory.SaveHolderToDeleteIndexInList = -1;

            // Recomputes the highest remaining save number. For saves 0, 2 and 5 it gives 5; an
            // empty list leaves 0. SetUpLoadGameMenuCo uses this as its loop bound.
            int highest = 0;

            for (int i = 0; i < SaveHolderButtonList.Count; i++)
            {
                if (SaveHolderButtonList[i].gameObject.GetComponent<SaveHolderScript>().SaveNumber > highest)
                {
                    highest = SaveHolderButtonList[i].gameObject.GetComponent<SaveHolderScript>().SaveNumber;
                }
            }

            LongTermMemory.longTermMemory._currentLastSavedGameData.HighestSaveNumber = highest;
        }

        /// <summary>
        /// Builds the list only when NumberOfSaves is above zero, so with no saves any existing
        /// buttons are left as they are.
        /// </summary>
        public void SetUpLoadGameMenu()
        {
            if (LongTermMemory.longTermMemory.NumberOfSaves > 0)
            {
                StopCoroutine(SetUpLoadGameMenuCo());
                StartCoroutine(SetUpLoadGameMenuCo());
            }
        }

        IEnumerator SetUpLoadGameMenuCo()
        {
            #region Save Game Load Buttons

            // Clears the list and queues every existing holder for destruction before building a
            // fresh list.
            SaveHolderButtonList.Clear();

            for (int i = 0; i < LoadMenuContentParentTransform.childCount; i++)
            {
                Destroy(LoadMenuContentParentTransform.GetChild(i).gameObject);
            }

            // The bound is inclusive. A HighestSaveNumber of 3 checks TelraVan0 to TelraVan3, and
            // gaps left by deleted saves are skipped because their file does not exist.
            for (int i = 0; i < LongTermMemory.longTermMemory._currentLastSavedGameData.HighestSaveNumber + 1; i++)
            {
                if (File.Exists(Application.persistentDataPath + LongTermMemory.longTermMemory.SteamExtraDataPath + "/TelraVan" + i + ".dat"))
                {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
                    // Deserializes through SaveDataBinder, which decides how type names stored in
                    // the file are resolved to types.
                    binaryFormatter.Binder = new SaveDataBinder();
                    FileStream fileStream = File.Open(Application.persistentDataPath + LongTermMemory.longTermMemory.SteamExtraDataPath + "/TelraVan" + i + ".dat", FileMode.Open);
                    SaveGameData saveGameData = (SaveGameData)binaryFormatter.Deserialize(fileStream);

                    fileStream.Close();

                    GameObject go = Instantiate(SaveGameInfoButtonHolderPrefabGO, LoadMenuContentParentTransform);
                    go.name = "Save" + i;
                    SaveHolderScript holderScript = go.GetComponent<SaveHolderScript>();
                    // The holder's SaveNumber comes from the saved data, not from the loop index
                    // that named the file.
                    holderScript.SaveNumber = saveGameData._dataToSave.SaveNumber;
                    if (LongTermMemory.longTermMemory._currentLastSavedGameData.CurrentSaveNumber == holderScript.SaveNumber)
                    {
                        _saveHolderToSelect = holderScript;
                        holderScript.CurrentSaveImage.gameObject.SetActive(true);
                    }
                    else
                    {
                        holderScript.CurrentSaveImage.gameObject.SetActive(false);
                    }
                    SaveHolderButtonList.Add(go.GetComponent<Button>());
                }
            }
            // Waits at least one frame, so the children queued for Destroy above are gone before
            // navigation is wired.
            yield return new WaitForSecondsRealtime(0.01f);
            Navigation navigationTest2 = LoadInvisBut.gameObject.GetComponent<Selectable>().navigation;
            // Both links on the hidden button point to the first holder. Indexing [0] requires
            // that at least one save file was found.
            navigationTest2.selectOnDown = SaveHolderButtonList[0];
            LoadInvisBut.gameObject.GetComponent<Selectable>().navigation = navigationTest2;

            navigationTest2 = LoadInvisBut.gameObject.GetComponent<Selectable>().navigation;
            navigationTest2.selectOnUp = SaveHolderButtonList[0];
            LoadInvisBut.gameObject.GetComponent<Selectable>().navigation = navigationTest2;

            // Builds a simple chain. For three holders: 0 has up none and down 1, 1 has up 0 and
            // down 2, and 2 has up 1 and down none. A single holder has no down link.
            for (int i = 0; i < SaveHolderButtonList.Count; i++)
            {
                if (i == 0)
                {
                    if (SaveHolderButtonList.Count > 1)
                    {
                        Navigation navigationTest = SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation;
                        navigationTest.selectOnDown = SaveHolderButtonList[i + 1];
                        SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation = navigationTest;
                    }

                    Navigation navigationTest2a = SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation;
                    navigationTest2a.selectOnUp = null;
                    SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation = navigationTest2a;
                }
                else if (i == SaveHolderButtonList.Count - 1)
                {
                    Navigation navigationTest = SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation;
                    navigationTest.selectOnDown = null;
                    SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation = navigationTest;

                    if (SaveHolderButtonList.Count > 1)
                    {
                        Navigation navigationTest2a = SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation;
                        navigationTest2a.selectOnUp = SaveHolderButtonList[i - 1];
                        SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation = navigationTest2a;
                    }
                }
                else
                {
                    Navigation navigationTest = SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation;
                    navigationTest.selectOnDown = SaveHolderButtonList[i + 1];
                    SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation = navigationTest;

                    Navigation navigationTest2a = SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation;
                    navigationTest2a.selectOnUp = SaveHolderButtonList[i - 1];
                    SaveHolderButtonList[i].gameObject.GetComponent<Selectable>().navigation = navigationTest2a;
                }
            }

            yield return null;

            #endregion
        }

        /// <summary>
        /// Wraps Graphics, Audio, Controls, Progress, then back to Graphics. On any other menu the
        /// press is ignored.
        /// </summary>
        private void MoveOptionsRight()
        {
            switch (CurrentStartMenuEnum)
            {
                case StartMenuType.OptionsGraphicsMenu:
                    SetMenuType(StartMenuType.OptionsAudioMenu);
                    break;
                case StartMenuType.OptionsAudioMenu:
                    SetMenuType(StartMenuType.OptionsControlsMenu);
                    break;
                case StartMenuType.OptionsControlsMenu:
                    SetMenuType(StartMenuType.OptionsProgressMenu);
                    break;
                case StartMenuType.OptionsProgressMenu:
                    SetMenuType(StartMenuType.OptionsGraphicsMenu);
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// The reverse cycle of MoveOptionsRight: Graphics wraps back to Progress.
        /// </summary>
        private void MoveOptionsLeft()
        {
            switch (CurrentStartMenuEnum)
            {
                case StartMenuType.OptionsGraphicsMenu:
                    SetMenuType(StartMenuType.OptionsProgressMenu);
                    break;
                case StartMenuType.OptionsAudioMenu:
                    SetMenuType(StartMenuType.OptionsGraphicsMenu);
                    break;
                case StartMenuType.OptionsControlsMenu:
                    SetMenuType(StartMenuType.OptionsAudioMenu);
                    break;
                case StartMenuType.OptionsProgressMenu:
                    SetMenuType(StartMenuType.OptionsControlsMenu);
                    break;
                default:
                    break;
            }
        }

        private void ActivateMainMenuButtons()
        {
            for (int i = 0; i < StartMenuButtonList.Count; i++)
            {
                StartMenuButtonList[i].interactable = true;
            }
        }

        /// <summary>
        /// Also clears the selection, so no disabled main button keeps focus when a sub-menu opens.
        /// </summary>
        private void DeactivateMainMenuButtons()
        {
            for (int i = 0; i < StartMenuButtonList.Count; i++)
            {
                StartMenuButtonList[i].interactable = false;
            }
            EventSystem.current.SetSelectedGameObject(null);
            EventSystem.current.SetSelectedGameObject(null);
        }

        /// <summary>
        /// Runs once in Awake. Calling it again would add the seven buttons a second time.
        /// </summary>
        private void SetUpMainButtonList()
        {
            StartMenuButtonList.Add(InvisibleBut);
            StartMenuButtonList.Add(ContinueBut);
            StartMenuButtonList.Add(NewGameBut);
            StartMenuButtonList.Add(LoadGameBut);
            StartMenuButtonList.Add(BrawlBut);
            StartMenuButtonList.Add(OptionsBut);
            StartMenuButtonList.Add(QuitBut);
        }

        /// <summary>
        /// Destroys a fourth child under the resolution dropdown only; the display dropdown is not
        /// touched here.
        /// </summary>
        private void DestroyDropdowns()
        {
            if (ResDDGO.transform.childCount > 3)
            {
                Destroy(ResDDGO.transform.GetChild(3).gameObject);
            }
        }

        /// <summary>
        /// For each connected pad, stops vibration and sets its light to the player colour. Called
        /// when returning to the main menu.
        /// </summary>
        public void SetControllerColourDS4()
        {
            if (ControlTypeDetectScript.controlDetectStatic._currentDS4 != null)
            {
                ControlTypeDetectScript.controlDetectStatic._currentDS4.StopVibration();
                ControlTypeDetectScript.controlDetectStatic._currentDS4.SetLightColor(TheBrain.control.PlayerOneColour);
            }
            if (ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4 != null)
            {
                ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4.StopVibration();
                ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4.SetLightColor(TheBrain.control.PlayerTwoColour);
            }
        }

        /// <summary>
        /// Each case sets CurrentStartMenuEnum and activates only the target's panels; option pages
        /// also keep OptionsMenuGO on. It then sets which buttons can be used, picks the hidden
        /// button and initial selection, and records ButtonToReturnTo for the way back.
        /// </summary>
        public void SetMenuType(StartMenuType startMenuType)
        {
            switch (startMenuType)
            {
                case StartMenuType.MainStartMenu:
                    SetControllerColourDS4();
                    TheBrain.control.isInStartMenu = true;
                    DestroyDropdowns();
                    CurrentStartMenuEnum = StartMenuType.MainStartMenu;
                    LoadGameMenuGO.SetActive(false);
                    BrawlMenuGO.SetActive(false);
                    OptionsMenuGO.SetActive(false);
                    OptionsGraphicsMenuGO.SetActive(false);
                    OptionsAudioMenuGO.SetActive(false);
                    OptionsControlsMenuGO.SetActive(false);
                    OptionsProgressMenuGO.SetActive(false);

                    // Leaving for the main menu ends co-op. The flag is cleared, controllers are
                    // reset to player one, and the stored co-op controller ID is set to -100.
                    if (ControlTypeDetectScript.controlDetectStatic.isCoop)
                    {
                        ControlTypeDetectScript.controlDetectStatic.isCoop = false;
                        ControlTypeDetectScript.controlDetectStatic.UnSetCoopControllersUnSpawnCoopPlayerAndResetContsToP1();
                        ControlTypeDetectScript.controlDetectStatic.CoopPlayersLastControllerID = -100;
                        ControlTypeDetectScript.controlDetectStatic.CoopPlayerHadKeyboard = false;
                        Debug.Log("Was Coop On Main Menu (MainMenuControllerScript 675)");
                    }

                    if (TheBrain.control.ReadyToContinue)
                    {
                        OnDownButtonGO = ContinueBut.gameObject;
                    }
                    else
                    {
                        OnDownButtonGO = NewGameBut.gameObject;
                    }
                    OnUpButtonGO = QuitBut.gameObject;
                    CurrentInvisibleButton = InvisibleBut.gameObject;
                    ActivateMainMenuButtons();
                    SetUpMenuButtons();

                    // The full-slots warning shows when NumberOfSaves has reached
                    // MaxNumberOfSaves. For example, with a max of 3 and 3 saves, both warnings
                    // are shown.
                    if (LongTermMemory.longTermMemory.NumberOfSaves < LongTermMemory.longTermMemory.MaxNumberOfSaves)
                    {
                        MenuWarningText.gameObject.SetActive(false);
                        LoadMenuWarningText.gameObject.SetActive(false);
                    }
                    else
                    {
                        MenuWarningText.gameObject.SetActive(true);
                        LoadMenuWarningText.gameObject.SetActive(true);
                    }

                    if (EventSystem.current != null)
                    {
                        EventSystem.current.SetSelectedGameObject(null);
                    }

                    // Falls back to the hidden button when nothing was recorded, or when there are
                    // no saves and the return button is neither Options nor Quit. Returning from
                    // the load menu after deleting every save therefore lands on the hidden
                    // button.
                    if (ButtonToReturnTo == null || (LongTermMemory.longTermMemory.NumberOfSaves <= 0 && (ButtonToReturnTo != OptionsBut && ButtonToReturnTo != QuitBut)))
                    {
                        if (EventSystem.current != null)
                        {
                            EventSystem.current.SetSelectedGameObject(CurrentInvisibleButton);
                        }
                    }
                    else
                    {
                        if (EventSystem.current != null)
                        {
                            EventSystem.current.SetSelectedGameObject(ButtonToReturnTo.gameObject);
                        }
                    }
                    break;
                case StartMenuType.LoadGameMenu:
                    DestroyDropdowns();
                    CurrentStartMenuEnum = StartMenuType.LoadGameMenu;
                    LoadGameMenuGO.SetActive(true);
                    BrawlMenuGO.SetActive(false);
                    OptionsMenuGO.SetActive(false);
                    OptionsGraphicsMenuGO.SetActive(false);
                    OptionsAudioMenuGO.SetActive(false);
                    OptionsControlsMenuGO.SetActive(false);
                    OptionsProgressMenuGO.SetActive(false);
                    DeactivateMainMenuButtons();

                    CurrentInvisibleButton = LoadInvisBut.gameObject;
                    EventSystem.current.SetSelectedGameObject(null);
                    // With a holder marked as current, non-mouse input starts on it and the mouse
                    // starts on the hidden button. With no such holder, the hidden button is
                    // selected either way.
                    if (_saveHolderToSelect != null)
                    {
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            EventSystem.current.SetSelectedGameObject(_saveHolderToSelect.gameObject);
                        }
                        else
                        {
                            EventSystem.current.SetSelectedGameObject(LoadInvisBut.gameObject);
                        }
                    }
                    else
                    {
                        EventSystem.current.SetSelectedGameObject(LoadInvisBut.gameObject);
                    }

                    ButtonToReturnTo = LoadGameBut;
                    break;
                case StartMenuType.BrawlMenu:
                    DestroyDropdowns();
                    CurrentStartMenuEnum = StartMenuType.BrawlMenu;
                    LoadGameMenuGO.SetActive(false);
                    BrawlMenuGO.SetActive(true);
                    OptionsMenuGO.SetActive(false);
                    OptionsGraphicsMenuGO.SetActive(false);
                    OptionsAudioMenuGO.SetActive(false);
                    OptionsControlsMenuGO.SetActive(false);
                    OptionsProgressMenuGO.SetActive(false);
                    DeactivateMainMenuButtons();

                    CurrentInvisibleButton = BrawlInvisBut.gameObject;
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(CurrentInvisibleButton);
                    ButtonToReturnTo = BrawlBut;
                    break;
                case StartMenuType.OptionsGraphicsMenu:
                    CurrentStartMenuEnum = StartMenuType.OptionsGraphicsMenu;
                    // Rebuilds the graphics page navigation before the panels are shown, so the
                    // links match the current display count and vSync setting.
                    SetUpGraphicsMenuNavigation();
                    LoadGameMenuGO.SetActive(false);
                    BrawlMenuGO.SetActive(false);
                    OptionsMenuGO.SetActive(true);
                    OptionsGraphicsMenuGO.SetActive(true);
                    OptionsAudioMenuGO.SetActive(false);
                    OptionsControlsMenuGO.SetActive(false);
                    OptionsProgressMenuGO.SetActive(false);
                    DeactivateMainMenuButtons();

                    // The tab button for the open page is made non-interactable, and the other
                    // three stay usable; each option case follows this pattern.
                    GraphicsOptionsButton.interactable = false;
                    AudioOptionsButton.interactable = true;
                    ControlOptionsButton.interactable = true;
                    ProgressOptionsButton.interactable = true;

                    CurrentInvisibleButton = GraphicsInvisBut.gameObject;
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(CurrentInvisibleButton);

                    ButtonToReturnTo = OptionsBut;
                    break;
                case StartMenuType.OptionsAudioMenu:
                    DestroyDropdowns();
                    CurrentStartMenuEnum = StartMenuType.OptionsAudioMenu;
                    LoadGameMenuGO.SetActive(false);
                    BrawlMenuGO.SetActive(false);
                    OptionsMenuGO.SetActive(true);
                    OptionsGraphicsMenuGO.SetActive(false);
                    OptionsAudioMenuGO.SetActive(true);
                    OptionsControlsMenuGO.SetActive(false);
                    OptionsProgressMenuGO.SetActive(false);
                    DeactivateMainMenuButtons();

                    GraphicsOptionsButton.interactable = true;
                    AudioOptionsButton.interactable = false;
                    ControlOptionsButton.interactable = true;
                    ProgressOptionsButton.interactable = true;

                    CurrentInvisibleButton = AudioInvisBut.gameObject;
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(CurrentInvisibleButton);
                    ButtonToReturnTo = OptionsBut;
                    break;
                case StartMenuType.OptionsControlsMenu:
                    DestroyDropdowns();
                    CurrentStartMenuEnum = StartMenuType.OptionsControlsMenu;
                    LoadGameMenuGO.SetActive(false);
                    BrawlMenuGO.SetActive(false);
                    OptionsMenuGO.SetActive(true);
                    OptionsGraphicsMenuGO.SetActive(false);
                    OptionsAudioMenuGO.SetActive(false);
                    OptionsControlsMenuGO.SetActive(true);
                    OptionsProgressMenuGO.SetActive(false);
                    DeactivateMainMenuButtons();

                    GraphicsOptionsButton.interactable = true;
                    AudioOptionsButton.interactable = true;
                    ControlOptionsButton.interactable = false;
                    ProgressOptionsButton.interactable = true;

                    // Only the controls page sets the stick-entry targets here. The other option
                    // pages keep whatever OnUpButtonGO and OnDownButtonGO held before.
                    OnUpButtonGO = ControlsUpGO;
                    OnDownButtonGO = ControlsDownGO;

                    CurrentInvisibleButton = ControlsInvisBut.gameObject;
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(CurrentInvisibleButton);
                    ButtonToReturnTo = OptionsBut;
                    break;
                case StartMenuType.OptionsProgressMenu:
                    DestroyDropdowns();
                    CurrentStartMenuEnum = StartMenuType.OptionsProgressMenu;
                    LoadGameMenuGO.SetActive(false);
                    BrawlMenuGO.SetActive(false);
                    OptionsMenuGO.SetActive(true);
                    OptionsGraphicsMenuGO.SetActive(false);
                    OptionsAudioMenuGO.SetActive(false);
                    OptionsControlsMenuGO.SetActive(false);
                    OptionsProgressMenuGO.SetActive(true);
                    DeactivateMainMenuButtons();

                    GraphicsOptionsButton.interactable = true;
                    AudioOptionsButton.interactable = true;
                    ControlOptionsButton.interactable = true;
                    ProgressOptionsButton.interactable = false;

                    CurrentInvisibleButton = ProgressInvisBut.gameObject;
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(CurrentInvisibleButton);

                    ButtonToReturnTo = OptionsBut;
                    break;
                default:

                    break;
            }
        }

        /// <summary>
        /// Called from OnEnable. It resets to the main start menu, shows the cursor, and fills or
        /// hides the Steam user panel.
        /// </summary>
        private void InitialiseStartMenu()
        {
            SetMenuType(StartMenuType.MainStartMenu);
            Cursor.visible = true;

            if (TheBrain.control.IsSteamVersion)
            {
                SteamUserInfoGO.SetActive(true);
                StartCoroutine(GetSteamAvatarCo());
                SteamNameTMP.text = TheBrain.control.Username;
                // Shows the completion figure as a percentage, e.g. 42 becomes "42% complete!".
                SteamPercentageCompleteTMP.text = "" + TheBrain.control.PercentageComplete() + "% complete!";
            }
            else
            {
                SteamUserInfoGO.SetActive(false);
            }

            SetUpMenuButtons();
        }

        // For controller navigation purposes
        public void SetUpGraphicsMenuNavigation()
        {
            // With the display dropdown hidden, navigation skips it: the hidden button goes down
            // to resolution, and resolution goes up to the anisotropic filtering toggle.
            if (!AllowDisplayDropDown || LongTermMemory.longTermMemory.displaysList.Count <= 1)
            {
                DisplayPanel.SetActive(false);
                Navigation navigationTest = GraphicsInvisBut.gameObject.GetComponent<Selectable>().navigation;
                navigationTest.selectOnDown = ResTMPDropdown;
                GraphicsInvisBut.gameObject.GetComponent<Selectable>().navigation = navigationTest;

                navigationTest = ResTMPDropdown.GetComponent<Selectable>().navigation;
                navigationTest.selectOnUp = AFToggle;
                ResTMPDropdown.GetComponent<Selectable>().navigation = navigationTest;
            }
            else
            {
                // With the display dropdown shown, it sits between the hidden button and
                // resolution. Its up link goes to the anisotropic filtering toggle, and
                // resolution's up link goes to it.
                DisplayPanel.SetActive(true);
                Navigation navigationTest = GraphicsInvisBut.gameObject.GetComponent<Selectable>().navigation;
                navigationTest.selectOnDown = DisplayTMPDropDown;
                GraphicsInvisBut.gameObject.GetComponent<Selectable>().navigation = navigationTest;

                navigationTest = DisplayTMPDropDown.GetComponent<Selectable>().navigation;
                navigationTest.selectOnDown = ResTMPDropdown;
                DisplayTMPDropDown.GetComponent<Selectable>().navigation = navigationTest;

                navigationTest = DisplayTMPDropDown.GetComponent<Selectable>().navigation;
                navigationTest.selectOnUp = AFToggle;
                DisplayTMPDropDown.GetComponent<Selectable>().navigation = navigationTest;

                navigationTest = ResTMPDropdown.GetComponent<Selectable>().navigation;
                navigationTest.selectOnUp = DisplayTMPDropDown;
                ResTMPDropdown.GetComponent<Selectable>().navigation = navigationTest;
            }

            // When vSync is on, fullscreen and the vSync button are linked to each other. A
            // vSyncCount of 0 leaves their links as set in the scene.
            if (QualitySettings.vSyncCount > 0)
            {
                Navigation navigationTest = FullscreenToggle.GetComponent<Selectable>().navigation;
                navigationTest.selectOnDown = VSyncBut;
                FullscreenToggle.GetComponent<Selectable>().navigation = navigationTest;

                navigationTest = VSyncBut.GetComponent<Selectable>().navigation;
                navigationTest.selectOnUp = FullscreenToggle;
                VSyncBut.GetComponent<Selectable>().navigation = navigationTest;
            }
        }

        /// <summary>
        /// Only re-enables the main buttons; called after closing panels and when menus are set up.
        /// </summary>
        public void SetUpMenuButtons()
        {
            ActivateMainMenuButtons();
        }

        /// <summary>
        /// Fetches the avatar only when no sprite is cached yet, waiting 2s real time for it. After
        /// a further 0.1s it assigns whatever AvatarSprite holds at that point.
        /// </summary>
        IEnumerator GetSteamAvatarCo()
        {
            if (TheBrain.control.IsSteamVersion)
            {
                if (TheBrain.control.AvatarSprite == null)
                {
                    TheBrain.control.FetchAvatar();
                    yield return new WaitForSecondsRealtime(2f);
                }

                yield return new WaitForSecondsRealtime(0.1f);
                SteamAvatarImage.sprite = TheBrain.control.AvatarSprite;
            }
        }

        /// <summary>
        /// Waits one frame if no sprite is cached, then 2s, calls FetchAvatar, waits another 2s and
        /// assigns the sprite.
        /// </summary>
        IEnumerator GetSteamAvatarCo2()
        {
            if (TheBrain.control.IsSteamVersion)
            {
                if (TheBrain.control.AvatarSprite == null)
                {
                    yield return null;
                }

                yield return new WaitForSecondsRealtime(2f);
                TheBrain.control.FetchAvatar();
                yield return new WaitForSecondsRealtime(2f);
                SteamAvatarImage.sprite = TheBrain.control.AvatarSprite;
            }
        }
    }
}
