// The objects scene 0 holds that are kept over scene loads: TheBrain and what it holds (scene values,
// the persistent canvas with HUD, pause, game over, loading screen, subtitles, message box and the
// Steam panels, the world's spawn points and motherships), the save and settings keeper, the
// controller detection, music, the UI camera, pools, world objects and the event system.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using LapinerTools.Steam.UI;
using Rewired.Integration.UnityUI;
using TMPro;
using TelraVan;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the objects kept from scene 0; Game.Start runs Build as scene 0 when it starts the
    /// program at a later scene.
    /// </summary>
    public static class PersistentObjects
    {
        /// <summary>
        /// The TheBrain that the helpers here write into. Build sets it before Pools.Build and
        /// before any Place call.
        /// </summary>
        static TheBrain brain;

        public static void Build()
        {
            // World, pools and control detection are made first because Pools.Build is handed all
            // three along with TheBrain.
            Transform world = Host.Build.Obj<WorldObjectsScript>("WorldObjects").transform;
            Transform pools = Host.Build.Obj<PoolScript>("Pools").transform;
            ControlTypeDetectScript controls = Host.Build.Obj<ControlTypeDetectScript>("ControlTypeDetect");
            brain = Host.Build.Obj<TheBrain>("TheBrain");
            Pools.Build(brain, pools, world, controls);
            // These fill TheBrain's plain values, texts and sounds before any UI is placed.
            SceneValues();
            Languages();
            Sounds();

            Transform canvas = Host.Build.Obj<PersistentUICanvasScript>("PersistentUICanvas").transform;
            Hud(canvas);
            PauseMenu(canvas);
            GameOver(canvas);
            // LongTermMemory must exist before LoadingScreen, which sets its loading fields.
            LongTermMemory memory = Host.Build.Obj<LongTermMemory>("LongTermMemory");
            LoadingScreen(canvas, memory);
            SubtitlesAndMessages(canvas);
            Steam(canvas);
            // Place has to run first because the next line reads brain.TickTockASGO. The object
            // starts inactive, so its looping full-volume tick sounds only once something enables
            // it.
            Place("TickTockASGO", canvas, false);
            Source(brain.TickTockASGO, "TickTock", 1f, true, 1f);

            World(world);

            GameObject events = Host.Build.Obj("EventSystem");
            events.AddComponent<EventSystem>();
            // One input module, given to both TheBrain and ControlTypeDetectScript through the
            // chained assignment.
            brain._rewiredStandAloneInputModule = controls._rewiredStandaloneInputModule = events.AddComponent<RewiredStandaloneInputModule>();
            // Both objects are marked to survive later scene loads.
            UnityEngine.Object.DontDestroyOnLoad(events);
            UnityEngine.Object.DontDestroyOnLoad(Host.Build.Obj<SteamLeaderboardsUI>("SteamLeaderboards"));

            MusicControllerScript music = Host.Build.Obj<MusicControllerScript>("MusicController");
            // Source's volume defaults to 0, so the music starts silent; the menu track loops and
            // the game tracks do not. Lengths of 120 and 150 seconds exceed the 60 seconds from
            // which `screen` reports a playing source as music.
            music.MenuMusicAS = Source(Host.Build.Obj("MenuMusicAS", music.transform), "MenuMusic", 120f, true);
            music.GameTrack1AS = Source(Host.Build.Obj("GameTrack1AS", music.transform), "GameTrack1", 150f, false);
            music.GameTrack2AS = Source(Host.Build.Obj("GameTrack2AS", music.transform), "GameTrack2", 150f, false);

            // TheBrain holds the Camera component, not its object.
            brain.PersistentMainUICamera = Host.Build.Obj<PersistentUICamera>("PersistentUICamera").gameObject.AddComponent<Camera>();

            // Wire runs last: it fills only serialized fields that are still empty, so the values
            // set above stay, and TheBrain, LongTermMemory and ControlTypeDetectScript get blanks
            // for the rest.
            Host.Build.Wire(brain);
            Host.Build.Wire(memory);
            Host.Build.Wire(controls);
        }

        /// <summary>Creates the object a TheBrain field of that name holds (of the field's type) and sets the field.</summary>
        static object Place(string field, Transform parent, bool active = true)
        {
            // GetField with no flags finds only public fields. A name with no such field leaves f
            // null, and the next line throws.
            FieldInfo f = typeof(TheBrain).GetField(field);
            // The field's type decides what is made: a GameObject field gets the object, a
            // Transform field its transform, a Button or Slider field that component on a new
            // object named after the field, and a TMP_Text field a TextMeshProUGUI. Callers cast
            // the result to the type they know the field has.
            object made = Host.Build.ObjectFor(f.FieldType, field, parent, active);
            f.SetValue(brain, made);
            return made;
        }

        static void PlaceAll(Transform parent, bool active, params string[] fields)
        {
            foreach (string field in fields) Place(field, parent, active);
        }

        static Transform Point(string name, Transform parent, float x, float y)
        {
            // Sets the world position, not the local one, so the point lands at x, y wherever its
            // parent is.
            Transform point = Host.Build.Obj(name, parent).transform;
            point.position = new Vector3(x, y, 0f);
            return point;
        }

        static void SceneValues()
        {
            brain.VersionNumberUniversal = "1.0";
            brain.CurrentBuildDetails = "TelraVan";
            brain.BuildDate = "01/01/2019";
            brain.CurrentDevStageEnum = TheBrain.DevStage.Released;
            brain.IsSteamVersion = true;
            // The first level is build setting 2, where Game.Start puts the ProtectMother level;
            // Survival and ToTheDeath follow at 3 and 4.
            brain.FirstLevelSceneNumber = 2;
            brain.PlayerOneColour = new Color(0.2f, 0.6f, 1f, 1f);
            brain.PlayerTwoColour = new Color(1f, 0.5f, 0.1f, 1f);
            brain.SteamAppPageURL = "https://store.steampowered.com/app/0/TelraVan";
            brain.LBPM1PName = "ProtectMother1P";
            brain.LBPM2PName = "ProtectMother2P";
            brain.LBSur1PName = "Survival1P";
            brain.LBSur2PName = "Survival2P";
            brain.LBTTDName = "ToTheDeath";

            // The pilot list is replaced by a new list of ten, not appended to.
            brain.AIPilotNameList = new List<string> { "None", "UK Female", "UK Male", "US Female", "US Male", "Japanese Female", "Japanese Male", "Mexican Female", "Russian Male", "Korean Female" };
            // These Adds need the lists to exist already, since Wire, which would create empty
            // lists, runs only at the end of Build. Ship i costs i times 10, so ship 0 is free and
            // ship 9 costs 90; each ship has a scale of 1 and a sprite per player.
            for (int i = 0; i < 10; i++)
            {
                brain.ShipCostsList.Add(i * 10);
                brain.ShipImageScaleList.Add(1f);
                brain.P1ShipList.Add(new Sprite { name = "P1Ship" + i });
                brain.P2ShipList.Add(new Sprite { name = "P2Ship" + i });
            }
            // Integer division gives five rewards each of 1 to 4 and a last reward of 5: i from 0
            // to 4 gives 1, 5 to 9 gives 2, and i 20 gives 5.
            for (int i = 0; i < 21; i++) brain.ChallengeRewardsList.Add(1 + i / 5);
            // Nine thresholds, from 2500 to 22500 in steps of 2500.
            for (int i = 1; i < 10; i++) brain.ScoreToNextPoolSurvival.Add(i * 2500);

            int[] shipScores = { 15000, 20000, 25000, 30000, 35000, 40000, 50000, 60000, 75000, 100000 };
            int[] linkedChallenges = { 1, 11, 23 };
            // Twenty-three achievements. Numbers 0 to 8 unlock ships 1 to 9, and 9 to 11 are
            // challengers 1 to 3 for challenges 1, 11 and 23. Numbers 12 to 21 are aces for ships
            // 0 to 9, and 22 is Platinum. For i 12, shipScores[0] gives "Score over 15000 with
            // ship 0".
            for (int i = 0; i < 23; i++)
            {
                string name = i < 9 ? "Ship " + (i + 1) + " Unlocked" : i < 12 ? "Challenger " + (i - 8) : i < 22 ? "Ship " + (i - 12) + " Ace" : "Platinum";
                string description = i < 9 ? "Buy ship " + (i + 1) : i < 12 ? "Complete challenge " + linkedChallenges[i - 9]
                    : i < 22 ? "Score over " + shipScores[i - 12] + " with ship " + (i - 12) : "Complete every other achievement";
                // AchievementNumber counts from 0 while the ID counts from 1, so achievement 0 is
                // ACH_1.
                brain.AchievementInfoList.Add(new AchievementGeneral
                {
                    AchievementNumber = i,
                    AchievementID = "ACH_" + (i + 1),
                    AchievementName = name,
                    AchievementDescription = description,
                    AchievementSprite = new Sprite { name = "Achievement" + (i + 1) },
                    AchievementSpriteBW = new Sprite { name = "Achievement" + (i + 1) + "BW" },
                });
            }

            // Each action gets a first and a second key; rewards get three.
            KeyMapData keys = brain._keyMapDataToSave;
            (keys.Left1, keys.Left2, keys.Right1, keys.Right2) = ("A", "Left Arrow", "D", "Right Arrow");
            (keys.Boost1, keys.Boost2, keys.Brake1, keys.Brake2) = ("W", "Up Arrow", "S", "Down Arrow");
            (keys.Shoot1, keys.Shoot2, keys.Bomb1, keys.Bomb2) = ("Space", "Left Ctrl", "B", "Right Ctrl");
            (keys.Punish1, keys.Punish2, keys.Rewards1, keys.Rewards2, keys.Rewards3) = ("P", "Enter", "1", "2", "3");
        }

        /// <summary>
        /// Fixed wording for the string fields named here; any other string field gets words made
        /// from its own name.
        /// </summary>
        static readonly Dictionary<string, string> Phrases = new Dictionary<string, string>
        {
            { "ProtectMotherBumf", "Keep the mothership alive" },
            { "SurvivalBumf", "Survive as long as you can" },
            { "ToTheDeathBumf", "Two players fight to the death" },
            { "CoopAnd1P", "1P and co-op" },
            { "Comp2POnly", "Competitive 2P only" },
            { "TweetLanguage", "en" },
            { "TweetPreScore", "I scored" },
            { "TweetPostScore", "Can you beat it?" },
            { "TweetHashTags", "#TelraVan" },
        };

        /// <summary>
        /// A space goes between a lowercase letter and a following capital or digit: NewGame gives
        /// New Game and Player2 gives Player 2. A run of capitals stays joined, so HUDScore is
        /// unchanged.
        /// </summary>
        static string Words(string fieldName) => Regex.Replace(fieldName, "(?<=[a-z])(?=[A-Z0-9])", " ");

        /// <summary>
        /// Sets every public string field of a new T to text(field name); other fields keep what
        /// new T gives them.
        /// </summary>
        static T Strings<T>(Func<string, string> text) where T : new()
        {
            T holder = new T();
            foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(string))) f.SetValue(holder, text(f.Name));
            return holder;
        }

        /// <summary>Plain English words for every string, the language named after it in the other nine.</summary>
        static void Languages()
        {
            // Each public field of LanguageStringAllHolder is one language. Its subtitles go in
            // the SubtitleStringAllHolder field of the same name; if no such field exists,
            // GetField returns null and SetValue throws.
            foreach (FieldInfo language in typeof(LanguageStringAllHolder).GetFields())
            {
                string name = language.Name.Replace("Strings", "");
                // English texts get no tag. A field named XStrings gets " (X)" appended, so each
                // language's texts read like English but differ from it.
                string tag = name == "English" ? "" : " (" + name + ")";
                language.SetValue(brain.LanguageStringsAllHolder,
                    Strings<LanguageStringHolder>(f => (Phrases.TryGetValue(f, out string phrase) ? phrase : Words(f)) + tag));
                // Subtitles drop "Subtitle" from the field name and end in "!", so a field
                // SubtitleWellDone gives "Well Done!" in English.
                typeof(SubtitleStringAllHolder).GetField(language.Name).SetValue(brain.SubtitleStringsAllHolder,
                    Strings<SubtitleStringHolder>(f => Words(f.Replace("Subtitle", "")) + "!" + tag));
            }
            // Play starts with the English holders.
            brain.CurrentLanguageStringHolder = brain.LanguageStringsAllHolder.EnglishStrings;
            brain.CurrentSubtitleStringHolder = brain.SubtitleStringsAllHolder.EnglishStrings;
        }

        static AudioMixer Mixer(string name, string exposed)
        {
            // A blank mixer whose one exposed volume parameter starts at 0.
            AudioMixer mixer = new AudioMixer { name = name };
            mixer.SetFloat(exposed, 0f);
            return mixer;
        }

        static VoiceFXHolder Voice(string voice)
        {
            VoiceFXHolder holder = new VoiceFXHolder();
            // Each AudioClip field gets a blank 1.5-second clip named after the voice and the
            // field, with a dot between them.
            foreach (FieldInfo f in typeof(VoiceFXHolder).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
                f.SetValue(holder, new AudioClip(voice + "." + f.Name, 1.5f));
            // Adds three clips each to the winning and missile lists, which new VoiceFXHolder must
            // already hold as lists; the first winning clip of UKFemale is UKFemale.Winning0.
            for (int i = 0; i < 3; i++)
            {
                holder.WinningList.Add(new AudioClip(voice + ".Winning" + i, 1.5f));
                holder.FireMissilesList.Add(new AudioClip(voice + ".FireMissiles" + i, 1.5f));
            }
            return holder;
        }

        static void Sounds()
        {
            brain.MasterMixer = Mixer("MasterMixer", "MasterVolume");
            brain.MusicMixer = Mixer("MusicMixer", "MusicVolume");
            brain.SFXMixer = Mixer("SFXMixer", "SFXVolume");
            // One voice per VoicesAllHolder field, named from the field without VoiceHolder:
            // UKFemaleVoiceHolder gives clips starting with UKFemale.
            foreach (FieldInfo f in typeof(VoicesAllHolder).GetFields()) f.SetValue(brain.VoicesFXHolder, Voice(f.Name.Replace("VoiceHolder", "")));
            brain.P1VoiceFXHolder = brain.VoicesFXHolder.UKFemaleVoiceHolder;
            brain.P2VoiceFXHolder = brain.VoicesFXHolder.USFemaleVoiceHolder;
        }

        /// <summary>A blank clip on an audio source that plays when its object is enabled, as the engine's play-on-awake does.</summary>
        static AudioSource Source(GameObject holder, string clip, float length, bool loop, float volume = 0f)
        {
            // Volume defaults to 0, so only a caller that passes a volume, such as the tick, is
            // heard at once.
            AudioSource source = holder.AddComponent<AudioSource>();
            source.clip = new AudioClip(clip, length);
            source.loop = loop;
            source.volume = volume;
            return source;
        }

        static Button MenuButton<T>(string field, Transform parent, string label, Action<T> setUp) where T : AbstractUIButton
        {
            // The cast holds only when the TheBrain field is a Button, since Place makes the
            // field's own type.
            Button button = (Button)Place(field, parent);
            T script = button.gameObject.AddComponent<T>();
            // setUp sets the script's type before its OnClick is hooked to the button.
            setUp(script);
            button.onClick.AddListener(script.OnClick);
            Host.Build.Text(field + "Label", button.transform, label);
            return button;
        }

        static void Hud(Transform canvas)
        {
            // The side and middle lines start hidden.
            PlaceAll(canvas, false, "SideLinesGO", "MiddleLineGO");
            // The overlay starts hidden while its children are active, so the HUD appears as a
            // whole once the overlay is enabled.
            Transform hud = ((GameObject)Place("HUDOverlay", canvas, false)).transform;
            PlaceAll(hud, true, "CentralScoreTMP", "ClockTMP", "TimeTopPos", "TimeBottomPos", "EscapedProtectMotherPos", "Escaped2PPos",
                "CentralMotherFill", "P1MotherFill", "P2MotherFill", "CentralMothershipDestroyedTMP", "P1MothershipDestroyedTMP", "P2MothershipDestroyedTMP");
            for (int p = 1; p <= 2; p++)
            {
                // Player one's holder is a plain, shown object that TheBrain does not hold. Player
                // two's is TheBrain's P2HudHolder, and it starts hidden.
                Transform holder = p == 1 ? Host.Build.Obj("P1HudHolder", hud).transform : ((GameObject)Place("P2HudHolder", hud, false)).transform;
                string[] shown = { "P{0}ScoreTMP", "P{0}ComboTMP", "P{0}ComboTopPos", "P{0}ComboBottomPos", "P{0}ComboTimerImage", "P{0}EscapedTMP",
                    "P{0}AmmoTMP", "P{0}MaxAmmoTMP", "P{0}BombImage1", "P{0}BombImage2", "P{0}BombImage3", "P{0}ShieldImage",
                    "P{0}ProtectorImage", "P{0}BBFillImage", "BBButtonImageP{0}", "P{0}FuelHolderGO", "P{0}AllButFuel", "P{0}FuelPosTrans", "P{0}NoFuelPosTrans" };
                string[] hidden = { "P{0}RelaunchTMP", "P{0}WinnerLoserTMP", "P{0}RapidFireGO", "P{0}DarknessGO" };
                // string.Format puts the player in each name: for p 2, P{0}ScoreTMP becomes
                // P2ScoreTMP and BBButtonImageP{0} becomes BBButtonImageP2.
                PlaceAll(holder, true, shown.Select(f => string.Format(f, p)).ToArray());
                PlaceAll(holder, false, hidden.Select(f => string.Format(f, p)).ToArray());
                // The power-up bar starts hidden, with its fill inside.
                Transform powerUpBar = ((GameObject)Place("P" + p + "PUBarGO", holder, false)).transform;
                Place("P" + p + "PUFillImage", powerUpBar);
                Transform punishMeter = ((GameObject)Place("P" + p + "PunishMeterGO", holder, false)).transform;
                PlaceAll(punishMeter, true, "P" + p + "PunishMeterFillImage", "P" + p + "WinsTMP");
                List<GameObject> punishButtons = p == 1 ? brain.P1PunishButtonList : brain.P2PunishButtonList;
                // Five hidden punish texts per player, in level order, appended to that player's
                // list in TheBrain.
                for (int level = 1; level <= 5; level++)
                    punishButtons.Add(Host.Build.Text("P" + p + "PunishButton" + level, punishMeter, "Punish " + level, false).gameObject);
            }
        }

        static void PauseMenu(Transform canvas)
        {
            // The pause screen starts hidden. Its name ends in UIScreen, so `screen` lists it as a
            // panel while it is active.
            Transform pause = ((GameObject)Place("PauseMenuUIScreen", canvas, false)).transform;
            Host.Build.Text("PauseTitle", pause, "Paused");
            MenuButton<PauseMenuButtonScript>("PauseResumeButton", pause, "Resume", s => s.menuButtonType = PauseMenuButtonScript.MenuButtonType.ResumeGame);
            MenuButton<PauseMenuButtonScript>("PauseQuitTMButton", pause, "Quit To Menu", s => s.menuButtonType = PauseMenuButtonScript.MenuButtonType.OpenQuitPanel);
            (string field, string label, VolumeSliderScript.MenuButtonType type)[] sliders =
            {
                ("PauseMasterVolSlider", "Master Volume", VolumeSliderScript.MenuButtonType.PauseMaster),
                ("PauseMusicVolSlider", "Music Volume", VolumeSliderScript.MenuButtonType.PauseMusic),
                ("PauseSFXVolSlider", "SFX Volume", VolumeSliderScript.MenuButtonType.PauseSFX),
                ("PauseVoiceVolSlider", "Voice Volume", VolumeSliderScript.MenuButtonType.PauseVoice),
            };
            foreach (var (field, label, type) in sliders)
            {
                Slider slider = (Slider)Place(field, pause);
                // Full volume is set before the listener is added, so this first value never
                // reaches OnChange.
                slider.value = 1f;
                VolumeSliderScript script = slider.gameObject.AddComponent<VolumeSliderScript>();
                script.menuButtonType = type;
                script.PercentageTMP = Host.Build.Text(field + "Percentage", slider.transform);
                Host.Build.Text(field + "Label", slider.transform, label);
                slider.onValueChanged.AddListener(script.OnChange);
            }
            // The name matches TheBrain's field as it is spelt; the panel sits hidden inside the
            // pause screen.
            Transform quitPanel = ((GameObject)Place("PauseQuiYesNoPanel", pause, false)).transform;
            Host.Build.Text("PauseQuitQuestion", quitPanel, "Quit to the menu?");
            MenuButton<PauseQuiYesNoButtonScript>("PauseQuitYesButton", quitPanel, "Yes", s => s.menuButtonType = PauseQuiYesNoButtonScript.MenuButtonType.QuitYes);
            MenuButton<PauseQuiYesNoButtonScript>("PauseQuitNoButton", quitPanel, "No", s => s.menuButtonType = PauseQuiYesNoButtonScript.MenuButtonType.QuitNo);
        }

        static void GameOver(Transform canvas)
        {
            Transform gameOver = ((GameObject)Place("GameOverUIScreen", canvas, false)).transform;
            Host.Build.Text("GameOverTitle", gameOver, "Game Over");
            PlaceAll(gameOver, true, "ScoreNumberTMP", "TimeNumberTMP", "NewHighScoreTMP", "LeaderboardTypeTMP");
            MenuButton<TwitterButtonScript>("GameOverTwitterButton", gameOver, "Tweet Score", s => s.IsTwitterButton = true);
            MenuButton<PauseMenuButtonScript>("GameOverTryAgainButton", gameOver, "Try Again", s => s.menuButtonType = PauseMenuButtonScript.MenuButtonType.TryAgain);
            MenuButton<PauseMenuButtonScript>("GameOverQuitTmButton", gameOver, "Quit To Menu", s => s.menuButtonType = PauseMenuButtonScript.MenuButtonType.QuitToMenu);
        }

        /// <summary>The loading screen with its progress bar and key list; LongTermMemory drives its bar, fade and animator.</summary>
        static void LoadingScreen(Transform canvas, LongTermMemory memory)
        {
            // The loading screen starts hidden; its CanvasGroup and its Animator sit on the same
            // object.
            GameObject screen = (GameObject)Place("LoadingScreenUIGO", canvas, false);
            memory.LoadingCanvasGroup = screen.AddComponent<CanvasGroup>();
            // One animator, held by both LongTermMemory and TheBrain.
            memory.LoadingAnimator = brain.LoadingAnimator = screen.AddComponent<Animator>();
            memory.LoadingProgressBarImage = Host.Build.Image("LoadingProgressBarImage", screen.transform);
            // The bar starts empty; while it stays under 1, `screen` prints it as a fill.
            memory.LoadingProgressBarImage.fillAmount = 0f;
            Host.Build.Text("LoadingText", screen.transform, "Loading");

            // The info panel starts hidden. The hints panel inside it is active, but its three
            // hint texts are made hidden.
            Transform info = ((GameObject)Place("LoadingInfoPanel", screen.transform, false)).transform;
            LoadingInfopanelScript infoScript = info.gameObject.AddComponent<LoadingInfopanelScript>();
            Transform hints = ((GameObject)Place("HintsPanelGO", info)).transform;
            infoScript.HintsTransformListHolder = Host.Build.Obj("HintsList", hints).transform;
            string[] hintTexts = { "Hold Spawn P2 for two seconds to bring in player 2", "Collect coins to buy new ships", "Save the big bomb for when you are surrounded" };
            for (int i = 0; i < hintTexts.Length; i++) Host.Build.Text("Hint" + (i + 1), infoScript.HintsTransformListHolder, hintTexts[i], false);
            (string group, string[] texts)[] keyGroups =
            {
                ("RKGOSteering", new[] { "Left1PTMP", "Left2PTMP", "Right1PTMP", "Right2PTMP" }),
                ("RKGOBoost", new[] { "Boost1PTMP", "Boost2PTMP" }),
                ("RKGOBrake", new[] { "Brake1PTMP", "Brake2PTMP" }),
                ("RKGOShoot", new[] { "Shoot1PTMP", "Shoot2PTMP" }),
                ("RKGOBomb", new[] { "Bomb1PTMP", "Bomb2PTMP" }),
                ("RKGOPunish", new[] { "Punish1PTMP", "Punish2PTMP" }),
                ("RKGORewards", new[] { "Rewards1PTMP", "Rewards2PTMP", "Rewards3PTMP" }),
            };
            foreach (var (group, texts) in keyGroups)
            {
                Transform keys = ((GameObject)Place(group, info, false)).transform;
                // Substring(4) drops the four-letter RKGO prefix before Words, so RKGOSteering is
                // labelled Steering; each group's key texts sit beside its label.
                Host.Build.Text(group + "Label", keys, Words(group.Substring(4)));
                PlaceAll(keys, true, texts);
            }
        }

        static void SubtitlesAndMessages(Transform canvas)
        {
            foreach (string side in new[] { "Centre", "Left", "Right" })
            {
                // Each side gets a hidden holder with its subtitle text inside.
                Transform subs = ((GameObject)Place("Subs" + side + "GO", canvas, false)).transform;
                Place("Subs" + side + "TMP", subs);
            }
            // The box object stays active so MessageBoxClip's Update runs, and that script shows
            // or hides only Panel. TheBrain's MessageBoxAnimator sits on the box, where
            // MessageBoxClip reads CoinsNumber.
            MessageBoxClip box = Host.Build.Obj<MessageBoxClip>("MessageBox", canvas);
            brain.MessageBoxAnimator = box.gameObject.AddComponent<Animator>();
            box.Panel = Host.Build.Obj("MessageBoxPanel", box.transform, false);
            // The three message fields sit in the panel, and MessageBoxClip switches between them.
            PlaceAll(box.Panel.transform, true, "MessageTMP", "MessageAchTMP", "MessageAchImage");
        }

        static void Steam(Transform canvas)
        {
            // Two marks, at y 0 and y -2000, are the Steam panel's on-screen and off-screen
            // places.
            brain.SteamPanelOnScreenTrans = Point("SteamPanelOnScreenTrans", canvas, 0f, 0f);
            brain.SteamPanelOffScreenTrans = Point("SteamPanelOffScreenTrans", canvas, 0f, -2000f);
            SteamPanelScript panel = (SteamPanelScript)Place("SteamPanelOnMenuScript", canvas, false);
            // Wire fills the panel script's empty fields with children of the panel.
            Host.Build.Wire(panel);

            GameObject leaderboards = (GameObject)Place("SteamLBScreenGO", canvas, false);
            LeaderboardPanelHandler handler = leaderboards.AddComponent<LeaderboardPanelHandler>();
            Host.Build.Text("LeaderboardTitle", leaderboards.transform, "Leaderboards");
            // Must come before the next line, since Wire is what gives the handler a
            // LeaderboardMainGO if none is set.
            Host.Build.Wire(handler);
            // The view goes on that object and writes the board into its two texts each frame.
            LeaderboardView view = handler.LeaderboardMainGO.AddComponent<LeaderboardView>();
            view.BoardNameTMP = Host.Build.Text("LeaderboardNameTMP", handler.LeaderboardMainGO.transform);
            view.EntriesTMP = Host.Build.Text("LeaderboardEntriesTMP", handler.LeaderboardMainGO.transform);
            PlaceAll(canvas, false, "SteamLeaderboardsGOPanel", "SteamLeaderboardsLoadingScreen");
        }

        /// <summary>
        /// The field the levels play on (the level scenes' camera sees x -8.9 to 8.9, y -5 to 5):
        /// enemy spawn points off the left and right edges, drop and punisher points above and
        /// below, the edge marks for off-screen arrows, the players' start points and the three
        /// motherships at the foot of the field.
        /// </summary>
        static void World(Transform world)
        {
            // Local helper: places a Transform field of TheBrain under the world and puts count
            // points in it, named from the field without Holder, such as TopSpawn0.
            Transform Holder(string field, int count, Func<int, Vector2> at)
            {
                Transform holder = (Transform)Place(field, world);
                for (int i = 0; i < count; i++) Point(field.Replace("Holder", "") + "Spawn" + i, holder, at(i).x, at(i).y);
                return holder;
            }
            // Eighteen points a unit apart, from x -8.5 to 8.5, above the view's top edge at 5;
            // the bottom row mirrors them at y -6.5.
            Holder("TopHolder", 18, i => new Vector2(-8.5f + i, 6.5f));
            Holder("BottomHolder", 18, i => new Vector2(-8.5f + i, -6.5f));
            // Top down: outside Survival GameManagerScript leaves out the last three, the low points
            // beside the motherships.
            Holder("LeftHolder", 8, i => new Vector2(-10.5f, 3.5f - i));
            // Eight points a unit apart, from y 3.5 down to -3.5, at x 10.5, as the left holder's
            // are at -10.5; both lie beyond the view's sides at 8.9.
            Holder("RightHolder", 8, i => new Vector2(10.5f, 3.5f - i));
            brain.TopEndP1MotherCount = 9;
            brain.BottomEndP2MotherCount = 9;

            ((Transform)Place("LeftArrowAlignerTrans", world)).position = new Vector3(-8.5f, 0f, 0f);
            ((Transform)Place("RightArrowAlignerTrans", world)).position = new Vector3(8.5f, 0f, 0f);
            ((Transform)Place("TopArrowAlignerTrans", world)).position = new Vector3(0f, 4.6f, 0f);
            ((Transform)Place("BottomArrowAlignerTrans", world)).position = new Vector3(0f, -4.6f, 0f);
            ((Transform)Place("PlayerOneStartTrans", world)).position = new Vector3(-2f, -2f, 0f);
            ((Transform)Place("PlayerTwoStartTrans", world)).position = new Vector3(2f, -2f, 0f);

            (string owner, float x)[] motherships = { ("Central", 0f), ("P1", -4.45f), ("P2", 4.45f) };
            // The central mothership is at x 0, P1's at -4.45 and P2's at 4.45, all at y -4 and
            // all hidden at the start.
            foreach (var (owner, x) in motherships)
            {
                GameObject mother = (GameObject)Place(owner + "MotherGO", world, false);
                mother.transform.position = new Vector3(x, -4f, 0f);
                MothershipScript script = mother.AddComponent<MothershipScript>();
                // Only P2's mothership is marked co-op.
                script.IsCoop = owner == "P2";
                // The TheBrain field is CentralMothership for the central one, and P1Mothership or
                // P2Mothership for the others.
                typeof(TheBrain).GetField(owner == "Central" ? "CentralMothership" : owner + "Mothership").SetValue(brain, script);
                // The hull enemies crash into (EnemyScript): "P1Mother" for the central and P1
                // motherships, "P2Mother" for P2's.
                Place(owner + "MothershipCraftGO", mother.transform, false);
                mother.tag = owner == "P2" ? "P2Mother" : "P1Mother";
                BoxCollider2D hull = mother.AddComponent<BoxCollider2D>();
                // The trigger hull is 1 unit high. The central one is 8 wide and spans x -4 to 4;
                // a side one is 4.4 wide, so P2's spans 2.25 to 6.65 around its centre at 4.45.
                hull.size = new Vector2(owner == "Central" ? 8f : 4.4f, 1f);
                hull.isTrigger = true;
                // Wire runs after the hand-set fields, so it fills only what they leave empty.
                Host.Build.Wire(script);
                // Added after MothershipScript, which its Update fetches each frame.
                mother.AddComponent<MothershipClip>();
            }
        }
    }

    /// <summary>
    /// The mothership's animation: using a combo crate plays its release, whose event drops the
    /// crate's pickups (ReleaseLeftTrans, ReleaseMidTrans, ReleaseRightTrans), and takes the trigger.
    /// </summary>
    public class MothershipClip : MonoBehaviour
    {
        void Update()
        {
            // Fetched each frame, so the object must carry a MothershipScript.
            MothershipScript mother = GetComponent<MothershipScript>();
            // Take resets each trigger it finds, so a trigger set on the animator makes one
            // release only.
            if (Take(mother.ThisAnimator, "LeftUseTrig")) mother.ReleaseLeftTrans();
            if (Take(mother.ThisAnimator, "MidUseTrig")) mother.ReleaseMidTrans();
            if (Take(mother.ThisAnimator, "RightUseTrig")) mother.ReleaseRightTrans();
        }

        static bool Take(Animator animator, string trigger)
        {
            // An unset trigger gives false and leaves the animator as it is.
            if (!animator.triggers.Contains(trigger)) return false;
            animator.ResetTrigger(trigger);
            return true;
        }
    }

    /// <summary>
    /// The boss's animation: while the animator's CurrentPhase is 1, the phase 1 clip's events fire
    /// the outer guns a mirrored pair at a time (ShootGuns 0 to 11 in turn); while it is 2, the
    /// phase 2 clip's events fire the centre guns one by one (ShootCentreGuns 0 to 3) and then all
    /// four (ShootAllCentreGuns); an event every Beat seconds. The clips stop with the boss's object.
    /// </summary>
    public class BossClip : MonoBehaviour
    {
        /// <summary>
        /// Seconds between gun events.
        /// </summary>
        public float Beat = 1f;
        /// <summary>
        /// phase mirrors the animator's CurrentPhase, and step counts the events since phase last
        /// changed.
        /// </summary>
        int phase, step;
        float time;

        /// <summary>
        /// Makes the next Update see a changed phase, so a re-enabled boss restarts its count
        /// unless CurrentPhase is 0.
        /// </summary>
        void OnEnable() => phase = 0;

        void Update()
        {
            Boss1Script boss = GetComponent<Boss1Script>();
            // A phase change restarts both the step count and the beat timer.
            if (boss.ThisAnimator.GetInteger("CurrentPhase") != phase)
            {
                phase = boss.ThisAnimator.GetInteger("CurrentPhase");
                step = 0;
                time = 0f;
            }
            time += Time.deltaTime;
            if (time < Beat) return;
            // Subtracting Beat keeps the remainder, and at most one event fires per frame. With
            // Beat 1 and frames of 0.7 seconds, events fall at 1.4, 2.1 and 3.5 seconds.
            time -= Beat;
            // Phase 1 cycles through guns 0 to 11. Phase 2 repeats five steps: centre guns 0 to 3,
            // then all four at step % 5 equal to 4. Any other phase fires nothing, but step still
            // rises.
            if (phase == 1) boss.ShootGuns(step % 12);
            else if (phase == 2 && step % 5 == 4) boss.ShootAllCentreGuns();
            else if (phase == 2) boss.ShootCentreGuns(step % 5);
            step++;
        }
    }

    /// <summary>
    /// The leaderboard library's table in the leaderboard screen: the name of the board
    /// SteamLeaderboardsUI was last told to show and its entries, a line each.
    /// </summary>
    public class LeaderboardView : MonoBehaviour
    {
        public TextMeshProUGUI BoardNameTMP;
        public TextMeshProUGUI EntriesTMP;

        void Update()
        {
            // Both texts are rewritten each frame from SteamLeaderboardsUI.Instance.
            BoardNameTMP.text = SteamLeaderboardsUI.Instance.LeaderboardName;
            // One line per entry: rank 1 with a score of 500 reads "1. " followed by the name and
            // " 500".
            EntriesTMP.text = string.Join("\n", SteamLeaderboardsUI.Instance.Entries.Select(e => e.rank + ". " + e.name + " " + e.score));
        }
    }

    /// <summary>
    /// The message box's animation: once ControlTypeDetectScript shows a message (MessageBoxActive),
    /// the box comes up with the coins or the achievement layout (the animator's CoinsNumber, 0 for
    /// an achievement), stays for Length seconds of real time and goes away; its end lets the next
    /// queued message through.
    /// </summary>
    public class MessageBoxClip : MonoBehaviour
    {
        public GameObject Panel;
        public float Length = 3f;
        /// <summary>
        /// Seconds the current message has been up; 0 means it is not shown yet.
        /// </summary>
        float shownFor;

        void Update()
        {
            TheBrain brain = TheBrain.control;
            if (!brain.MessageBoxActive) return;
            // The layout is chosen only as a message starts.
            if (shownFor == 0f)
            {
                // A CoinsNumber of 0 picks the achievement layout with its text and image; any
                // other value shows the plain message text.
                bool achievement = brain.MessageBoxAnimator.GetInteger("CoinsNumber") == 0;
                brain.MessageTMP.gameObject.SetActive(!achievement);
                brain.MessageAchTMP.gameObject.SetActive(achievement);
                brain.MessageAchImage.gameObject.SetActive(achievement);
                Panel.SetActive(true);
            }
            // Counts in real time, so the box still counts down while the game is paused at a time
            // scale of 0.
            shownFor += Time.unscaledDeltaTime;
            if (shownFor >= Length)
            {
                // Hiding the panel, resetting shownFor and clearing MessageBoxActive together let
                // the next queued message start from 0.
                Panel.SetActive(false);
                shownFor = 0f;
                brain.MessageBoxActive = false;
            }
        }
    }
}
