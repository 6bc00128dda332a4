/*
 * Drives the game through typed commands to check that options, controls, pads, leaderboards, the
 * Steam panel and the legacy save menu behave, and that what they store survives a restart. A
 * restart is a second Play given the first one's DataPath, so its start reads the prefs and save
 * files the first run wrote. Menu moves go through Nudge: a one-frame push, then a wait long
 * enough for the menu to accept the next. Engine statics such as Screen.resolutions are shared by
 * all tests, so a test that changes them puts them back in a finally block.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using LapinerTools.Steam.UI;
using Rewired;
using TelraVan;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class SettingsJobsTests
    {
        // A menu move on a UI axis: pushed for a frame, let go, then the menus' debounce passes.

        static Play ToOptionsTab(Play play, int tabsRight)
        {
            // From the start menu's first selection, two moves down and Select open the tabbed
            // options; each NextRight then moves one tab, with 30 frames to settle. The tests use
            // tab 2 for the video rows and tab 3 for the controls.
            play.Do(Nudge("UIVertical", -1).Concat(Nudge("UIVertical", -1)).Append("press Select").Append("frames 30").ToArray());
            for (int i = 0; i < tabsRight; i++) play.Do("press NextRight", "frames 30");
            return play;
        }

        [Fact]
        public void VideoChoicesApplyAndAreReadBackAtTheNextStart()
        {
            Play play = ToOptionsTab(new Play().ToStartMenu(), 2);
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            play.Do(Nudge("UIVertical", 1));                    // the resolution row lights
            play.Do(Nudge("UIHorizontal", -1));                 // down a step: 1920x1080 to 1600x900
            play.Do("press Select", "frames 25");              // applied
            // Each of the next three rows takes one move down and a Select, which flips its
            // toggle; the asserts below show all three end off.
            for (int row = 1; row <= 3; row++) play.Do(Nudge("UIVertical", -1).Append("press Select").Append("frames 25").ToArray()); // full screen, VSync, AF off
            play.Do(Nudge("UIVertical", -1));                   // the anti-aliasing row
            play.Do(Nudge("UIHorizontal", 1)); play.Do(Nudge("UIHorizontal", 1)); play.Do(Nudge("UIHorizontal", -1)); // 0x, 2x, 4x, back to 2x
            Assert.Equal("1600x900", menu.ResGlowTMP.text);
            Assert.Equal("2x", menu.AAGlowTMP.text);
            // The Screen and QualitySettings values show the choices were applied, not only
            // displayed on the labels.
            Assert.Equal((1600, 900, false), (Screen.width, Screen.height, Screen.fullScreen));
            Assert.Equal((0, AnisotropicFiltering.Disable, 2), (QualitySettings.vSyncCount, QualitySettings.anisotropicFiltering, QualitySettings.antiAliasing));
            play.Do("press Cancel", "frames 30");

            // A second Play on the first one's DataPath is a restart, so the settings, labels and
            // toggles must come back from what the first run stored.
            menu = ToOptionsTab(new Play(play.DataPath).ToStartMenu(), 2).Find<BasicMenuScript>();
            GameSettings settings = TheBrain.control._gameSettings;
            Assert.Equal((1600, 900, false, false, false, 2), (settings.DesiredScreenWidth, settings.DesiredScreenHeight, settings.IsFullScreen, settings.VSyncOn, settings.AFOn, settings.AALevel));
            Assert.Equal("1600x900", menu.ResGlowTMP.text);
            Assert.Equal("2x", menu.AAGlowTMP.text);
            Assert.False(menu.FullScreenToggle.isOn || menu.VSyncToggle.isOn || menu.AFToggle.isOn);
        }

        [Fact]
        public void ASavedResolutionTheDisplayNoLongerOffersFallsBackToItsFirstMode()
        {
            Play play = ToOptionsTab(new Play().ToStartMenu(), 2);
            // One move up to the resolution row, one step left and Select store 1600x900, as in
            // the test above.
            play.Do(Nudge("UIVertical", 1).Concat(Nudge("UIHorizontal", -1)).Append("press Select").Append("frames 25").ToArray()); // 1600x900 applied
            // Screen.resolutions is static and shared by every test, so the old list is kept for
            // the finally block.
            Resolution[] modes = Screen.resolutions;
            try
            {
                // A display list without 1600x900 stands for a different monitor at the next
                // start.
                Screen.resolutions = new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1920, height = 1080 } }; // another display
                new Play(play.DataPath).ToStartMenu();
                // The saved size is not offered, so the first listed mode, 1280x720, wins even
                // though 1920x1080 is also offered. The settings, the stored prefs and the screen
                // all take it.
                Assert.Equal((1280, 720), (TheBrain.control._gameSettings.DesiredScreenWidth, TheBrain.control._gameSettings.DesiredScreenHeight));
                Assert.Equal((1280, 720), (ZPlayerPrefs.GetInt("ScreenWidth"), ZPlayerPrefs.GetInt("ScreenHeight")));
                Assert.Equal((1280, 720), (Screen.width, Screen.height));
            }
            finally { Screen.resolutions = modes; }
        }

        [Fact]
        public void ControlsSensitivityAndRedefinedKeysAreKeptAndTheMapperOpensWithTheMouse()
        {
            Play play = ToOptionsTab(new Play().ToStartMenu(), 3);
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            // Dragging the slider to half and moving the mouse make the mouse the last device
            // used.
            play.Do("drag AxisSlider 0.5", "mouse 100 100"); // the mouse used once
            play.Do(Nudge("UIVertical", -1).Concat(Nudge("UIVertical", -1)).Append("press Select").ToArray()); // the slider, then the engine's move down to Redefine keys
            // The slider's label shows the value with two decimals, so 0.5 reads 0.50.
            Assert.Equal("0.50", menu.AxisSlider.GetComponent<VolumeSliderScript>().PercentageTMP.text);
            // From Redefine keys, one move down and a keyboard Select act on the control mapper
            // button.
            play.Do(Nudge("UIVertical", -1).Append("press Select").ToArray());
            Assert.False(menu.ControlMapperCanvasGO.activeSelf); // not with the keyboard
            Assert.Equal(ControlTypeDetectScript.CurrentControllerType.keys, ControlTypeDetectScript.controlDetectStatic._activeControllerType);
            play.Do("click ControlMapperButton"); // the mouse again
            Assert.True(menu.ControlMapperCanvasGO.activeSelf);
            Assert.Equal(ControlTypeDetectScript.CurrentControllerType.mouse, ControlTypeDetectScript.controlDetectStatic._activeControllerType);

            // After a restart, the sensitivity and the redefined flag are read back. Of the two
            // keyboard maps, the one under category 2 is on and the one under 0 is off.
            play = new Play(play.DataPath).ToStartMenu();
            ControlTypeDetectScript controls = ControlTypeDetectScript.controlDetectStatic;
            Assert.Equal(0.5f, controls.AxisSensitivity);
            Assert.True(controls.KeysAreRedefined);
            Assert.True(controls.Player1.controllers.maps.GetMap(ControllerType.Keyboard, 0, 2, 0).enabled);
            Assert.False(controls.Player1.controllers.maps.GetMap(ControllerType.Keyboard, 0, 0, 0).enabled);
            menu = ToOptionsTab(play, 3).Find<BasicMenuScript>();
            Assert.Equal(0.5f, menu.AxisSlider.value);
            Assert.True(menu.RedefinedKeysOverlayPanelGO.activeSelf);
        }

        [Fact]
        public void LoadingScreenListsTheSavedKeyMapWhenKeysAreRedefined()
        {
            Play play = new Play().ToStartMenu();
            // The key map file sits in the Steam extra data folder under the data path, so the
            // restart below finds it.
            string keyMapFile = play.DataPath + LongTermMemory.longTermMemory.SteamExtraDataPath + "/TelraVanKeyMap.dat";
#pragma warning disable SYSLIB0011 // the game's own save format
            using (FileStream file = File.Create(keyMapFile)) // the map as the control mapper stored it
                new BinaryFormatter().Serialize(file, new SaveKeyMapData { _keyMapDataToSave = new KeyMapData { Left1 = "A", Shoot1 = "Space" } });
#pragma warning restore SYSLIB0011
            play = ToOptionsTab(new Play(play.DataPath).ToStartMenu(), 3);
            // Redefine keys turns the redefined keys on, as in the test above; Cancel leaves the
            // options, and Play, Ready and eight seconds reach the loading panel.
            play.Do("click RedefineKeysButton", "press Cancel", "frames 30", "click PlayButton", "frames 60", "click P1ReadyButton", "seconds 8");
            Assert.True(play.Find<LoadingInfopanelScript>().gameObject.activeInHierarchy);
            // The panel's key labels show the entries of the saved map: Left1 as A and Shoot1 as
            // Space.
            Assert.Equal(("A", "Space"), (TheBrain.control.Left1PTMP.text, TheBrain.control.Shoot1PTMP.text));
            play.Do("press Accelerate"); // a keyboard player
            Assert.Equal(ControlTypeDetectScript.CurrentControllerType.keys, ControlTypeDetectScript.controlDetectStatic._activeControllerType);
            // Once the keyboard is the active type with keys redefined, both RKGOSteering and
            // RKGOShoot are shown.
            Assert.True(TheBrain.control.RKGOSteering.activeInHierarchy && TheBrain.control.RKGOShoot.activeInHierarchy);
        }

        [Fact]
        public void EachKindOfPadIsFoundAndPromptsCursorAndLightBarFollowIt()
        {
            Play play = new Play().ToStartMenu();
            ControlTypeDetectScript detect = ControlTypeDetectScript.controlDetectStatic;
            ChangeTextOnControlType prompt = play.Find<ChangeTextOnControlType>("StoryPromptTMP");
            TurnOnBasedOnControls prompts = play.Find<TurnOnBasedOnControls>("SelectPrompt");
            // Each case gives a pad kind, the controller type it must be found as, and the prompt
            // text and prompt object that must show. A pad of another kind uses the Xbox text and
            // object.
            foreach (var (kind, type, text, shown) in new[] { ("ds4", ControlTypeDetectScript.CurrentControllerType.ps4, prompt.PS4Text, prompts.PS4GO),
                ("xbox", ControlTypeDetectScript.CurrentControllerType.xbox, prompt.XboxText, prompts.XboxGO), ("other", ControlTypeDetectScript.CurrentControllerType.otherJoypad, prompt.XboxText, prompts.XboxGO) })
            {
                // One tap on the pad's UIVertical both makes the pad the active device and moves
                // the menu selection one row down.
                play.Do("pad plug " + kind, "axis UIVertical -1 1 pad", "frames 1", "axis UIVertical 0 1 pad", "frames 25");
                // While a pad is active, the keys prompt is off and the cursor is hidden.
                Assert.Equal((type, text, true, false, false), (detect._activeControllerType, prompt.TMPTextToChange.text, shown.activeSelf, prompts.KeysGO.activeSelf, Cursor.visible));
                // Only the DS4 has its light bar checked; it takes player one's colour.
                if (kind == "ds4") Assert.Equal(TheBrain.control.PlayerOneColour, detect._currentDS4.GetLightColor());
                play.Do("pad unplug");
            }
            Assert.Equal("QuitButton", EventSystem.current.currentSelectedGameObject.name); // the pads moved three down from Play
            // Moving the mouse hands control back, giving the mouse type, the keys text and
            // prompt, and a visible cursor.
            play.Do("mouse 300 300", "frames 2");
            Assert.Equal((ControlTypeDetectScript.CurrentControllerType.mouse, prompt.KeysText, true, true), (detect._activeControllerType, prompt.TMPTextToChange.text, prompts.KeysGO.activeSelf, Cursor.visible));
        }

        [Fact]
        public void UnpluggingThePadInAMatchPausesIt()
        {
            Play play = new Play().ToMatch();
            // Steering with the pad for a second makes it the match's active device before it is
            // pulled.
            play.Do("pad plug xbox", "axis Horizontal 1 1 pad", "seconds 1", "axis Horizontal 0 1 pad");
            Assert.False(TheBrain.control.IsPaused);
            // Two frames after the unplug, the match is paused with its menu up and time stopped.
            play.Do("pad unplug", "frames 2");
            Assert.True(TheBrain.control.IsPaused && TheBrain.control.PauseMenuUIScreen.activeSelf);
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void LeaderboardsCycleTheFiveBoardsAndSwitchBetweenAllScoresAndMine()
        {
            Play play = new Play(); // the score server: twelve other pilots and me last
            // Scores of 100 to 1200 go on the ToTheDeath board before the start. The player's 50
            // is lowest, so the player ranks 13 of 13.
            for (int i = 1; i <= 12; i++) SteamLeaderboardsUI.AddScore("ToTheDeath", "Pilot" + i, i * 100);
            SteamLeaderboardsUI.AddScore("ToTheDeath", Steamworks.SteamFriends.GetPersonaName(), 50);
            play.ToStartMenu();
            LeaderboardPanelHandler boards = play.Find<LeaderboardPanelHandler>();
            // LeftUse opens the boards on the first one, Protect Mother 1P.
            play.Do("press LeftUse", "frames 5");
            Assert.True(boards.gameObject.activeInHierarchy);
            Assert.Equal("Protect Mother 1P", SteamLeaderboardsUI.Instance.LeaderboardName);
            play.Do("press NextRight", "frames 20");
            Assert.Equal("Protect Mother 2P", SteamLeaderboardsUI.Instance.LeaderboardName);
            play.Do("press NextLeft", "frames 20", "press NextLeft", "frames 20"); // back to the first, and round to the last
            // All 13 entries show on the last board, whose name comes from the current language's
            // strings.
            Assert.Equal((TheBrain.control.CurrentLanguageStringHolder.ToTheDeath, 13), (SteamLeaderboardsUI.Instance.LeaderboardName, SteamLeaderboardsUI.Instance.Entries.Count));
            play.Do("press Bomb", "frames 20"); // my score: the nine places either side of mine
            // At rank 13 the window runs from rank 4 to 13, as nothing lies below it. That makes
            // ten entries, with the player's tenth at index 9, and the button now reads All
            // Scores.
            Assert.Equal(("All Scores", 10, 13), (boards.MyScoreTMP.text, SteamLeaderboardsUI.Instance.Entries.Count, SteamLeaderboardsUI.Instance.Entries[9].rank));
            play.Do("press Bomb", "frames 20");
            Assert.Equal(("My Score", 13), (boards.MyScoreTMP.text, SteamLeaderboardsUI.Instance.Entries.Count));
            play.Do("press Cancel", "frames 5");
            Assert.False(boards.gameObject.activeInHierarchy);
        }

        [Fact]
        public void SteamPanelShowsThePlayersNameAndTicksThroughTheFiveHighScores()
        {
            Play play = new Play().ToStartMenu();
            SteamPanelScript panel = play.Find<SteamPanelScript>();
            Assert.Equal(Steamworks.SteamFriends.GetPersonaName(), panel.SteamNameTMP.text);
            var shown = new HashSet<string>();
            // Each pass reads the type and score texts, then waits 15.1 seconds, just past one
            // tick. Five reads giving five different pairs show five different high scores were
            // shown.
            for (int i = 0; i < 5; i++, play.Do("seconds 15.1")) shown.Add(panel.HiScoreTypeTMP.text + " " + panel.HiScoreTMP.text);
            Assert.Equal(5, shown.Count);
            // A fresh data folder has a Survival 1P score of zero, written with four digits.
            Assert.Contains("Survival 1P 0000", shown);
        }

        /// <summary>
        /// Slot n is stored as TelraVan followed by n and .dat in the Steam extra data folder.
        /// </summary>
        static string SlotFile(Play play, int slot) => play.DataPath + LongTermMemory.longTermMemory.SteamExtraDataPath + "/TelraVan" + slot + ".dat";

        static int PlayingSlot => LongTermMemory.longTermMemory._currentLastSavedGameData.CurrentSaveNumber;

        [Fact]
        public void LegacyMenuInItsSceneAsksBeforeANewSlotDeletesOneAndContinuesTheOneLeft()
        {
            Play play = new Play(scene: 5); // the first run makes slot 0
            play.Do("frames 60");
            MainMenuControllerScript legacy = play.Find<MainMenuControllerScript>();
            // Options, then its audio tab, show the audio menu without the graphics one.
            play.Do("click OptionsBut", "click AudioOptionsButton");
            Assert.True(legacy.OptionsAudioMenuGO.activeSelf && !legacy.OptionsGraphicsMenuGO.activeSelf);
            // GoBack closes the options menu as a whole, not just its tab.
            play.Do("press GoBack", "frames 2");
            Assert.False(legacy.OptionsMenuGO.activeSelf);
            // Saying No to a new game and asking again brings the question back without writing
            // slot 1.
            play.Do("click NewGameBut", "click NewGameNoBut", "click NewGameBut");
            Assert.True(legacy.NewGameYesNo.activeSelf && !File.Exists(SlotFile(play, 1)));
            // Yes writes slot 1 and makes it the slot played; two seconds later, scene 2 is
            // active.
            play.Do("click NewGameYesBut", "seconds 2");
            Assert.Equal((true, 1, 2), (File.Exists(SlotFile(play, 1)), PlayingSlot, SceneManager.GetActiveScene().buildIndex));

            // The restart opens scene 5 again on the same data folder, so both slots are listed.
            play = new Play(play.DataPath, 5);
            play.Do("frames 60", "click LoadGameBut", "frames 5");
            legacy = play.Find<MainMenuControllerScript>();
            Assert.Equal(new[] { "Save0", "Save1" }, legacy.SaveHolderButtonList.Select(b => b.name));
            Assert.Equal("Save1", EventSystem.current.currentSelectedGameObject.name); // the slot last played
            play.Do("press DeleteItem", "frames 2");
            // The question numbers slots from one, so slot 1 reads as Save 2.
            Assert.Equal("Delete Save 2?", legacy.DeleteYesNoTMP.text);
            play.Do("click DeleteYesBut", "frames 3");
            Assert.False(File.Exists(SlotFile(play, 1)));
            Assert.Equal(new[] { "Save0" }, legacy.SaveHolderButtonList.Select(b => b.name));
            // Continue plays the one slot left, 0, both as the slot played and in the data to
            // save, and opens scene 2.
            play.Do("press GoBack", "frames 2", "click ContinueBut", "seconds 2");
            Assert.Equal((0, 0, 2), (PlayingSlot, TheBrain.control._dataToSave.SaveNumber, SceneManager.GetActiveScene().buildIndex));
        }
    }
}
