/*
 * Drives the language screen, start menu, options, progress and quit screens through scripted
 * input, then checks both the screens and the data they save. Keys turns up, down, left and right
 * into stick nudges and passes other commands through. ToOptions is the fixed route from the start
 * menu into the options screen. Tests that check persistence change a setting, then open a new
 * Play on the same DataPath and read it back from TheBrain.control, ZPlayerPrefs or the audio
 * mixers.
 */
using System.Linq;
using TelraVan;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class MenuJobsTests
    {
        // The menus read UIVertical/UIHorizontal as axes: "down", "up", "left" and "right" are a push
        // of the stick (one frame over, let go, wait); anything else is a command as typed.
        static string[] Keys(params string[] steps) => steps.SelectMany(step => step switch
        {
            "down" => Nudge("UIVertical", -1),
            "up" => Nudge("UIVertical", 1),
            "left" => Nudge("UIHorizontal", -1),
            "right" => Nudge("UIHorizontal", 1),
            _ => new[] { step },
        }).ToArray();

        /// <summary>
        /// From the start menu, two nudges down and Select open the options, then 30 frames pass
        /// for the screen to show.
        /// </summary>
        static readonly string[] ToOptions = Keys("down", "down", "press Select", "frames 30");

        /// <summary>
        /// Reads the TextMeshPro text on the component's object, used here for button labels.
        /// </summary>
        static string Label(Component c) => c.GetComponent<TextMeshProUGUI>().text;

        [Fact]
        public void FirstRunFlagsChooseTheLanguageWhichIsSavedAndTextsAndFontsFollow()
        {
            Play play = new Play();
            // On a first run the language screen is up after 600 frames.
            play.Do("frames 600");
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            Assert.True(menu.LanguageScreen.activeSelf);
            play.Do(Keys("right", "down", "press Select", "frames 30")); // Spanish, then Mandarin below it
            Assert.False(menu.LanguageScreen.activeSelf);
            // Flags sit in two rows of five, so Spanish at index 1 plus one row down gives
            // Mandarin at 6.
            Assert.Equal(6, TheBrain.control._dataToSave.LanguageType);
            Assert.Equal("Play (Mandarin)", Label(menu.PlayButton));
            play.Do(ToOptions);
            // Options labels follow the language too: the TextMeshPro label takes TheBrain's
            // Chinese font and the legacy Text label names the language.
            Assert.Same(TheBrain.control.ChineseFont, play.Find<TextMeshProUGUI>("LanguageLabel").font);
            Assert.Equal("Language (Mandarin)", play.Find<UnityEngine.UI.Text>("LanguageLabelText").text);

            // On the next start with the same data, the language screen is skipped and the saved
            // language is used.
            menu = new Play(play.DataPath).ToStartMenu().Find<BasicMenuScript>();
            Assert.False(menu.LanguageScreen.activeSelf);
            Assert.Equal("Play (Mandarin)", Label(menu.PlayButton));
        }

        [Fact]
        public void AMapperLabelLeftToUpdateTakesTheSavedLanguageWhenTheMapperOpens()
        {
            Play play = new Play();
            play.Do("frames 600");
            play.Do(Keys("right", "press Select", "frames 30")); // Spanish
            TextFitButtonLangChanger replace = play.Find<TextFitButtonLangChanger>("ReplaceButtonText");
            replace.PerformInOnEnable = false; // as a label set up to follow the language in Update alone
            replace.PerformInUpdate = true;
            play.Do(ToOptions);
            // Three NextRight presses page the options to the tab holding the control mapper
            // button; two frames after it opens, the label already shows the Spanish word, with
            // Update as its only way to change.
            play.Do("press NextRight", "frames 30", "press NextRight", "frames 30", "press NextRight", "frames 30", "click ControlMapperButton", "frames 2");
            Assert.Equal("Reemplazar", replace.GetComponent<UnityEngine.UI.Text>().text);
        }

        [Fact]
        public void FlagCursorMovesBetweenTheTwoRowsOfFiveAndStopsAtEachRowsEnds()
        {
            Play play = new Play();
            play.Do("frames 600");
            // Each step nudges the flag cursor and records the saved language: from English at 0,
            // left stays at 0 at the row's end, down goes to 5, left stays at 5 at the second
            // row's start, up returns to 0 and right moves to 1.
            int[] languages = new[] { "left", "down", "left", "up", "right" }
                .Select(step => { play.Do(Keys(step)); return TheBrain.control._dataToSave.LanguageType; }).ToArray();
            Assert.Equal(new[] { 0, 5, 5, 0, 1 }, languages);
        }

        [Fact]
        public void GeneralOptionsLanguageRowChangesTheLanguageByStickAndByItsArrows()
        {
            Play play = new Play().ToStartMenu();
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            play.Do(ToOptions);
            play.Do(Keys("down", "down", "right")); // vibration, language, next language
            Assert.Equal(1, TheBrain.control._dataToSave.LanguageType);
            // The glow moves from English's flag to Spanish's.
            Assert.True(menu.LangScript.SpanishGlowGO.activeSelf);
            Assert.False(menu.LangScript.EnglishGlowGO.activeSelf);
            Assert.Equal("Language (Spanish)", play.Find<TextMeshProUGUI>("LanguageLabel").text);
            play.Do("click LanguageLeftButton", "frames 30");
            Assert.Equal(0, TheBrain.control._dataToSave.LanguageType);
            Assert.True(menu.LangScript.EnglishGlowGO.activeSelf);
            // Back on English, the label carries no language suffix.
            Assert.Equal("Language", play.Find<TextMeshProUGUI>("LanguageLabel").text);
        }

        [Fact]
        public void QuitNoGoesBackToTheMenuAndYesSaysGoodbyeAndEndsTheProgram()
        {
            Play play = new Play().ToStartMenu();
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            // Three nudges down and Select open the quit panel with No selected first.
            play.Do(Keys("down", "down", "down", "press Select", "frames 30"));
            Assert.True(menu.QuitPanelGO.activeSelf);
            Assert.Same(menu.QuitPanelNoButton.gameObject, EventSystem.current.currentSelectedGameObject);
            // Sounds already played are counted, so the check below looks only at sounds from
            // pressing No.
            int heard = AudioSource.Played.Count;
            play.Do("press Select", "frames 30");
            Assert.False(menu.QuitPanelGO.activeSelf);
            Assert.DoesNotContain(AudioSource.Played.Skip(heard), p => p.clip == TheBrain.control.ButtonPressedAudioClip.name); // No's sound alone
            // Closing the panel leaves the Quit button usable again, with no quit requested.
            Assert.True(menu.QuitButton.interactable);
            Assert.False(Engine.QuitRequested);

            // Select reopens the panel, left moves to Yes, and Select confirms, showing the quit
            // screen.
            play.Do(Keys("press Select", "frames 30", "left", "press Select"));
            Assert.True(menu.QuitScreen.activeSelf);
            // Only a goodbye voice played at or after the Yes time counts, and three seconds later
            // the program has asked to quit.
            float yes = Time.unscaledTime;
            play.Do("seconds 3");
            string goodbye = TheBrain.control.P1VoiceFXHolder.GoodByeVoice.name;
            Assert.Contains(AudioSource.Played, p => p.clip == goodbye && p.time >= yes);
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void ProgressShowsTheSavedCountsAndScoresAndItsTabsTheChallengesAchievementsAndEnemies()
        {
            Play play = new Play().ToStartMenu();
            DataToSave data = TheBrain.control._dataToSave;
            (data.TotalPlayTime, data.HiScoreSurvival, data.HiScoreCoopProtectMother) = (3725, 1234, 99);
            data.ShipUnlockedList[2] = data.ChallengeCompletedList[0] = data.EnemiesSeenList[0] = true;
            // Saving before the restart puts these values into the data the next start loads.
            LongTermMemory.longTermMemory.SaveTelraVanGame();

            play = new Play(play.DataPath).ToStartMenu(); // the start-up pass turns ship 2 and challenge 1 into achievements 2 and 10
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            // One nudge down and Select open the progress screen, and its counts and high scores
            // are joined with spaces in the order listed.
            play.Do(Keys("down", "press Select", "frames 30"));
            Assert.Equal("01:02:05 7% 1/9 1/21 2/23 1/18 1234 99", string.Join(" ", new[] { menu.TotalTimeTMP, menu.PercCompTMP, menu.ShipsUnlockedTMP,
                menu.ChallengesCompTMP, menu.AchievementsCompTMP, menu.EnemiesSeenTMP, menu.HSSurv1PTMP, menu.HSPM2PTMP }.Select(t => t.text)));

            // NextRight pages through the tabs in order: challenges, then achievements, then
            // enemies; NextLeft steps back one.
            play.Do("press NextRight", "frames 30");
            Assert.True(menu.ProgChallengesPanelGO.activeSelf);
            // Challenge 1 is ticked, challenge 2 shows only its number with ???, and the
            // current-challenge box names challenge 2.
            Assert.True(play.Find<CheckChallengePanelScript>("ChallengeBox1").ChalTick.activeSelf);
            Assert.Equal("2. ???", play.Find<CheckChallengePanelScript>("ChallengeBox2").ChalLockedTitle.text);
            Assert.Equal("Challenge 2", play.Find<CheckChallengePanelScript>("CurrentChallengeBox").ChalTitle.text);

            play.Do("press NextRight", "frames 30");
            // Only the achievements earned from the saved ship and challenge are ticked, and
            // achievement 1 is not.
            Assert.Equal(new[] { false, true, true }, new[] { "Achievement1", "Achievement2", "Achievement10" }
                .Select(name => play.Find<CheckAchPanelScript>(name).TickImageGO.activeInHierarchy));
            play.Do("press NextRight", "frames 30");
            Assert.True(menu.ProgEnemiesPanelGO.activeSelf);
            play.Do("press NextLeft", "frames 30");
            Assert.True(menu.ProgAchPanelGO.activeSelf && !menu.ProgEnemiesPanelGO.activeSelf);
        }

        [Fact]
        public void GeneralOptionsToggleVibrationAndSubtitlesAndKeepThemForTheNextStart()
        {
            Play play = new Play().ToStartMenu();
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            play.Do(ToOptions);
            // Before any change, vibration is on and subtitles are off.
            Assert.True(menu.OptionsGenVibrationToggle.isOn);
            Assert.False(menu.OptionsGenSubTitlesToggle.isOn);
            play.Do(Keys("down", "press Select", "frames 30", "down", "down", "press Select", "frames 30")); // vibration off; language, subtitles on
            // Each toggle is stored as 0 or 1 in ZPlayerPrefs while the options are still open,
            // and TheBrain's settings match.
            Assert.Equal(0, ZPlayerPrefs.GetInt("VibrationOn"));
            Assert.Equal(1, ZPlayerPrefs.GetInt("SubsOn"));
            Assert.False(TheBrain.control._gameSettings.VibrationOn);
            Assert.True(TheBrain.control.SubsOn);

            // A new start reads both back: subtitles are on before the options are opened, and
            // both toggles show the saved state.
            play = new Play(play.DataPath).ToStartMenu();
            menu = play.Find<BasicMenuScript>();
            Assert.True(TheBrain.control.SubsOn);
            play.Do(ToOptions);
            Assert.False(menu.OptionsGenVibrationToggle.isOn);
            Assert.True(menu.OptionsGenSubTitlesToggle.isOn);
        }

        [Fact]
        public void AudioSlidersSetTheMixerInDecibelsAndAreKeptVoiceVolumeInTheSaveSlot()
        {
            Play play = new Play().ToStartMenu();
            // NextRight pages from the general options to the audio sliders.
            play.Do(ToOptions.Append("press NextRight").Append("frames 30").ToArray());
            play.Do(Keys("down", "left")); // the master slider, a tenth down by the engine's move
            // One left step from full leaves the master slider at 0.9, shown as 90% and stored as
            // 0.9.
            Assert.Equal(("90%", 0.9f), (play.Find<TextMeshProUGUI>("MainMasterVolSliderPercentTMP").text, ZPlayerPrefs.GetFloat("MasterVol")));
            play.Do("drag MainMasterVolSlider 0.5", "drag MainMusicVolSlider 0.1", "drag MainSFXVolSlider 0", "drag MainVoiceVolSlider 0.25");
            // Slider values are stored per channel as fractions from 0 to 1.
            Assert.Equal(new[] { 0.5f, 0.1f, 0f }, new[] { "MasterVol", "MusicVol", "SFXVol" }.Select(ZPlayerPrefs.GetFloat));
            TheBrain.control.MasterMixer.GetFloat("MasterVolume", out float master);
            TheBrain.control.MusicMixer.GetFloat("MusicVolume", out float music);
            TheBrain.control.SFXMixer.GetFloat("SFXVolume", out float sfx);
            // The mixer readings match 20·log10 of the slider value: 0.5 gives -6.02 dB, 0.1 gives
            // -20 dB, and 0 is held at -80 dB rather than minus infinity.
            Assert.Equal((-6.02f, -20f, -80f), (Round(master), Round(music), Round(sfx)));
            Assert.Equal("50%", play.Find<TextMeshProUGUI>("MainMasterVolSliderPercentTMP").text);
            play.Do("press Cancel", "frames 30"); // leaving the options saves the slot

            play = new Play(play.DataPath).ToStartMenu();
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            // Voice volume is read from the save slot on the next start, and the master mixer
            // level is set again from the saved value.
            Assert.Equal(0.25f, TheBrain.control._dataToSave.VoiceVolume);
            TheBrain.control.MasterMixer.GetFloat("MasterVolume", out master);
            Assert.Equal(-6.02f, Round(master));
            play.Do(ToOptions.Append("press NextRight").Append("frames 30").ToArray());
            // Reopening the audio tab shows the sliders at the values kept from before the
            // restart.
            Assert.Equal((0.5f, 0.25f), (menu.MainMasterVolSlider.value, menu.MainVoiceVolSlider.value));
        }

        /// <summary>
        /// Rounds to two places so mixer readings compare equal to literals such as -6.02 despite
        /// float error.
        /// </summary>
        static float Round(float value) => (float)System.Math.Round(value, 2);
    }
}
