using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.Json;
using LapinerTools.Steam.UI;
using Steamworks;
using TelraVan;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class FlowJobsTests
    {
        /// <summary>Left alone, the ship flies straight up into the top barrier; waits for the game over screen.</summary>
        static void LoseTheShip(Play play)
        {
            // Gives up to 40 × 0.5 = 20 seconds of play and stops as soon as the game over screen
            // is active; the two extra frames let that frame's work finish before the caller
            // asserts.
            for (int i = 0; i < 40 && !TheBrain.control.GameOverUIScreen.activeSelf; i++) play.Do("seconds 0.5");
            play.Do("frames 2");
        }

        /// <summary>
        /// Counts an achievement as unlocked only when the Steam call succeeds and also reports it
        /// achieved.
        /// </summary>
        static bool Achieved(string id) => SteamUserStats.GetAchievement(id, out bool achieved) && achieved;

        [Fact]
        public void ACompletedChallengePaysCreditsShowsItsMessageUnlocksItsAchievementAndIsSaved()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            Assert.Equal(0, brain.CurrentChallengeNumber()); // ten asteroids within six seconds
            // The counter starts one short of the ten this challenge needs, so a single kill
            // should complete it.
            brain.CurrentGameManager.P1EnemyKillCount = 9; // nine asteroids already shot: the tenth is played
            Transform ship = brain.P1ShipSelector.PlayerShipList[brain.P1Ship].transform;
            // Takes the first inactive asteroid in EnemyPool3 and places it 2 units in front of
            // the ship along ship.up, so that shots fired straight ahead reach it.
            GameObject rock = brain.EnemyPool3.Cast<Transform>().First(t => !t.gameObject.activeSelf).gameObject;
            rock.transform.position = ship.position + ship.up * 2f;
            rock.SetActive(true);
            // At most six presses of Shoot, each followed by 10 frames; the loop stops once the
            // rock has been shot and turned inactive.
            for (int i = 0; i < 6 && rock.activeSelf; i++) play.Do("press Shoot", "frames 10");

            // Challenge index 0 is shown as "Challenge 1", and its reward is expected to equal the
            // credit total, as a fresh save starts with no credits.
            Assert.True(brain._dataToSave.ChallengeCompletedList[0]);
            Assert.Equal(brain.ChallengeRewardsList[0], brain._dataToSave.Credits);
            Assert.Equal("Challenge 1 complete!", brain.MessageTMP.text);
            Assert.True(brain.MessageTMP.gameObject.activeInHierarchy);
            // Achievement flags are indexed from zero: index 9 is ACH_10, and likewise index 12 is
            // ACH_13 and index 22 is achievement 23 below.
            Assert.True(brain._dataToSave.AchievementCompletedList[9]);
            Assert.True(Achieved("ACH_10"));
            // The achievement message is expected only after the 3.2 seconds waited here, when the
            // challenge message has had its turn.
            play.Do("seconds 3.2");
            Assert.Equal("Achievement 10 complete!", brain.MessageAchTMP.text);
            Assert.True(brain.MessageAchTMP.gameObject.activeInHierarchy);

            // The last two asserts check the save as read by a second Play on the same DataPath.
            new Play(play.DataPath).ToStartMenu();
            DataToSave saved = TheBrain.control._dataToSave;
            Assert.True(saved.ChallengeCompletedList[0]);
            Assert.Equal(brain.ChallengeRewardsList[0], saved.Credits);
        }

        [Fact]
        public void TheEleventhChallengeGivesAchievementElevenInPlayAndTheTenthDoesNotAtStartUp()
        {
            Play play = new Play().ToStartMenu();
            // Marks challenges 1 to 10 done and saves, so that the next Play starts up from that
            // save.
            for (int i = 0; i < 10; i++) TheBrain.control._dataToSave.ChallengeCompletedList[i] = true;
            LongTermMemory.longTermMemory.SaveTelraVanGame();
            play = new Play(play.DataPath).ToMatch(); // the start-up pass with challenges 1 to 10 done
            TheBrain brain = TheBrain.control;
            // Index 10 is achievement 11, which the start-up pass with ten challenges done must
            // not set.
            Assert.False(brain._dataToSave.AchievementCompletedList[10]);
            Assert.Equal(10, brain.CurrentChallengeNumber()); // boost held for a minute without dying
            // With 59 of the 60 seconds already counted, 1.5 seconds of boosting should finish
            // challenge 11.
            brain.CurrentGameManager.P1ChallengeCounter = 59; // most of the minute already held
            play.Do("axis Horizontal 1", "hold Accelerate", "seconds 1.5");
            Assert.Equal("Challenge 11 complete!", brain.MessageTMP.text);
            play.Do("seconds 3.2");
            Assert.Equal("Achievement 11 complete!", brain.MessageAchTMP.text);
            Assert.True(Achieved("ACH_11"));
        }

        [Fact]
        public void AScoreOverTheShipsMarkUnlocksItsAchievementAtGameOverAndTheMessageBoxShowsIt()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            // The score is set directly so that losing the ship ends the match above ship 0's
            // mark.
            brain.CurrentGameManager.CurrentScore = 15000; // ship 0's mark, a score only long play reaches
            LoseTheShip(play);
            Assert.True(brain._dataToSave.AchievementCompletedList[12]);
            Assert.True(Achieved("ACH_13"));
            Assert.True(brain.MessageAchTMP.gameObject.activeInHierarchy);
            Assert.Equal("Achievement 13 complete!", brain.MessageAchTMP.text);
            // The message box shows the sprite named for the achievement number, here 13.
            Assert.Equal("Achievement13", brain.MessageAchImage.sprite.name);
            play.Do("seconds 3.2");
            // After 3.2 seconds the achievement message is expected to be gone again.
            Assert.False(brain.MessageAchTMP.gameObject.activeInHierarchy);
        }

        [Fact]
        public void WithEveryOtherAchievementDoneThePlatinumOneUnlocksBackInTheStartMenu()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            // Flags indexes 0 to 21, that is achievements 1 to 22, straight in the save data.
            for (int i = 0; i < 22; i++) brain._dataToSave.AchievementCompletedList[i] = true; // what long play earns
            play.Do("press Pause", "frames 10", "click PauseQuitTMButton", "click PauseQuitYesButton");
            // Waits in steps of 0.1 seconds, 10 seconds at most, for build index 1, the start menu
            // scene.
            for (int i = 0; i < 100 && SceneManager.GetActiveScene().buildIndex != 1; i++) play.Do("seconds 0.1");
            play.Do("seconds 0.5");
            Assert.True(brain._dataToSave.AchievementCompletedList[22]);
            Assert.Equal("Achievement 23 complete!", brain.MessageAchTMP.text);
            Assert.True(brain.MessageAchTMP.gameObject.activeInHierarchy);
            // Right after the platinum message, ACH_1 is not yet unlocked in Steam; the flags set
            // straight in the save are expected to reach Steam only after the 2 more seconds
            // below.
            Assert.False(Achieved("ACH_1"));
            play.Do("seconds 2");
            Assert.True(Achieved("ACH_1") && Achieved("ACH_9") && Achieved("ACH_22") && Achieved("ACH_23"));
        }

        [Fact]
        public void TheChosenPilotVoiceSpeaksAndItsSubtitleShowsInTheCentreWhenSubtitlesAreOn()
        {
            Play play = new Play().ToStartMenu();
            // Turns subtitles on in the options, then backs out to the start menu.
            play.Do("click OptionsButton", "frames 30", "click OptionsGenSubTitlesToggle", "frames 10", "press Cancel", "frames 30");
            play.Do("click PlayButton", "frames 60", "press LeftUse", "frames 30");
            // Checks that the voice now chosen for player one is the one named "UK Male", whose
            // clip is looked for below.
            Assert.Equal("UK Male", TheBrain.control.AIPilotNameList[TheBrain.control._dataToSave.P1Voice]);
            // Only sounds recorded after this count are looked at, since AudioSource.Played keeps
            // what was played before.
            int before = AudioSource.Played.Count;
            play.Do("click P1ReadyButton", "seconds 8", "press Select", "seconds 1.5");
            Assert.Contains(AudioSource.Played.Skip(before), p => p.clip == "UKMale.ProtectMotherVoice");
            Assert.Equal("- Protect Mother!", TheBrain.control.SubsCentreTMP.text);
            Assert.True(TheBrain.control.SubsCentreGO.activeInHierarchy);
            play.Do("seconds 3.5");
            // The subtitle is expected to hide within 3.5 seconds of being checked.
            Assert.False(TheBrain.control.SubsCentreGO.activeInHierarchy);

            // A second Play with no options changed should use the "UKFemale" clip and, with
            // subtitles left off, show no centre subtitle.
            Play subtitlesOff = new Play();
            before = AudioSource.Played.Count;
            subtitlesOff.ToMatch().Do("seconds 0.5");
            Assert.Contains(AudioSource.Played.Skip(before), p => p.clip == "UKFemale.ProtectMotherVoice");
            Assert.False(TheBrain.control.SubsCentreGO.activeInHierarchy);
        }

        [Fact]
        public void InCoopTheSpeakersSubtitleShowsOnItsOwnSide()
        {
            Play play = new Play().ToStartMenu();
            play.Do("click OptionsButton", "frames 30", "click OptionsGenSubTitlesToggle", "frames 10", "press Cancel", "frames 30");
            // Plugs in a gamepad and holds SpawnP2 for 2.5 seconds so that a second player joins
            // before both press Ready.
            play.Do("click PlayButton", "frames 60", "pad plug xbox", "hold SpawnP2", "seconds 2.5", "release SpawnP2", "frames 10");
            int before = AudioSource.Played.Count;
            play.Do("click P1ReadyButton", "click P2ReadyButton", "seconds 8", "press Select", "seconds 1.5");
            TheBrain brain = TheBrain.control;
            bool p1Spoke = AudioSource.Played.Skip(before).Any(p => p.clip == "UKFemale.ProtectMotherVoice");
            bool p2Spoke = AudioSource.Played.Skip(before).Any(p => p.clip == "USFemale.ProtectMotherVoice");
            // Exactly one of the two pilots must have spoken: p1Spoke XOR p2Spoke.
            Assert.True(p1Spoke ^ p2Spoke);
            // The speaker's subtitle shows on its own side, player one left and player two right,
            // and the centre one stays hidden.
            Assert.Equal(p1Spoke, brain.SubsLeftGO.activeInHierarchy);
            Assert.Equal(p2Spoke, brain.SubsRightGO.activeInHierarchy);
            Assert.Equal("- Protect Mother!", (p1Spoke ? brain.SubsLeftTMP : brain.SubsRightTMP).text);
            Assert.False(brain.SubsCentreGO.activeInHierarchy);
        }

        [Fact]
        public void TheMenuTrackGivesWayToAGameTrackAndTheGameTracksTakeTurns()
        {
            Play play = new Play().ToStartMenu();
            MusicControllerScript music = MusicControllerScript.musicControl;
            Assert.True(music.MenuMusicAS.isPlaying);
            Assert.Equal(music.MenuASVol, music.MenuMusicAS.volume);
            // In the menu both game tracks are silent: their volumes add up to 0.
            Assert.Equal(0f, music.GameTrack1AS.volume + music.GameTrack2AS.volume);

            play.ToMatch();
            AudioSource[] tracks = { music.GameTrack1AS, music.GameTrack2AS };
            // Track numbers are 1 and 2, while the array is indexed from 0, so tracks[now - 1] is
            // the track playing now.
            int now = music.CurrentTrackNumber;
            Assert.InRange(now, 1, 2);
            Assert.True(music.MenuMusicAS.volume <= 0f);
            Assert.Equal(0.3f, tracks[now - 1].volume);
            Assert.True(tracks[now - 1].isPlaying);

            // Moves the playing track to 0.2 seconds before its end, so one second of play passes
            // its end.
            tracks[now - 1].time = tracks[now - 1].clip.length - 0.2f; // a track lasts minutes: to its last moment
            int before = AudioSource.Played.Count;
            play.Do("seconds 1");
            // 3 - now is the other track's number and tracks[2 - now] its array slot: with now = 1
            // the next is track 2, tracks[1]; with now = 2 it is track 1, tracks[0].
            Assert.Equal(3 - now, music.CurrentTrackNumber);
            Assert.Contains(AudioSource.Played.Skip(before), p => p.clip == tracks[2 - now].clip.name);
            Assert.Equal(0.3f, tracks[2 - now].volume);
            Assert.Equal(0f, tracks[now - 1].volume);
        }

        [Fact]
        public void PauseStopsTheMatchItsSlidersSetTheVolumeAndPauseAgainGoesOn()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            Transform ship = brain.P1ShipSelector.PlayerShipList[brain.P1Ship].transform;
            play.Do("press Pause", "frames 10");
            Assert.True(brain.PauseMenuUIScreen.activeInHierarchy);
            Vector3 at = ship.position;
            string clock = brain.ClockTMP.text;
            MusicControllerScript tracks = MusicControllerScript.musicControl;
            AudioSource track = tracks.CurrentTrackNumber == 1 ? tracks.GameTrack1AS : tracks.GameTrack2AS;
            float heard = track.time;
            play.Do("seconds 2");
            // While paused, neither the ship's position nor the clock text may change over 2
            // seconds.
            Assert.Equal(at, ship.position);
            Assert.Equal(clock, brain.ClockTMP.text);
            // Compared to one decimal place: the track's time still moves 2 seconds while the
            // match is paused.
            Assert.Equal(heard + 2f, track.time, 1); // the music goes on in real time

            play.Do("drag PauseMusicVolSlider 0.5");
            brain.MusicMixer.GetFloat("MusicVolume", out float music);
            // The test expects the mixer in decibels, 20 × log10(0.5) ≈ -6.02, to two decimal
            // places.
            Assert.Equal(-6.02f, music, 2);
            Assert.Equal("50%", play.Find<TMPro.TextMeshProUGUI>("PauseMusicVolSliderPercentage").text);

            play.Do("press Pause", "seconds 0.5");
            Assert.False(brain.PauseMenuUIScreen.activeInHierarchy);
            Assert.Equal(1f, Time.timeScale);
            // After Pause is pressed again and half a second passes, time runs at full scale and
            // the ship has moved.
            Assert.NotEqual(at, ship.position);
        }

        [Fact]
        public void QuitInThePauseMenuAsksNoGoesBackToThePauseMenuYesToTheStartMenu()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            play.Do("press Pause", "frames 10", "click PauseQuitTMButton");
            Assert.True(brain.PauseQuiYesNoPanel.activeInHierarchy);
            Assert.False(brain.PauseResumeButton.interactable);
            // Moves the selection right to No, then pushes down; No must stay the selected object.
            play.Do(Play.Nudge("UIHorizontal", 1).Concat(Play.Nudge("UIVertical", -1)).ToArray()); // No, then a push down
            Assert.Same(brain.PauseQuitNoButton.gameObject, UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject);
            play.Do("click PauseQuitNoButton");
            Assert.False(brain.PauseQuiYesNoPanel.activeInHierarchy);
            Assert.True(brain.PauseMenuUIScreen.activeInHierarchy);
            Assert.True(brain.PauseResumeButton.interactable);
            // Build index 2 is the match scene and 1 the start menu, so choosing No keeps the
            // match loaded.
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);

            // Yes leaves the match; eight seconds are allowed for the start menu to load.
            play.Do("click PauseQuitTMButton", "click PauseQuitYesButton", "seconds 8");
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.True(play.Find<BasicMenuScript>().MainMenuScreen.activeInHierarchy);
            Assert.False(brain.PauseMenuUIScreen.activeInHierarchy);
            // Leaving from the pause menu must also clear the pause state and restore the time
            // scale to 1.
            Assert.False(brain.IsPaused);
            Assert.Equal(1f, Time.timeScale);
        }

        [Fact]
        public void LosingTheShipEndsTheMatchWithScoreTimeHighScoreUploadAndSave()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            brain.CurrentGameManager.CurrentScore = 1234; // a score only long play reaches
            LoseTheShip(play);
            Assert.True(brain.GameOverUIScreen.activeInHierarchy);
            Assert.Equal("1234", brain.ScoreNumberTMP.text);
            // The time text is expected as a space followed by 00:00:0 and one digit from 1 to 9,
            // a match lost within ten seconds.
            Assert.Matches(@"^ 00:00:0[1-9]$", brain.TimeNumberTMP.text);
            Assert.True(brain._dataToSave.LongestProtectMotherPlayTime > 0);
            Assert.Equal("Protect Mother 1P", brain.LeaderboardTypeTMP.text);
            Assert.Equal(1234, brain._dataToSave.HiScoreProtectMother);
            // The leaderboard download is expected to hold exactly one entry, the score just
            // uploaded.
            SteamLeaderboardsUI.Instance.DownloadScores(brain.LBPM1PName);
            Assert.Equal(1234, SteamLeaderboardsUI.Instance.Entries.Single().score);
            // Restarts on the same DataPath and presses LeftUse to open the leaderboard panel,
            // whose entry should still be there.
            new Play(play.DataPath).ToStartMenu().Do("press LeftUse", "frames 5"); // the next start's leaderboard panel
            Assert.Equal(1234, TheBrain.control._dataToSave.HiScoreProtectMother);
            Assert.Equal(1234, SteamLeaderboardsUI.Instance.Entries.Single().score);
        }

        [Fact]
        public void AfterGameOverTryAgainStartsTheLevelAfreshAndQuitGoesToTheStartMenu()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            LoseTheShip(play);
            play.Do("click GameOverTryAgainButton", "seconds 8");
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            Assert.False(brain.GameOverUIScreen.activeInHierarchy);
            play.Do("press Select", "seconds 1");
            Assert.False(brain.IsInGameOver);
            Assert.True(brain.P1ShipSelector.PlayerShipList[brain.P1Ship].gameObject.activeInHierarchy);

            LoseTheShip(play);
            play.Do("click GameOverQuitTmButton", "seconds 8");
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.False(brain.GameOverUIScreen.activeInHierarchy);
        }

        [Fact]
        public void TheGameOverTwitterButtonOpensATweetWithTheScore()
        {
            Play play = new Play().ToMatch();
            TheBrain.control.CurrentGameManager.CurrentScore = 4321; // a score only long play reaches
            LoseTheShip(play);
            // The "screen" command's output has one line starting with "url "; Substring(4)
            // removes that prefix to leave the URL that was opened.
            string url = play.Do("click GameOverTwitterButton", "screen").Split('\n').Single(line => line.StartsWith("url ")).Substring(4).Trim();
            Assert.StartsWith("https://twitter.com/intent/tweet?text=", url);
            // The tweet text is escaped inside the URL, so it is unescaped before the score
            // sentence is searched for.
            Assert.Contains("I scored 4321. Can you beat it?", Uri.UnescapeDataString(url));
        }

        /// <summary>A record that is no part of a save; reading it back notes that it was made.</summary>
        [Serializable]
        public class NotASaveRecord
        {
            /// <summary>
            /// A static flag set by the OnDeserialized callback, so it turns true only if
            /// BinaryFormatter builds an instance; nothing in these tests sets it back to false.
            /// </summary>
            public static bool Made;
            [OnDeserialized] void WasMade(StreamingContext context) => Made = true;
        }

        [Fact]
        public void ASaveSlotHoldingAnyOtherRecordIsRefusedBeforeItIsMade()
        {
            Play play = new Play();
            // Runs one frame before the next line reads the save folder through
            // LongTermMemory.longTermMemory.
            play.Do("frames 1");
            // Overwrites save slot 0 with a record of another type, which the next start tries to
            // read.
            using (FileStream slot = File.Create(Application.persistentDataPath + LongTermMemory.longTermMemory.SteamExtraDataPath + "/TelraVan0.dat"))
            {
#pragma warning disable SYSLIB0011 // the game's own save format
                new BinaryFormatter().Serialize(slot, new NotASaveRecord());
#pragma warning restore SYSLIB0011
            }
            // Restarting on the same data must refuse the record: no instance is built, and a
            // SerializationException ends up in Engine.Exceptions.
            new Play(play.DataPath).Do("frames 30");
            Assert.False(NotASaveRecord.Made);
            Assert.Contains(Engine.Exceptions, e => e is SerializationException);
        }

        [Fact]
        public void TheSaveSlotIsReadBackWholeAtTheNextStart()
        {
            Play play = new Play();
            // Inputs on this line and the next choose a language and a voice and start a match;
            // the asserts below expect a non-default language and voice 2.
            play.Do("frames 600", "axis UIHorizontal 1", "frames 1", "axis UIHorizontal 0", "frames 25", "press Select", "frames 30");
            play.Do("press Select", "frames 60", "press LeftUse", "frames 30", "click P1ReadyButton", "seconds 8", "press Select", "seconds 1");
            TheBrain.control.CurrentGameManager.CurrentScore = 15000; // a score only long play reaches
            LoseTheShip(play);
            DataToSave played = TheBrain.control._dataToSave;
            Assert.NotEqual(0, played.LanguageType);
            Assert.Equal(2, played.P1Voice);
            Assert.True(played.TotalPlayTime > 0);
            Assert.True(played.AchievementCompletedList[12]);

            new Play(play.DataPath).ToStartMenu();
            DataToSave read = TheBrain.control._dataToSave;
            // System.Text.Json skips fields unless IncludeFields is set, and the save data is
            // compared by its fields.
            JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
            // Comparing the two JSON texts compares every field, lists included, of the save as
            // played with the save as read at the next start.
            Assert.Equal(JsonSerializer.Serialize(played, fields), JsonSerializer.Serialize(read, fields));
        }
    }
}
