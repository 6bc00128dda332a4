/*
 * Exercises TheBrain's settings and bookkeeping after ten seconds of play time. Language cycling
 * wraps both ways and is reloaded by a new Play on the same data path, and match length is clamped
 * to 1 to 100 and saved. Mode indices map to three different built scenes, and progress counters
 * count only set flags. Pausing stops time, and score routing depends on game mode.
 */
using TelraVan;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class TheBrainTests
    {
        /// <summary>
        /// Advances ten seconds and returns the static TheBrain.control.
        /// </summary>
        static TheBrain AtStartMenu(Play play)
        {
            play.Do("seconds 10");
            return TheBrain.control;
        }

        [Fact]
        public void LanguageWrapsBothWaysAndIsSaved()
        {
            Play play = new Play();
            TheBrain brain = AtStartMenu(play);
            // From a fresh save one step down gives 9 (Japanese). Two steps up from 9 give 1, so
            // up wraps 9 → 0 → 1.
            brain.CycleLanguageDown();
            Assert.Equal(9, brain._dataToSave.LanguageType);
            Assert.Equal("Japanese", brain.ConvertIntToLanguageStringEnglish(brain._dataToSave.LanguageType));
            Assert.Same(brain.LanguageStringsAllHolder.JapaneseStrings, brain.CurrentLanguageStringHolder);
            brain.CycleLanguage();
            brain.CycleLanguage();
            Assert.Equal(1, brain._dataToSave.LanguageType);
            // Index 1 must select the Spanish subtitle holder.
            Assert.Same(brain.SubtitleStringsAllHolder.SpanishStrings, brain.CurrentSubtitleStringHolder);

            // A new Play on the same DataPath must read back the language index saved above.
            TheBrain again = AtStartMenu(new Play(play.DataPath));
            Assert.Equal(1, again._dataToSave.LanguageType);
        }

        [Fact]
        public void MatchLengthStaysWithinOneToAHundredMinutes()
        {
            TheBrain brain = AtStartMenu(new Play());
            // From 2, two steps down stop at 1; from 99, two steps up stop at 100. LastMatchLength
            // must follow the clamped value.
            brain.CurrentMatchLength = 2;
            brain.MatchLengthDown();
            brain.MatchLengthDown();
            Assert.Equal(1, brain.CurrentMatchLength);
            brain.CurrentMatchLength = 99;
            brain.MatchLengthUp();
            brain.MatchLengthUp();
            Assert.Equal(100, brain.CurrentMatchLength);
            Assert.Equal(100, brain._dataToSave.LastMatchLength);
        }

        [Fact]
        public void EachModeIndexNamesItsOwnLevelScene()
        {
            TheBrain brain = AtStartMenu(new Play());
            int[] scenes = new int[3];
            // Each index 0 to 2 must give a scene present in BuildSettings. The HashSet count of 3
            // then proves the scenes are all different.
            for (int index = 0; index < 3; index++)
            {
                brain.CurrentGameMode = brain.GameModeFromIndex(index);
                scenes[index] = brain.SceneNumberFromGameMode();
                Assert.True(SceneManager.BuildSettings.ContainsKey(scenes[index]));
            }
            Assert.Equal(TheBrain.GameMode.ToTheDeath, brain.GameModeFromIndex(2));
            Assert.Equal(3, new System.Collections.Generic.HashSet<int>(scenes).Count);
        }

        [Fact]
        public void ProgressCountsOnlyWhatIsDone()
        {
            TheBrain brain = AtStartMenu(new Play());
            DataToSave data = brain._dataToSave;
            // Sets 2 ships, 3 challenges, 1 achievement and 2 enemies, 8 flags in all. That makes
            // the percentage 8 * 100 / 71 = 800 / 71, which truncates to 11.
            // CurrentChallengeNumber must be 2, the lowest challenge index left unset here.
            data.ShipUnlockedList[1] = data.ShipUnlockedList[2] = true;
            data.ChallengeCompletedList[0] = data.ChallengeCompletedList[1] = data.ChallengeCompletedList[5] = true;
            data.AchievementCompletedList[3] = true;
            data.EnemiesSeenList[0] = data.EnemiesSeenList[17] = true;
            Assert.Equal(2, brain.ShipsUnlocked());
            Assert.Equal(3, brain.ChallengesComplete());
            Assert.Equal(1, brain.AchievementsCompleted());
            Assert.Equal(2, brain.EnemiesSeen());
            Assert.Equal(8 * 100 / 71, brain.PercentageComplete());
            Assert.Equal(2, brain.CurrentChallengeNumber());
        }

        [Fact]
        public void PauseStopsTimeAndShowsThePauseMenuUntilUnpaused()
        {
            TheBrain brain = AtStartMenu(new Play());
            // The same call toggles: the first pauses with timeScale 0 and the pause menu shown,
            // the second restores timeScale 1 and hides it.
            brain.PauseAndUnpauseGame();
            Assert.True(brain.IsPaused);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(brain.PauseMenuUIScreen.activeSelf);
            brain.PauseAndUnpauseGame();
            Assert.False(brain.IsPaused);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(brain.PauseMenuUIScreen.activeSelf);
        }
    
        [Fact]
        public void ScoreGoesToEachPlayerOnlyInToTheDeathAndShows()
        {
            new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            GameManagerScript match = brain.CurrentGameManager;
            int score = match.CurrentScore;
            // Outside ToTheDeath, both AddScore(false, 10) and AddScore(true, 5) go to
            // CurrentScore, and the central text must end with the new total.
            brain.AddScore(false, 10);
            brain.AddScore(true, 5);
            Assert.Equal(score + 15, match.CurrentScore);
            Assert.EndsWith((score + 15).ToString(), brain.CentralScoreTMP.text);

            brain.CurrentGameMode = TheBrain.GameMode.ToTheDeath;
            // In ToTheDeath, the player-two call leaves CurrentScore alone. CurrentScoreP2 must be
            // exactly 7, so the earlier AddScore(true, 5) did not reach it.
            brain.AddScore(true, 7);
            Assert.Equal(score + 15, match.CurrentScore);
            Assert.Equal(7, match.CurrentScoreP2);
        }
    }
}
