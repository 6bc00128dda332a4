/*
 * Plays the ship-select screen and the opening of a match through scripted input, then checks the
 * game's state after each step. The steps cover mode, pilot voice, match length, ship purchases,
 * co-op joining, the loading screen, flight, collisions and shooting. Each test builds a fresh
 * Play and reaches the ship-select menu with ToShipSelect, or a match with ToMatch. It then feeds
 * Do commands such as "press", "hold", "frames" and "seconds", where a trailing 2 addresses player
 * two. Results are read from the shared TheBrain.control and ControlTypeDetectScript singletons.
 * Where a choice must outlast a restart, a second Play is opened on the first one's DataPath and
 * the saved data is checked there.
 */
using System.Linq;
using Rewired;
using TelraVan;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class MatchStartJobsTests
    {

        /// <summary>
        /// Presses Select on the start menu and waits 60 frames for ship select, then returns the
        /// menu script whose text fields the tests read.
        /// </summary>
        static BasicMenuScript ToShipSelect(Play play)
        {
            play.ToStartMenu().Do("press Select", "frames 60");
            return play.Find<BasicMenuScript>();
        }

        /// <summary>
        /// Indexes that player's selector list with the ship number TheBrain holds, so it always
        /// gives the currently chosen ship; true gives player two, false player one.
        /// </summary>
        static PlayerShip Ship(bool two) => two
            ? TheBrain.control.P2ShipSelector.PlayerShipList[TheBrain.control.P2Ship]
            : TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship];

        // ---- Choose ships, mode and match length ----

        [Fact]
        public void TheChosenModeAndPilotVoiceCountDownAreSavedAndThatModesLevelLoads()
        {
            Play play = new Play();
            BasicMenuScript menu = ToShipSelect(play);
            UnityEngine.UI.Image leftModeArrow = play.Find<UnityEngine.UI.Image>("P1ModeButtonLeftArrow");
            Assert.False(leftModeArrow.enabled); // Protect Mother is the first mode
            // One nudge down moves from the ship row to the mode row, and one nudge right moves
            // from the first mode to Survival, which also turns the left arrow on.
            play.Do(Nudge("UIVertical", -1).Concat(Nudge("UIHorizontal", 1)).ToArray());
            Assert.Equal("Survival", menu.ModeTitleTMP.text);
            Assert.True(leftModeArrow.enabled);
            string voice = menu.AIPilotP1TMP.text;
            // LeftUse cycles player one's AI pilot voice; the new name is kept so the restart
            // below can check that it was saved.
            play.Do("press LeftUse", "frames 40");
            Assert.NotEqual(voice, menu.AIPilotP1TMP.text);
            voice = menu.AIPilotP1TMP.text;

            // Down once more and Select start a countdown that must read 3, 2, 1 a second apart;
            // four seconds later the active scene must be build index 3.
            play.Do(Nudge("UIVertical", -1).Append("press Select").ToArray());
            foreach (string count in new[] { "3", "2", "1" })
            {
                Assert.Equal(count, menu.CountDownTMP.text);
                play.Do("seconds 1");
            }
            play.Do("seconds 4");
            Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);

            // A new Play on the same data path stands for the next start, and it must reopen ship
            // select on Survival with the changed voice.
            menu = ToShipSelect(new Play(play.DataPath));
            Assert.Equal("Survival", menu.ModeTitleTMP.text);
            Assert.Equal(voice, menu.AIPilotP1TMP.text);
        }

        [Fact]
        public void ALockedShipAndATwoPlayerModeFallBackWhenTheirRowIsLeftAlone()
        {
            Play play = new Play();
            BasicMenuScript menu = ToShipSelect(play);
            // Right on the ship row selects ship 1, which is locked, so the name reads ??? and the
            // lock mark shows; leaving the row with a nudge down drops the choice back to ship 0.
            play.Do(Nudge("UIHorizontal", 1));
            Assert.Equal(1, TheBrain.control.P1Ship);
            Assert.Equal("???", menu.P1ShipNameTMP.text);
            Assert.True(menu.P1ShipLocked.activeSelf);
            play.Do(Nudge("UIVertical", -1));
            Assert.Equal(0, TheBrain.control.P1Ship);
            Assert.False(menu.P1ShipLocked.activeSelf);

            // Two nudges right on the mode row reach To The Death; with one player only, moving
            // off the row sets the mode back to Survival and its title.
            play.Do(Nudge("UIHorizontal", 1).Concat(Nudge("UIHorizontal", 1)).ToArray());
            Assert.Equal(TheBrain.GameMode.ToTheDeath, TheBrain.control.CurrentGameMode);
            play.Do(Nudge("UIVertical", -1));
            Assert.Equal(TheBrain.GameMode.Survival, TheBrain.control.CurrentGameMode);
            Assert.Equal("Survival", menu.ModeTitleTMP.text);

            play.Do(Nudge("UIVertical", 1).Concat(Nudge("UIVertical", 1)).Append("click P1ShipButtonRightArrow").ToArray()); // back on the ship row, the mouse on its arrows
            Assert.Equal(1, TheBrain.control.P1Ship);
            play.Do("click P1ShipButtonLeftArrow");
            Assert.Equal(0, TheBrain.control.P1Ship);
        }

        [Fact]
        public void InTwoPlayerToTheDeathTheMatchLengthIsSetAndBothPlayersMustBeReady()
        {
            Play play = new Play();
            BasicMenuScript menu = ToShipSelect(play);
            // Plugging a pad and holding SpawnP2 for 2.2 seconds joins player two on that pad,
            // which the two-player mode below needs.
            play.Do("pad plug xbox", "hold SpawnP2", "seconds 2.2", "release SpawnP2", "frames 2");
            play.Do(Nudge("UIVertical", -1).Concat(Nudge("UIHorizontal", 1)).Concat(Nudge("UIHorizontal", 1)).ToArray());
            // The starting length is read rather than assumed, so the check holds for any saved
            // value.
            int minutes = TheBrain.control.CurrentMatchLength;
            // Two Accelerate presses and one Brake leave one minute more than before, e.g. 5 goes
            // to 7 and back to 6, and the label ends in ": 6m".
            play.Do("press Accelerate", "press Accelerate", "press Brake", "frames 2");
            Assert.Equal(minutes + 1, TheBrain.control.CurrentMatchLength);
            Assert.EndsWith(": " + (minutes + 1) + "m", menu.MatchLengthTMP.text);

            // Player one readies; four seconds later build index 1 is still active and no
            // countdown shows, because player two has not readied.
            play.Do(Nudge("UIVertical", -1).Append("press Select").ToArray());
            Assert.True(menu.P1Ready);
            play.Do("seconds 4");
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal("", menu.CountDownTMP.text);
            // Player two moves down two rows and presses Select, and eight seconds later build
            // index 4 is the active scene.
            play.Do(Nudge("UIVertical", -1, 2).Append("press Select 2").Append("seconds 8").ToArray());
            Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
            // After a restart on the same data, the length set above is kept as LastMatchLength.
            new Play(play.DataPath).Do("seconds 10");
            Assert.Equal(minutes + 1, TheBrain.control._dataToSave.LastMatchLength);
        }

        // ---- Buy a ship ----

        [Fact]
        public void BuyShipUnlocksAShipTheCreditsCoverAndBuysNothingWhenTheyFallShort()
        {
            Play play = new Play().ToStartMenu();
            TheBrain.control._dataToSave.Credits = 25; // ship 1 costs 10, ship 2 costs 20
            BasicMenuScript menu = ToShipSelect(play);
            // Locked ship 1 shows the buy prompt; buying it with 25 credits leaves 25 - 10 = 15,
            // removes the lock and completes achievement 1, both on screen and in the Steamworks
            // stats.
            play.Do(Nudge("UIHorizontal", 1));
            Assert.True(menu.P1BuyShip.activeSelf);
            play.Do("press BuyShip", "frames 30");
            Assert.Equal("15", menu.CurrentCreditsTMP.text);
            Assert.False(menu.P1ShipLocked.activeSelf);
            Assert.Equal("Achievement 1 complete!", TheBrain.control.MessageAchTMP.text);
            Steamworks.SteamUserStats.GetAchievement("ACH_1", out bool steamAchievement);
            Assert.True(steamAchievement);

            // Ship 2 costs 20, more than the 15 left, so no buy prompt shows, and pressing BuyShip
            // changes neither the credits nor the lock.
            play.Do(Nudge("UIHorizontal", 1));
            Assert.False(menu.P1BuyShip.activeSelf);
            play.Do("press BuyShip", "frames 2");
            Assert.Equal("15", menu.CurrentCreditsTMP.text);
            Assert.True(menu.P1ShipLocked.activeSelf);

            // The next start's screen text shows whether the achievement message repeats, and its
            // loaded data must hold the credits, ship 1 unlocked, ship 2 still locked and
            // achievement 1 complete.
            string nextStart = new Play(play.DataPath).Do("seconds 10", "screen");
            Assert.DoesNotContain("Achievement 1 complete!", nextStart); // the service keeps it: no second message
            DataToSave saved = TheBrain.control._dataToSave;
            Assert.Equal(15, saved.Credits);
            Assert.True(saved.ShipUnlockedList[1]);
            Assert.False(saved.ShipUnlockedList[2]);
            Assert.True(saved.AchievementCompletedList[0]);
        }

        // ---- Co-op drop-in ----

        [Fact]
        public void APadHoldingSpawnP2JoinsPlayerTwoWhoseLostShipRelaunches()
        {
            Play play = new Play();
            BasicMenuScript menu = ToShipSelect(play);
            // A one-second hold of SpawnP2 does not join yet, while 2.2 seconds in all does, so
            // the join threshold lies between the two.
            play.Do("pad plug xbox", "hold SpawnP2", "seconds 1");
            Assert.False(ControlTypeDetectScript.controlDetectStatic.isCoop);
            play.Do("seconds 1.2", "release SpawnP2", "frames 2");
            Assert.True(ControlTypeDetectScript.controlDetectStatic.isCoop);
            // On joining, the pad moves to the second Rewired player, leaving none on the first,
            // and the join prompt panel is hidden.
            Assert.Empty(ReInput.players.GetPlayer(0).controllers.Joysticks);
            Assert.Single(ReInput.players.GetPlayer(1).controllers.Joysticks);
            Assert.False(menu.CoopJoinOnShipSelectorPanel.activeSelf);

            // Player one readies by mouse while player two moves down two rows and presses Select;
            // the second Select, eight seconds later, starts the match.
            play.Do("click P1ReadyButton");
            play.Do(Nudge("UIVertical", -1, 2).Concat(new[] { "press Select 2", "seconds 8", "press Select 2", "seconds 1" }).ToArray());
            TheBrain brain = TheBrain.control;
            Assert.True(Ship(true).gameObject.activeInHierarchy);
            Assert.True(brain.P2HudHolder.activeInHierarchy);

            play.Do("axis Horizontal 1", "hold Accelerate 2"); // player 1 circles, player 2 flies into the top barrier
            // Frames are stepped until player two's ship is lost, with a bound of 600 so the loop
            // ends even if the ship never reaches the barrier.
            for (int i = 0; i < 600 && Ship(true).gameObject.activeInHierarchy; i++) play.Do("frames 1");
            play.Do("release Accelerate 2", "frames 2");
            // Losing the ship brings up a relaunch count that starts at 15.
            Assert.True(brain.P2RelaunchTMP.gameObject.activeInHierarchy);
            Assert.EndsWith("Relaunch In 15", brain.P2RelaunchTMP.text);
            while (brain.P1ShipSelector.IsInvinsible) play.Do("frames 1"); // player 1's start flash ends;
            brain.P1ShipSelector.IsInvinsible = true; // from then on the drones can't end the match while player 2 waits
            play.Do("seconds 16"); // the count reads 14 ... 0 a second apart, and the ship comes back a second after 0
            Assert.True(Ship(true).gameObject.activeInHierarchy);
            Assert.False(brain.P2RelaunchTMP.gameObject.activeInHierarchy);
        }

        [Fact]
        public void WithPlayerTwoOnTheKeyboardAPadPluggedInLaterIsPlayerOnes()
        {
            Play play = new Play();
            ToShipSelect(play);
            // Player two joins on the keyboard first; a pad plugged in a second later and pushed
            // is taken as player one's, so co-op stays on and the active controller type becomes
            // xbox.
            play.Do("hold SpawnP2", "seconds 2.5", "release SpawnP2", "seconds 1", "pad plug xbox", "frames 3", "press UIVertical 1 pad", "frames 5");
            Assert.True(ControlTypeDetectScript.controlDetectStatic.isCoop);
            Assert.Equal(ControlTypeDetectScript.CurrentControllerType.xbox, ControlTypeDetectScript.controlDetectStatic._activeControllerType);
        }

        [Fact]
        public void LeavingShipSelectJustAfterPlayerTwoJoinsStopsTheJoinCheck()
        {
            Play play = new Play();
            BasicMenuScript menu = ToShipSelect(play);
            // Player two joins on the keyboard, then Cancel leaves ship select; 1.5 s later the
            // screen is closed and HasSpawned2P is still false, so the pending join check did not
            // spawn player two.
            play.Do("hold SpawnP2", "seconds 2.2", "release SpawnP2", "frames 2");
            Assert.True(ControlTypeDetectScript.controlDetectStatic.isCoop);
            play.Do("press Cancel", "seconds 1.5"); // back to the start menu within the join check's second
            Assert.False(menu.ShipSelectScreen.activeSelf);
            Assert.False(ControlTypeDetectScript.controlDetectStatic.HasSpawned2P);
        }

        // ---- Level start ----

        [Fact]
        public void TheLevelWaitsOnItsLoadingScreenThenAClickStartsMusicVoiceSubtitleHudAndMovement()
        {
            Play play = new Play().ToStartMenu();
            // Subtitles are switched on in the general options first, so the level start has a
            // subtitle to show.
            play.Do("click OptionsButton", "frames 30", "click OptionsGenSubTitlesToggle", "press Cancel", "frames 30");
            // Play and Ready lead into the level, which eight seconds later is still on its
            // loading screen.
            play.Do("click PlayButton", "frames 60", "click P1ReadyButton", "seconds 8");
            TheBrain brain = TheBrain.control;
            MusicControllerScript music = MusicControllerScript.musicControl;
            // Holding Accelerate for a second while the loading screen is up must leave the ship
            // where it was and both game tracks silent.
            Vector3 at = Ship(false).transform.position;
            play.Do("hold Accelerate", "seconds 1", "release Accelerate");
            Assert.True(brain.LoadingScreenUIGO.activeSelf);
            Assert.Equal(at, Ship(false).transform.position);
            Assert.Equal(0f, music.GameTrack1AS.volume + music.GameTrack2AS.volume);

            // The count of sounds played so far lets the check below look only at sounds started
            // after the click.
            int sounds = AudioSource.Played.Count;
            play.Do("press Mouse0", "seconds 1");
            Assert.False(brain.LoadingScreenUIGO.activeSelf);
            // Whichever track is the desired one must now be audible, the Protect Mother voice
            // must have played, and its subtitle shows with a leading dash.
            Assert.True((music.DesiredTrackNumber == 1 ? music.GameTrack1AS : music.GameTrack2AS).volume > 0f);
            Assert.Contains(AudioSource.Played.Skip(sounds), sound => sound.clip.EndsWith("ProtectMotherVoice"));
            Assert.Equal("- " + brain.CurrentSubtitleStringHolder.ProtectMotherSubtitle, brain.SubsCentreTMP.text);
            Assert.True(brain.CentralMotherGO.activeSelf);
            // The default Protect Mother mode shows the mother object and hides player one's fuel
            // holder.
            Assert.False(brain.P1FuelHolderGO.activeSelf);
            Assert.NotEqual(at, Ship(false).transform.position);
        }

        // ---- Fly ----

        [Fact]
        public void BoostFliesFasterAndBurnsFuelFasterThanCruisingBrakeFliesSlowerAndTheBarrierDestroys()
        {
            Play play = new Play();
            ToShipSelect(play);
            play.Do(Nudge("UIVertical", -1).Concat(Nudge("UIHorizontal", 1)).ToArray()); // Survival, where fuel runs down
            // Readying and then Select eight seconds later start the match, and one more second
            // passes before measuring.
            play.Do("click P1ReadyButton", "seconds 8", "press Select", "seconds 1");
            TheBrain brain = TheBrain.control;
            Transform ship = Ship(false).transform;
            (float distance, float fuel) Half()
            {
                (Vector3 at, float fuel) = (ship.position, brain.CurrentP1Fuel);
                play.Do("seconds 0.5");
                return ((ship.position - at).magnitude, fuel - brain.CurrentP1Fuel);
            }
            // Half samples position and fuel, waits half a second and returns the distance flown
            // and fuel used; cruise is sampled with no input, and boost and brake each after 0.7 s
            // of holding.
            var cruise = Half();
            play.Do("hold Accelerate", "seconds 0.7");
            var boost = Half();
            play.Do("release Accelerate", "hold Brake", "seconds 0.7");
            var brake = Half();
            play.Do("release Brake");
            // Compared with cruising, boost flies 1.5 to 3 times as far and brake 0.2 to 0.8 times
            // as far, while both burn 2.5 to 3.5 times the fuel; e.g. cruise 1.0 unit and 0.02
            // fuel against boost 2.0 units and 0.06 fuel passes.
            Assert.InRange(boost.distance / cruise.distance, 1.5f, 3f);
            Assert.InRange(brake.distance / cruise.distance, 0.2f, 0.8f);
            Assert.InRange(boost.fuel / cruise.fuel, 2.5f, 3.5f);
            Assert.InRange(brake.fuel / cruise.fuel, 2.5f, 3.5f);

            // Accelerate is held until the ship is lost, for at most 300 frames; last keeps the
            // position from the frame before it vanished, and losing the only ship sets game over.
            Vector3 last = ship.position;
            play.Do("hold Accelerate");
            for (int i = 0; i < 300 && ship.gameObject.activeInHierarchy; i++) { last = ship.position; play.Do("frames 1"); }
            Assert.False(ship.gameObject.activeInHierarchy);
            Assert.True(last.y > 4.4f); // lost on the top barrier (y 5 and up)
            Assert.True(brain.IsInGameOver);
        }

        [Fact]
        public void TwoShipsThatRamEachOtherAreBothDestroyed()
        {
            Play play = new Play();
            ToShipSelect(play);
            // Both players join and ready as in the co-op test, then player one's Select starts
            // the match.
            play.Do("pad plug xbox", "hold SpawnP2", "seconds 2.2", "release SpawnP2", "frames 2", "click P1ReadyButton");
            play.Do(Nudge("UIVertical", -1, 2).Concat(new[] { "press Select 2", "seconds 8", "press Select" }).ToArray());
            while (TheBrain.control.P1ShipSelector.IsInvinsible) play.Do("frames 1"); // past the start flash that shields them
            // each turns a quarter towards the other, then both boost
            play.Do("axis Horizontal 1", "axis Horizontal -1 2", "frames 36", "axis Horizontal 0", "axis Horizontal 0 2", "hold Accelerate", "hold Accelerate 2");
            // The loop keeps the positions from the last frame while player one's ship was still
            // active, so one and two hold where the ships were just before the crash; at most 300
            // frames are stepped.
            Vector3 one = Ship(false).transform.position, two = Ship(true).transform.position;
            for (int i = 0; i < 300 && Ship(false).gameObject.activeInHierarchy; i++)
            {
                (one, two) = (Ship(false).transform.position, Ship(true).transform.position);
                play.Do("frames 1");
            }
            Assert.False(Ship(false).gameObject.activeInHierarchy);
            Assert.False(Ship(true).gameObject.activeInHierarchy);
            Assert.True((one - two).magnitude < 1f); // they met
        }

        // ---- Shoot ----

        [Theory]
        [InlineData(TheBrain.ShootType.none, "PlayerProjPool", 1)]
        [InlineData(TheBrain.ShootType.homers, "P1HomersPool", 1)]
        [InlineData(TheBrain.ShootType.ThroughShot, "P1ThroughShotPool", 1)]
        [InlineData(TheBrain.ShootType.BombShot, "P1BombshotPool", 1)]
        [InlineData(TheBrain.ShootType.multiShot, "P1MultiShotPool", 5)]
        [InlineData(TheBrain.ShootType.mineTrail, "P1MinePool", 1)]
        [InlineData(TheBrain.ShootType.twoWayShot, "PlayerProjPool", 2)]
        [InlineData(TheBrain.ShootType.reboundShot, "Player1ReboundProjPool", 1)]
        [InlineData(TheBrain.ShootType.laser, null, 1)]
        public void ShootFiresTheCurrentWeaponFromItsPoolAndTheAmmoCountsDown(TheBrain.ShootType weapon, string pool, int shots)
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            // For a pooled weapon, the TheBrain field named by pool is read by reflection and its
            // active child shots are counted; the laser has no pool and counts as one shot when
            // LaserGO is active.
            PlayerShip ship = Ship(false);
            ship.ShootType = weapon; // as its power-up pickup sets it
            int ammo = brain.CurrentP1Ammo;
            play.Do("press Shoot");
            int fired = pool == null
                ? (ship.LaserGO.activeSelf ? 1 : 0)
                : ((Transform)typeof(TheBrain).GetField(pool).GetValue(brain)).Cast<Transform>().Count(shot => shot.gameObject.activeSelf);
            Assert.Equal(shots, fired);
            Assert.Equal(ammo - 1, brain.CurrentP1Ammo); // one press costs one, the two-way pair too
            // The ammo label shows the same number as the counter.
            Assert.Equal(brain.CurrentP1Ammo.ToString(), brain.P1AmmoTMP.text);
        }

        [Fact]
        public void WithTheAmmoSpentShootFiresNothing()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            brain.CurrentP1Ammo = 1; // the ship's last shot
            // The first press fires the last shot and the second, ten frames later, finds no ammo,
            // so the count stops at 0 and the pool holds only the one active shot.
            play.Do("press Shoot", "frames 10", "press Shoot", "frames 2");
            Assert.Equal(0, brain.CurrentP1Ammo);
            Assert.Equal("0", brain.P1AmmoTMP.text);
            Assert.Equal(1, brain.PlayerProjPool.Cast<Transform>().Count(shot => shot.gameObject.activeSelf));
        }
    }
}
