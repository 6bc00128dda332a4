// Scene 1: the start menu. BasicMenuScript with its screens: the language flags, the start buttons,
// the story, quit, ship select, progress and options panels; the control mapper.
using System;
using System.Reflection;
using Rewired.UI.ControlMapper;
using TMPro;
using TelraVan;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class StartMenuScene
    {
        /// <summary>
        /// Holds the enum's names in order of value; LanguageScreen casts each index back to the
        /// enum, so index i must be value i, which holds for values 0 to n-1. Say also uses these
        /// names as field names on text scripts, with "English" taken as the plain word.
        /// </summary>
        static readonly string[] Languages = Enum.GetNames(typeof(TheBrain.LanguageTypeEnglish));
        /// <summary>
        /// Shared by every helper below: the two-argument Set, Basic, Selector, Toggle, Slider and
        /// the rest all write into or point at it, so it must be assigned before any of them runs.
        /// </summary>
        static BasicMenuScript menu;

        /// <summary>
        /// The order matters: the menu is created before the helpers that use it. Options runs
        /// before ControlMapperWindow, which reads AxisSlider and OptionsControlsGO. Wire runs
        /// last, once every field is filled.
        /// </summary>
        public static void Build()
        {
            Transform canvas = Host.Build.Obj("StartMenuCanvas").transform;
            menu = Host.Build.Obj<BasicMenuScript>("StartMenu", canvas);
            Transform root = menu.transform;
            menu.MainMenuCamera = Host.Build.Obj<Camera>("MainMenuCamera", canvas);
            // Tagged so Unity's Camera.main lookup can find this camera.
            menu.MainMenuCamera.tag = "MainCamera";
            menu.MainMenuCamera.gameObject.AddComponent<CameraLetterBoxScript>();
            menu.MainMenuUICamera = Host.Build.Obj<Camera>("MainMenuUICamera", canvas);
            // The leading "!" makes RedefinedKeysOverlayPanelGO start inactive, while the other
            // two start active.
            Put(menu, root, "CurrentBuildTMP InvisibleButton !RedefinedKeysOverlayPanelGO");
            // Label needs the field Put has just assigned, so the two calls keep this order.
            Label(menu.RedefinedKeysOverlayPanelGO, "Keys redefined");

            // Only the main menu screen is built active; every other screen starts hidden.
            StartButtons(Panel("MainMenuScreen", root, true));
            QuitPanels(root);
            Story(Panel("IntroUIScreen", root, false));
            LanguageScreen(Panel("LanguageScreen", root, false));
            ShipSelect(Panel("ShipSelectScreen", root, false));
            Progress(Panel("ProgressPanelGO", root, false));
            Options(Panel("OptionsPanelGO", root, false));
            ControlMapperWindow(canvas);
            Host.Build.Wire(menu);
        }

        // ---- the start menu ----

        static void StartButtons(Transform screen)
        {
            menu.MainMenuScreen = screen.gameObject;
            string[] words = { "Play", "Progress", "Options", "Quit" };
            string[] fields = { "PlayButton", "StatsButton", "OptionsButton", "QuitButton" };
            // The two arrays run in parallel, and i is cast straight to MenuButtonType, so Play,
            // Progress, Options and Quit must match enum values 0 to 3. For example, i = 1 builds
            // "StatsButton", labelled "Progress", with type value 1.
            for (int i = 0; i < 4; i++)
            {
                MenuButtonScript button = Button<MenuButtonScript>(fields[i], screen, words[i]);
                button.menuButtonType = (MenuButtonScript.MenuButtonType)i;
                button.mainMenuController = menu;
                // Reflection writes the Button into the menu field named by fields[i], e.g.
                // menu.PlayButton; a field that isn't public throws here.
                Set(fields[i], button.GetComponent<Button>());
            }
            Basic("StoryButton", screen, "Story", BasicButtons.MenuButtonType.OpenStory);
            menu.SteamLeaderboardsButttonPanelGO = Host.Build.Obj("SteamLeaderboardsButttonPanelGO", screen);
            // The leaderboards button reuses TwitterButtonScript, with IsTwitterButton switched
            // off.
            TwitterButtonScript leaderboards = Button<TwitterButtonScript>("SteamLeaderboardsButton", menu.SteamLeaderboardsButttonPanelGO.transform, "Leaderboards");
            leaderboards.IsTwitterButton = false;
            leaderboards.mainMenuScript = menu;
            menu.SteamLeaderboardsButton = leaderboards.GetComponent<Button>();

            Image title = Host.Build.Image("TitleImage", screen);
            Host.Build.Wire(title.gameObject.AddComponent<ChangeImageOnLanguage>());
            title.gameObject.AddComponent<ChanegImageSpriteForRes>();
            // One prompt text is given per control type; Mouse gets none here.
            ChangeTextOnControlType prompt = Host.Build.Text("StoryPromptTMP", screen).gameObject.AddComponent<ChangeTextOnControlType>();
            prompt.KeysText = "B: story, L: leaderboards";
            prompt.XboxText = "Y: story, LB: leaderboards";
            prompt.PS4Text = "Triangle: story, L1: leaderboards";
            prompt.SwitchText = "X: story, L: leaderboards";
            TurnOnBasedOnControls prompts = Host.Build.Obj<TurnOnBasedOnControls>("SelectPrompt", screen);
            // Each text object is named like "XboxGO" and stored in the TurnOnBasedOnControls
            // field of that same name, so this list must match the script's public fields.
            foreach (string kind in new[] { "Keys", "Xbox", "PS4", "Mouse", "Switch" })
            {
                GameObject go = Host.Build.Text(kind + "GO", prompts.transform, kind + ": select").gameObject;
                Set(prompts, kind + "GO", go);
            }
            // The SpriteRenderer and the MultiButtonSpriteChangerScript both sit on one object,
            // and Wire receives the changer script.
            Host.Build.Wire(Host.Build.Obj("SelectPromptSprite", screen).AddComponent<SpriteRenderer>().gameObject.AddComponent<MultiButtonSpriteChangerScript>());
        }

        static void QuitPanels(Transform root)
        {
            Transform panel = Panel("QuitPanelGO", root, false);
            menu.QuitPanelGO = panel.gameObject;
            Host.Build.Text("QuitQuestionTMP", panel, "Quit?");
            // Both Yes and No share one script type; only menuButtonType, set below, tells them
            // apart.
            QuitYesNoButtonScript yes = Button<QuitYesNoButtonScript>("QuitPanelYesButton", panel, "Yes");
            QuitYesNoButtonScript no = Button<QuitYesNoButtonScript>("QuitPanelNoButton", panel, "No");
            yes.menuButtonType = QuitYesNoButtonScript.MenuButtonType.QuitYes;
            no.menuButtonType = QuitYesNoButtonScript.MenuButtonType.QuitNo;
            yes.mainMenuController = no.mainMenuController = menu;
            menu.QuitPanelYesButton = yes.GetComponent<Button>();
            menu.QuitPanelNoButton = no.GetComponent<Button>();
            // QuitScreen is a separate hidden screen under the root, not a child of the quit
            // question panel.
            menu.QuitScreen = Panel("QuitScreen", root, false).gameObject;
            Label(menu.QuitScreen, "Goodbye");
        }

        static void Story(Transform screen)
        {
            menu.IntroUIScreen = screen.gameObject;
            // The story text gets a ChangeLanguageScript filled by Say, so its wording follows the
            // chosen language.
            Say(Host.Build.Text("StoryTMP", screen).gameObject.AddComponent<ChangeLanguageScript>(), "The story so far");
            Basic("StoryBackButton", screen, "Back", BasicButtons.MenuButtonType.BackStory);
        }

        static void LanguageScreen(Transform screen)
        {
            menu.LanguageScreen = screen.gameObject;
            screen.gameObject.AddComponent<LanguageScreenScript>().mainMenuController = menu;
            menu.SelectLanguageTMP = Host.Build.Text("SelectLanguageTMP", screen, "Select language");
            for (int i = 0; i < Languages.Length; i++)
            {
                // With translated set to false, each flag keeps its raw enum name as its label and
                // gets no ChangeLanguageScript.
                FlagButtonScript flag = Button<FlagButtonScript>(Languages[i] + "Flag", screen, Languages[i], false);
                flag.menuButtonType = (TheBrain.LanguageTypeEnglish)i;
                flag.mainMenuController = menu;
                // Flags are added to FlagLanguageButtonsList in enum order, so list index i is
                // language value i.
                menu.FlagLanguageButtonsList.Add(flag.GetComponent<Button>());
            }
        }

        // ---- ship select ----

        static void ShipSelect(Transform screen)
        {
            menu.ShipSelectScreen = screen.gameObject;
            screen.gameObject.AddComponent<ChooseShipsPanelScript>().mainMenuController = menu;
            // The names map to public BasicMenuScript fields. P2NotReadyGO starts inactive, and
            // CoopJoinOnShipSelectorPanel must come from this call before the next line builds
            // inside it.
            Put(menu, screen, "CurrentCreditsTMP CountDownTMP ModePlayerTypeTMP P1RayBlockerGO P2RayBlockerGO !P2NotReadyGO CoopJoinOnShipSelectorPanel");
            Label(menu.P2NotReadyGO, "P2 ready");
            Put(menu, menu.CoopJoinOnShipSelectorPanel.transform, "CoopJoinFillImage ConnectContP2GO !HoldToJoinP2GO");
            Label(menu.ConnectContP2GO, "Connect a controller for player 2");
            Label(menu.HoldToJoinP2GO, "Hold to join as player 2");
            menu.ModeTitleTMP = Host.Build.Text("ModeTitleTMP", screen);
            menu.ModeTitleTMP.gameObject.AddComponent<ChangeFontScript>().PerformInUpdate = true;
            menu.ModeDescTMP = Host.Build.Text("ModeDescTMP", screen);
            ChangeMaxTextSizeScript size = menu.ModeDescTMP.gameObject.AddComponent<ChangeMaxTextSizeScript>();
            // The three size fields get 24, 32 and 48 for the mode description.
            size.LessThan1920TextSize = 24;
            size.LessThan3000TextSize = 32;
            size.Over2999TextSize = 48;
            menu.MatchLengthTMP = Host.Build.Text("MatchLengthTMP", screen, "", false);
            // A null label means these buttons get no text or language script. The two names
            // starting with "Match" go under MatchLengthTMP; the other four go under the screen.
            foreach (var (name, type) in new[] { ("MatchLengthUpButton", BasicButtons.MenuButtonType.GameTimeUp), ("MatchLengthDownButton", BasicButtons.MenuButtonType.GameTimeDown),
                ("P1VoiceButton", BasicButtons.MenuButtonType.ChangeVoiceP1), ("P2VoiceButton", BasicButtons.MenuButtonType.ChangeVoiceP2),
                ("ShipSelectBackButton", BasicButtons.MenuButtonType.ChooseShipsBack), ("P2BackButton", BasicButtons.MenuButtonType.ChooseShipsBackP2) })
            {
                Basic(name, name.StartsWith("Match") ? menu.MatchLengthTMP.transform : screen, null, type);
            }

            Transform holder = Host.Build.Obj<SetChallengeActiveScript>("CurrentChallengeHolder", screen).transform;
            // Builds Challenge1 to Challenge21 under the holder, labelled "Challenge 1" to
            // "Challenge 21".
            for (int i = 0; i < 21; i++) Host.Build.Text("Challenge" + (i + 1), holder, "Challenge " + (i + 1));

            // p = 2 is the co-op side. The interpolated names change with p, e.g. p = 2 fills
            // P2ShipImage, AIPilotP2TMP and P2ShipLocked.
            for (int p = 1; p <= 2; p++)
            {
                Transform side = Host.Build.Obj("P" + p + "Side", screen).transform;
                side.localPosition = new Vector3(p == 1 ? -4f : 4f, 0f, 0f); // player 1 on the left, player 2 on the right
                bool coop = p == 2;
                Put(menu, side, $"P{p}ShipImage P{p}ShipNameTMP AIPilotP{p}TMP P{p}ReadyButtonTMP P{p}CentreTMP !P{p}ShipLocked");
                // Each side writes "Locked" on its own player's ship-locked object, which Put has
                // just created inactive.
                Label(coop ? menu.P2ShipLocked : menu.P1ShipLocked, "Locked");
                ShipSelectorButtons ship = Selector($"P{p}ShipButton", side, coop ? ShipSelectorButtons.MenuButtonType.P2ShipSelect : ShipSelectorButtons.MenuButtonType.P1ShipSelect, "Ship");
                Arrows(ship, coop, false);
                // Only player 1 gets the mode selector, the back text, the ship cost and the buy
                // button.
                if (!coop)
                {
                    Arrows(Selector("P1ModeButton", side, ShipSelectorButtons.MenuButtonType.P1ModeSelect, "Mode"), false, true);
                    Put(menu, side, "P1BackTMP !P1ShipCost !P1BuyShip");
                    // ShipCostTMP is built under P1ShipCost, so it must come after the Put that
                    // creates P1ShipCost.
                    Put(menu, menu.P1ShipCost.transform, "ShipCostTMP");
                    Host.Build.Wire(Host.Build.Image("BuyShipButtonImage", menu.P1BuyShip.transform).gameObject.AddComponent<MultiButtonImageChangerScript>());
                    Basic("BuyShipButton", menu.P1BuyShip.transform, "Buy", BasicButtons.MenuButtonType.BuyShip);
                }
                Selector($"P{p}ReadyButton", side, coop ? ShipSelectorButtons.MenuButtonType.P2Ready : ShipSelectorButtons.MenuButtonType.P1Ready, "Ready");
                Transform stats = Host.Build.Obj($"P{p}ShipStatspanelGO", side).transform;
                Put(menu, stats, $"P{p}SpeedFill P{p}BoostFill P{p}BrakeFill P{p}AccelFill P{p}MagnetFill P{p}FireRateFill P{p}HandlingFill P{p}WeaponTimeFill"
                    + $" P{p}Bomb1Image P{p}Bomb2Image P{p}Bomb3Image P{p}StartShieldImage P{p}Turret1GO P{p}Turret2GO P{p}GunsTMP P{p}MaxFuelStatTMP P{p}MaxAmmoStatTMP");
                // The stats panel is stored in the menu field named after it, e.g.
                // P2ShipStatspanelGO, after its children are filled.
                Set($"P{p}ShipStatspanelGO", stats.gameObject);
                Put(menu, side, $"!P{p}ShipStatsBlankPanelGO");
            }
            // The join prompt goes under HoldToJoinP2GO, which the earlier
            // CoopJoinOnShipSelectorPanel Put created; CoopControls marks it as the player-2
            // prompt.
            ChangeTextOnControlType coopPrompt = Host.Build.Text("P2JoinPromptTMP", menu.HoldToJoinP2GO.transform).gameObject.AddComponent<ChangeTextOnControlType>();
            coopPrompt.CoopControls = true;
            coopPrompt.KeysText = "Hold J";
            coopPrompt.XboxText = "Hold A";
            coopPrompt.PS4Text = "Hold Cross";
            coopPrompt.SwitchText = "Hold B";
        }

        /// <summary>
        /// Builds a ship-select button with an Animator, stores its Button in the menu field named
        /// by `field`, and returns the script so Arrows can attach to it.
        /// </summary>
        static ShipSelectorButtons Selector(string field, Transform parent, ShipSelectorButtons.MenuButtonType type, string label)
        {
            ShipSelectorButtons button = Button<ShipSelectorButtons>(field, parent, label);
            button.gameObject.AddComponent<Animator>();
            button.menuButtonType = type;
            button.mainMenuController = menu;
            Set(field, button.GetComponent<Button>());
            return button;
        }

        static void Arrows(ShipSelectorButtons button, bool coop, bool mode)
        {
            // Makes two arrows per button, left first, each named after the button plus LeftArrow
            // or RightArrow.
            foreach (bool right in new[] { false, true })
            {
                ArrowOnOffScript arrow = Host.Build.Image(button.name + (right ? "RightArrow" : "LeftArrow"), button.transform).gameObject.AddComponent<ArrowOnOffScript>();
                // For example, the right arrow of the mode row sits at (1.5, -1.5, 0), and the
                // left ship arrow at (-1.5, 0, 0).
                arrow.transform.localPosition = new Vector3(right ? 1.5f : -1.5f, mode ? -1.5f : 0f, 0f); // either side of its row, the mode row below the ship's
                arrow.IsCoop = coop;
                arrow.IsRight = right;
                arrow.IsGameMode = mode;
                arrow.mainMenuScript = menu;
                // Each arrow gets its own BoxCollider2D, stored in ThisColl2D, and points back to
                // the button it flanks.
                arrow.ThisColl2D = arrow.gameObject.AddComponent<BoxCollider2D>();
                arrow.ThisShipSelectrorButton = button;
            }
        }

        // ---- progress ----

        static void Progress(Transform panel)
        {
            menu.ProgressPanelGO = panel.gameObject;
            Tabs(panel, "ProgMain ProgChallenges ProgAch ProgEnemies", "ProgressmainButtonAnim ProgChallButAnim ProgAchButAnim ProgEnemiesButAnim",
                new[] { TheBrain.ProgressOptionsScreenType.MainProgress, TheBrain.ProgressOptionsScreenType.Challenges, TheBrain.ProgressOptionsScreenType.Achievements, TheBrain.ProgressOptionsScreenType.Enemies });
            // Only the main progress page starts active; the other three pages start hidden.
            Put(menu, panel, "ProgMainPanelGO !ProgChallengesPanelGO !ProgAchPanelGO !ProgEnemiesPanelGO");
            Put(menu, menu.ProgMainPanelGO.transform, "TotalTimeTMP PercCompTMP ShipsUnlockedTMP ChallengesCompTMP AchievementsCompTMP EnemiesSeenTMP"
                + " HSSurv1PTMP HSSurv2PTMP HSPM1PTMP HSPM2PTMP HSTTDTMP SurvTimeTMP PMTimeTMP");
            Label(menu.ProgEnemiesPanelGO, "Enemies seen");

            Transform challenges = menu.ProgChallengesPanelGO.transform;
            // This makes 22 boxes: i from 0 to 20 builds ChallengeBox1 to ChallengeBox21 with
            // ChallengeIndex i, and i = 21 builds the current box with index 0. The current box
            // comes last, so GetChild(0) to GetChild(20) below are the 21 boxes built before it.
            for (int i = 0; i <= 21; i++)
            {
                bool isCurrent = i == 21;
                CheckChallengePanelScript box = Host.Build.Obj<CheckChallengePanelScript>(isCurrent ? "CurrentChallengeBox" : "ChallengeBox" + (i + 1), challenges);
                box.IsCurrentChallengeBox = isCurrent;
                box.ChallengeIndex = isCurrent ? 0 : i;
                foreach (string text in new[] { "ChalTitle", "ChalDesc" })
                {
                    TextMeshProUGUI tmp = Host.Build.Text(text, box.transform);
                    Set(box, text, tmp);
                    // Only numbered boxes get translated text; for example, i = 4 gives "Challenge
                    // 5" and "Do challenge 5". The current box's texts stay empty.
                    if (!isCurrent) Say(tmp.gameObject.AddComponent<ChangeLanguageScript>(), (text == "ChalTitle" ? "Challenge " : "Do challenge ") + (i + 1));
                }
                Put(box, box.transform, "ChalLockedTitle ChalLockedDesc ChalTick CurrentChalGO ChalOLImage Coin1Image Coin2Image Coin3Image Coin4Image Coin5Image");
                box.ChalLockedDesc.text = "Locked";
                if (isCurrent)
                {
                    box.CurrentChallengeAnim = box.gameObject.AddComponent<Animator>();
                    // Collects the 21 numbered boxes by child position into the current box's
                    // list.
                    for (int j = 0; j < 21; j++) box.IndividualChallengeScriptList.Add(challenges.GetChild(j).GetComponent<CheckChallengePanelScript>());
                }
            }

            // Builds 23 achievements, Achievement1 to Achievement23, with AchievementIndex 0 to
            // 22.
            for (int i = 0; i < 23; i++)
            {
                CheckAchPanelScript ach = Host.Build.Obj<CheckAchPanelScript>("Achievement" + (i + 1), menu.ProgAchPanelGO.transform);
                ach.AchievementIndex = i;
                Put(ach, ach.transform, "AchImage AchTitleTMP AchDescTMP TickImageGO");
                ach.AchTitleTMP.text = "Achievement " + (i + 1);
                ach.AchDescTMP.text = "Achievement " + (i + 1) + " description";
                Label(ach.TickImageGO, "Done");
                ach.ColorChangeAlphaList.Add(ach.AchImage);
            }

            Basic("ProgressBackButton", panel, "Back", BasicButtons.MenuButtonType.BackProgress);
        }

        // The tab buttons of the progress and options panels: a ProgressButtonScript each, with the
        // Animator BasicMenuScript lights.
        static void Tabs(Transform panel, string names, string animators, TheBrain.ProgressOptionsScreenType[] types)
        {
            // Both strings are split on single spaces and indexed up to types.Length, so each
            // needs at least as many entries as there are types.
            string[] name = names.Split(' ');
            string[] anim = animators.Split(' ');
            for (int i = 0; i < types.Length; i++)
            {
                // The button is named e.g. "ProgMainButton" and labelled with the enum name, which
                // is then passed through the language script.
                ProgressButtonScript tab = Button<ProgressButtonScript>(name[i] + "Button", panel, types[i].ToString());
                tab.menuButtonType = types[i];
                tab.mainMenuController = menu;
                Animator animator = tab.gameObject.AddComponent<Animator>();
                // Only the first tab starts with Selected set to true.
                animator.SetBool("Selected", i == 0);
                // The Animator is stored in the menu field named by anim[i], e.g.
                // ProgressmainButtonAnim for the first progress tab.
                Set(anim[i], animator);
            }
        }

        // ---- options ----

        static void Options(Transform panel)
        {
            menu.OptionsPanelGO = panel.gameObject;
            Tabs(panel, "OptionsGen OptionsAudio OptionsVideo OptionsControls", "OptionsGenButAnim OptionsAudioButAnim OptionsVideoButAnim OptionsControlsButAnim",
                new[] { TheBrain.ProgressOptionsScreenType.General, TheBrain.ProgressOptionsScreenType.Audio, TheBrain.ProgressOptionsScreenType.Video, TheBrain.ProgressOptionsScreenType.Controls });
            // The general page starts active; audio, video and controls start hidden.
            Put(menu, panel, "OptionsGenGO !OptionsAudioGO !OptionsVideoGO !OptionsControlsGO");

            Transform general = menu.OptionsGenGO.transform;
            menu.OptionsGenVibrationToggle = Toggle("OptionsGenVibrationToggle", general, VibrationToggle.ToggleType.Vibration, "Vibration");
            Transform language = Host.Build.Obj("LanguageOption", general).transform;
            menu.OptionsGenLangAnim = language.gameObject.AddComponent<Animator>();
            menu.LangScript = language.gameObject.AddComponent<LanguageSelectionButtonScript>();
            // For each language, a Sprite named e.g. "<name>Flag" is added to FlagSpriteList in
            // Languages order. Two text objects are also made: a Glow one showing the name and an
            // empty Dull one.
            foreach (string name in Languages)
            {
                menu.LangScript.FlagSpriteList.Add(new Sprite { name = name + "Flag" });
                foreach (string look in new[] { "Glow", "Dull" })
                {
                    GameObject go = Host.Build.Text(name + look + "GO", language, look == "Glow" ? name : "").gameObject;
                    // Stored in the LangScript field named e.g. "<name>GlowGO", so every language
                    // needs both a Glow and a Dull field.
                    Set(menu.LangScript, name + look + "GO", go);
                }
            }
            menu.LangScript.FlagImage = Host.Build.Image("FlagImage", language);
            ArrowButtons(language, LangArrowButtonScript.MenuType.Language);
            TextMeshProUGUI label = Host.Build.Text("LanguageLabel", language);
            Say(label.gameObject.AddComponent<ChangeLanguageScript>(), "Language");
            // The label carries both a TMP text and a legacy Text, each given "Language" through
            // Say, and ChangeFontFullScript holds both.
            ChangeFontFullScript fonts = label.gameObject.AddComponent<ChangeFontFullScript>();
            fonts.ThisTMP = label;
            fonts.ThisText = Host.Build.Obj<Text>("LanguageLabelText", language);
            Say(fonts.ThisText.gameObject.AddComponent<TextLanguageChanger>(), "Language");
            fonts.PerformInUpdate = true;
            menu.OptionsGenSubTitlesToggle = Toggle("OptionsGenSubTitlesToggle", general, VibrationToggle.ToggleType.Subtitles, "Subtitles");

            Transform audio = menu.OptionsAudioGO.transform;
            foreach (var (field, type) in new[] { ("MainMasterVolSlider", VolumeSliderScript.MenuButtonType.MainMaster), ("MainMusicVolSlider", VolumeSliderScript.MenuButtonType.MainMusic),
                ("MainSFXVolSlider", VolumeSliderScript.MenuButtonType.MainSFX), ("MainVoiceVolSlider", VolumeSliderScript.MenuButtonType.MainVoice) })
            {
                // Each slider is stored in the menu field of the same name.
                Set(field, Slider(field, audio, type));
            }

            Transform video = menu.OptionsVideoGO.transform;
            Transform res = Host.Build.Obj("ResPanel", video).transform;
            menu.ResScript = res.gameObject.AddComponent<ResPanelScript>();
            menu.ResScript.mainMenuController = menu;
            menu.ResPanelAnim = res.gameObject.AddComponent<Animator>();
            Put(menu, res, "ResGlowTMP ResDullTMP");
            ArrowButtons(res, LangArrowButtonScript.MenuType.Resolution);
            Button<ResApplyButtonScript>("ResApplyButton", res, "Apply").mainMenuController = menu;
            menu.FullScreenToggle = Toggle("FullScreenToggle", video, VibrationToggle.ToggleType.Fullscreen, "Full screen");
            menu.VSyncToggle = Toggle("VSyncToggle", video, VibrationToggle.ToggleType.VSync, "VSync");
            menu.AFToggle = Toggle("AFToggle", video, VibrationToggle.ToggleType.AF, "Anisotropic filtering");
            Transform aa = Host.Build.Obj("AAPanel", video).transform;
            menu.AAPanelAnim = aa.gameObject.AddComponent<Animator>();
            Put(menu, aa, "AAGlowTMP AADullTMP");
            ArrowButtons(aa, LangArrowButtonScript.MenuType.AntiA);

            Transform controls = menu.OptionsControlsGO.transform;
            // AxisSlider is built here, and ControlMapperWindow later sets its navigation, so
            // Options must run first.
            menu.AxisSlider = Slider("AxisSlider", controls, VolumeSliderScript.MenuButtonType.AxisSensitivitySlider);
            Put(menu, controls, "Left1TMP Left2TMP Right1TMP Right2TMP Boost1TMP Boost2TMP Brake1TMP Brake2TMP Shoot1TMP Shoot2TMP Bomb1TMP Bomb2TMP Punish1TMP Punish2TMP"
                + " RewardsLeft1TMP RewardsMid1TMP RewardsRight1TMP");
            // This is a plain Button with no AbstractUIButton script; its only click action is the
            // listener below.
            Button redefine = Host.Build.Obj<Button>("RedefineKeysButton", controls);
            redefine.gameObject.AddComponent<TextMeshProUGUI>().text = "Redefine keys";
            // The lambda reads the static controlDetectStatic when clicked, not now, so that
            // instance only has to exist by the time of the click.
            redefine.onClick.AddListener(() => ControlTypeDetectScript.controlDetectStatic.ToggleKeyboardLayout());
            Text hint = Host.Build.Obj<Text>("ControlsHintText", controls);
            Say(hint.gameObject.AddComponent<TextLanguageChanger>(), "Keys can be redefined");
            ChangeBasicTextFontSize hintSize = hint.gameObject.AddComponent<ChangeBasicTextFontSize>();
            // The three size fields get 20, 28 and 40 for the hint text.
            hintSize.LessThan1920TextSize = 20;
            hintSize.LessThan3000TextSize = 28;
            hintSize.Over2999TextSize = 40;

            Basic("OptionsBackButton", panel, "Back", BasicButtons.MenuButtonType.BackOptions);
        }

        /// <summary>
        /// Builds a Toggle whose value changes go to VibrationToggle.OnChange, with a translated
        /// label on the same object; the caller stores the returned toggle in its menu field.
        /// </summary>
        static Toggle Toggle(string name, Transform parent, VibrationToggle.ToggleType type, string label)
        {
            Toggle toggle = Host.Build.Obj<Toggle>(name, parent);
            VibrationToggle script = toggle.gameObject.AddComponent<VibrationToggle>();
            script.ThisToggleType = type;
            script.mainMenuController = menu;
            toggle.onValueChanged.AddListener(script.OnChange);
            Say(toggle.gameObject.AddComponent<TextMeshProUGUI>().gameObject.AddComponent<ChangeLanguageScript>(), label);
            return toggle;
        }

        static Slider Slider(string name, Transform parent, VolumeSliderScript.MenuButtonType type)
        {
            Slider slider = Host.Build.Obj<Slider>(name, parent);
            // The value is set before the listener is added, so this starting value never reaches
            // OnChange; 1 is the top of a default 0-to-1 slider.
            slider.value = 1f;
            VolumeSliderScript script = slider.gameObject.AddComponent<VolumeSliderScript>();
            script.menuButtonType = type;
            script.mainMenuScript = menu;
            // Each slider gets a percentage text child, named e.g. "MainMusicVolSliderPercentTMP".
            script.PercentageTMP = Host.Build.Text(name + "PercentTMP", slider.transform);
            slider.onValueChanged.AddListener(script.OnChange);
            return slider;
        }

        static void ArrowButtons(Transform parent, LangArrowButtonScript.MenuType type)
        {
            foreach (LangArrowButtonScript.MenuButtonType side in new[] { LangArrowButtonScript.MenuButtonType.LeftButton, LangArrowButtonScript.MenuButtonType.RightButton })
            {
                // The name joins the menu type and the side, e.g. "ResolutionRightButton". The "<"
                // and ">" labels stay untranslated.
                LangArrowButtonScript arrow = Button<LangArrowButtonScript>(type + side.ToString(), parent, side == LangArrowButtonScript.MenuButtonType.LeftButton ? "<" : ">", false);
                arrow.menuType = type;
                arrow.menuButtonType = side;
                arrow.mainMenuController = menu;
            }
        }

        // The control mapper's own screen (the library's UI): its first child, closed at the start,
        // with the legacy-Text labels the game translates.
        static void ControlMapperWindow(Transform canvas)
        {
            menu.ThisCM = Host.Build.Obj<ControlMapper>("ControlMapper", canvas);
            // The mapper's canvas object is built inactive under the ControlMapper.
            menu.ControlMapperCanvasGO = Host.Build.Obj("ControlMapperCanvasGO", menu.ThisCM.transform, false);
            Transform window = Host.Build.Obj("ControlMapperWindow", menu.ControlMapperCanvasGO.transform).transform;
            // Makes a legacy Text under the window showing the given words and returns its object,
            // so the caller can attach a language script.
            GameObject Words(string name, string words)
            {
                Text text = Host.Build.Obj<Text>(name, window);
                text.text = words;
                return text.gameObject;
            }
            foreach (string action in new[] { "Left", "Right", "Boost", "Brake", "Shoot", "Bomb" })
            {
                // OriginalText keeps the English action name for TextLanguageChangerMega.
                Words(action + "ActionText", action).AddComponent<TextLanguageChangerMega>().OriginalText = action;
            }
            foreach (string word in new[] { "Replace", "Remove", "Cancel" }) Words(word + "ButtonText", word).AddComponent<TextFitButtonLangChanger>();
            // The title and body share one script type; only the title sets IsTitle.
            Words("PopupTitleText", "Boost").AddComponent<TextForTitleOrBodyLangChanger>().IsTitle = true;
            Words("PopupBodyText", "Press a key for Boost").AddComponent<TextForTitleOrBodyLangChanger>();
            // The button that opens the mapper lives on the Controls page, not in the mapper's own
            // window.
            ControlMapperButtonScript open = Button<ControlMapperButtonScript>("ControlMapperButton", menu.OptionsControlsGO.transform, "Map controls");
            open.thisCM = menu.ThisCM;
            open.mainMenuController = menu;
            // The Controls page leaves its stick moves to the engine's UI module: the sensitivity
            // slider, Redefine keys and this button, one below the other.
            Button mapper = open.GetComponent<Button>(), redefine = menu.OptionsControlsGO.GetComponentInChildren<Button>();
            menu.AxisSlider.navigation = new Navigation { selectOnDown = redefine };
            redefine.navigation = new Navigation { selectOnUp = menu.AxisSlider, selectOnDown = mapper };
            mapper.navigation = new Navigation { selectOnUp = redefine };
        }

        // ---- helpers ----

        // A panel (or screen) object; BasicMenuScript switches it on and off.
        static Transform Panel(string name, Transform parent, bool active) => Host.Build.Obj(name, parent, active).transform;

        // Creates the named fields of a script as child objects after each field's type; a name
        // written "!Name" starts inactive.
        internal static void Put(Component script, Transform parent, string names)
        {
            // Empty entries are dropped, so extra spaces are harmless. For example,
            // "!P2NotReadyGO" becomes field P2NotReadyGO, built inactive. GetField finds only
            // public fields, and a name it can't find throws at field.FieldType.
            foreach (string entry in names.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string name = entry.TrimStart('!');
                FieldInfo field = script.GetType().GetField(name);
                // The object is made to match the field's own type and is then assigned to the
                // field through reflection.
                field.SetValue(script, Host.Build.ObjectFor(field.FieldType, name, parent, entry[0] != '!'));
            }
        }

        /// <summary>
        /// A shortcut that writes into the shared menu.
        /// </summary>
        static void Set(string field, object value) => Set(menu, field, value);

        /// <summary>
        /// Works on any script; a field name that isn't public gives null and throws at SetValue.
        /// </summary>
        internal static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);

        /// <summary>
        /// Passing a null label, as ship select does, gives a button with no text.
        /// </summary>
        static void Basic(string name, Transform parent, string label, BasicButtons.MenuButtonType type)
        {
            BasicButtons button = Button<BasicButtons>(name, parent, label);
            button.menuButtonType = type;
            button.mainMenuController = menu;
        }

        // A text on the object itself, so what it shows reads in `screen`.
        internal static void Label(GameObject go, string text) => go.AddComponent<TextMeshProUGUI>().text = text;

        // A button with its script, the click wired to the script's OnClick, and a label that
        // follows the language (or stays as given).
        internal static T Button<T>(string name, Transform parent, string label, bool translated = true) where T : AbstractUIButton
        {
            GameObject go = Host.Build.Obj(name, parent);
            Button button = go.AddComponent<Button>();
            T script = go.AddComponent<T>();
            // The click goes to the script's own OnClick.
            button.onClick.AddListener(script.OnClick);
            // With a null label, neither a TMP text nor a language script is added.
            if (label != null)
            {
                TextMeshProUGUI text = go.AddComponent<TextMeshProUGUI>();
                text.text = label;
                // Say gets the same word as the starting text, so English shows it unchanged.
                if (translated) Say(go.AddComponent<ChangeLanguageScript>(), label);
            }
            return script;
        }

        // The language strings of a text script: the English word, and the word marked with its
        // language for the others; the text follows a change of language.
        static T Say<T>(T script, string word) where T : Component
        {
            // For each language name, the field of that name on T is set if it exists; the ?.
            // skips any script without it. English gets the word itself, and every other language
            // gets the word followed by its name in brackets, e.g. "Back (" + name + ")".
            foreach (string language in Languages)
            {
                typeof(T).GetField(language)?.SetValue(script, language == "English" ? word : word + " (" + language + ")");
            }
            // PerformInUpdate is switched on only for scripts that have such a field.
            typeof(T).GetField("PerformInUpdate")?.SetValue(script, true);
            return script;
        }
    }
}
