/*
 * Covers play inside a match: the big bomb, shield and power-up pickups, fuel, ammo and coins,
 * enemy waves, score and combo, the boss, the Protect Mother mothership and the To The Death
 * scoring, punishment, clock and winner. The helpers build matches (StartMatch, SurvivalMatch,
 * ToTheDeathMatch) and drive frames (ShootDown, CircleLow, Until), and PickUp puts a chosen drop
 * onto player one's ship. Some tests write game state directly, such as the score, kill count,
 * mothership health or match clock, to reach a late-match condition in a few frames. Brain and
 * Match read the statics afresh on each use.
 */
using System.Linq;
using TelraVan;
using UnityEngine;
using Xunit;
using static Tests.Play;

namespace Tests
{
    public class PlayingJobsTests
    {
        /// <summary>
        /// Both are evaluated on every access, so after a new Play or a new match they refer to the
        /// current objects; the fuel test depends on this when it starts a second match.
        /// </summary>
        static TheBrain Brain => TheBrain.control;
        static GameManagerScript Match => TheBrain.control.CurrentGameManager;

        /// <summary>
        /// Player 1 reads the first selector, and any other number reads player two's, each indexed
        /// by that player's current ship.
        /// </summary>
        static PlayerShip Ship(int player) => player == 1
            ? Brain.P1ShipSelector.PlayerShipList[Brain.P1Ship]
            : Brain.P2ShipSelector.PlayerShipList[Brain.P2Ship];

        /// <summary>
        /// True when any direct child of the pool object is active, i.e. at least one pooled object
        /// is in use.
        /// </summary>
        static bool AnyActive(Transform pool) => pool.Cast<Transform>().Any(t => t.gameObject.activeSelf);

        /// <summary>From the ship select screen: Ready, the countdown, the level and Select to start.</summary>
        static Play StartMatch(Play play, params string[] readyButtons)
        {
            // With no buttons given, DefaultIfEmpty clicks P1ReadyButton alone. Eight seconds then
            // cover the countdown and load, and Select leaves the loading screen.
            foreach (string button in readyButtons.DefaultIfEmpty("P1ReadyButton")) play.Do("click " + button);
            play.Do("seconds 8", "press Select", "seconds 1");
            return play;
        }

        /// <summary>Survival: the mode row is one down from the ship row, Survival one right of Protect Mother.</summary>
        static Play SurvivalMatch()
        {
            Play play = new Play().ToStartMenu();
            // Select on the start menu opens ship select. Down reaches the mode row and right
            // chooses Survival.
            play.Do(new[] { "press Select", "frames 60" }.Concat(Nudge("UIVertical", -1)).Concat(Nudge("UIHorizontal", 1)).ToArray());
            return StartMatch(play);
        }

        /// <summary>A pad held on SpawnP2 brings in player 2; To The Death is two right of Protect Mother.</summary>
        static Play ToTheDeathMatch(params string[] atShipSelect)
        {
            Play play = new Play().ToStartMenu();
            // Plugs in a pad and holds SpawnP2 long enough for player two to join, then waits for
            // the screen to settle.
            play.Do("press Select", "frames 60", "pad plug xbox", "hold SpawnP2", "seconds 2.5", "release SpawnP2", "seconds 1.5");
            // Chooses To The Death, then runs any extra steps the caller passes while still on
            // ship select, such as changing the match length.
            play.Do(Nudge("UIVertical", -1).Concat(Nudge("UIHorizontal", 1)).Concat(Nudge("UIHorizontal", 1)).Concat(atShipSelect).ToArray());
            return StartMatch(play, "P1ReadyButton", "P2ReadyButton");
        }

        /// <summary>Player 1 shoots the enemies as they come into view until n have gone down.</summary>
        static void ShootDown(Play play, int n)
        {
            // Runs at most 3000 iterations. Each one either waits a frame when nothing is visible
            // or fires at the first visible enemy. n only drops when that enemy is inactive after
            // the shot, so a miss aims at it again.
            for (int frame = 0; frame < 3000 && n > 0; frame++)
            {
                GameObject enemy = Match.VisibleEnemyList.FirstOrDefault();
                if (enemy == null) { play.Do("frames 1"); continue; }
                play.FireAt(Brain.PlayerProjPool, enemy.transform.position);
                if (!enemy.activeSelf) n--;
            }
        }

        /// <summary>A pickup from the pool's child at that index, where player 1's ship flies into it.</summary>
        static void PickUp(Play play, Transform pool, int index)
        {
            // Children are chosen by index, and each index is a fixed drop type (see the comments
            // in the tests). Moving it onto the ship and enabling it, then running two frames,
            // lets the ship collect it.
            Transform drop = pool.GetChild(index);
            drop.position = Ship(1).transform.position;
            drop.gameObject.SetActive(true);
            play.Do("frames 2");
        }

        /// <summary>Each player turns to face down, flies down a while and circles there, below the enemies' lanes.</summary>
        static void CircleLow(Play play, params int[] players)
        {
            foreach (int p in players) play.Do("axis Horizontal 1 " + p);
            // The state is kept per player number, so the size is 3 and index 0 is unused. 0 means
            // turning, 1 to 89 means flying straight and counting frames, and 90 means circling
            // again.
            int[] down = new int[3];
            for (int frame = 0; frame < 400 && players.Any(p => down[p] < 90); frame++)
            {
                foreach (int p in players)
                {
                    // A ship turning right stops turning once its heading is within 5° of 180
                    // (facing down). After 89 more frames, when the count reaches 90, it turns
                    // again and keeps circling low.
                    if (down[p] == 0 && Mathf.Abs(Mathf.DeltaAngle(Ship(p).transform.eulerAngles.z, 180f)) < 5f) { play.Do("axis Horizontal 0 " + p); down[p] = 1; }
                    else if (down[p] > 0 && down[p] < 90 && ++down[p] == 90) play.Do("axis Horizontal 1 " + p);
                }
                play.Do("frames 1");
            }
        }

        /// <summary>Frames run until done, while player 1 shoots any enemy that comes close to its ship.</summary>
        static void Until(Play play, System.Func<bool> done, int frames = 3600)
        {
            // Stops when done returns true or the frame budget runs out. Each pass fires at an
            // enemy within 1.5 units of player one's ship while that ship is active, and otherwise
            // waits one frame. Match?. covers the time when no game manager exists.
            for (int i = 0; i < frames && !done(); i++)
            {
                Vector3 ship = Ship(1).transform.position;
                GameObject near = Match?.VisibleEnemyList.FirstOrDefault(e => (e.transform.position - ship).magnitude < 1.5f);
                if (near != null && Ship(1).gameObject.activeInHierarchy) play.FireAt(Brain.PlayerProjPool, near.transform.position);
                else play.Do("frames 1");
            }
        }

        // ---- Big bomb, shield, pickups and power-ups ----

        [Fact]
        public void BombClearsTheViewWhileBombsLastAndABombPickupGivesOneBackWithVoiceAndSubtitle()
        {
            Play play = new Play().ToStartMenu();
            // Turns subtitles on and starts a Protect Mother match so the pickup voice's subtitle
            // can be checked.
            play.Do("click OptionsButton", "frames 30", "click OptionsGenSubTitlesToggle", "press Cancel", "frames 30", "click PlayButton", "frames 60");
            StartMatch(play);
            Until(play, () => Match.VisibleEnemyList.Count > 0);
            GameObject enemy = Match.VisibleEnemyList[0];
            int score = Match.CurrentScore;
            // One bomb clears the visible enemy for score and uses the only bomb, so the count is
            // 0 and the first bomb icon fades to 0.2 alpha.
            play.Do("press Bomb");
            Assert.False(enemy.activeSelf);
            Assert.True(Match.CurrentScore > score);
            Assert.Equal(0, Brain.P1ShipSelector.BigBombNumber);
            Assert.Equal(0.2f, Brain.P1BombImage1.color.a, 3);
            // With no bombs left, pressing Bomb again leaves every big-bomb pool object inactive.
            play.Do("seconds 1", "press Bomb");
            Assert.False(AnyActive(Brain.P1BigBombPool));

            score = Match.CurrentScore;
            int played = AudioSource.Played.Count;
            PickUp(play, Brain.Level1DropsPool, 3); // the big bomb crate
            // The crate gives back one bomb, restores the icon to 0.8 alpha and adds 5 to the
            // score.
            Assert.Equal(1, Brain.P1ShipSelector.BigBombNumber);
            Assert.Equal(0.8f, Brain.P1BombImage1.color.a, 3);
            Assert.Equal(score + 5, Match.CurrentScore);
            Assert.Contains(AudioSource.Played.Skip(played), p => p.clip == "UKFemale.BigBombVoice");
            string subtitle = "- " + Brain.CurrentSubtitleStringHolder.BigBombSubtitle;
            // The subtitle may show a little after the voice, so frames run for up to 600 until it
            // matches.
            Until(play, () => Brain.SubsCentreTMP.text == subtitle, 600);
            Assert.Equal(subtitle, Brain.SubsCentreTMP.text);
        }

        [Fact]
        public void ShieldRapidFireMagnetAndATimedWeaponTakeHoldAndTheWeaponRunsOut()
        {
            Play play = new Play().ToMatch();
            // Circling low keeps the ship away from the enemy lanes while the pickups are placed.
            CircleLow(play, 1);
            PlayerShip ship = Ship(1);
            // Level 1 drops: index 0 is the shield (icon at 0.8 alpha), 1 is rapid fire (the shot
            // timer halves) and 2 is the magnet (collect distance 30).
            PickUp(play, Brain.Level1DropsPool, 0);
            Assert.True(Brain.P1ShipSelector.HasShield);
            Assert.Equal(0.8f, Brain.P1ShieldImage.color.a, 3);
            PickUp(play, Brain.Level1DropsPool, 1);
            Assert.True(Brain.P1RapidFireGO.activeSelf);
            Assert.Equal(ship.NextShotTimerMax / 2, ship.currentNextShotTimerMax, 3);
            PickUp(play, Brain.Level1DropsPool, 2);
            Assert.Equal(30, ship.CollectableDistance);
            PickUp(play, Brain.Level2DropsPool, 0); // homers
            Assert.Equal(TheBrain.ShootType.homers, ship.ShootType);
            Assert.True(Brain.P1PUBarGO.activeSelf);

            // Halfway through the power-up gun's time, the bar's fill is between 0.4 and 0.6.
            play.Do("seconds " + ship.UsingPowerUpGunTimerMax / 2);
            Assert.InRange(Brain.P1PUFillImage.fillAmount, 0.4f, 0.6f);
            // A second past the end, the weapon goes back to none, the bar hides, and rapid fire
            // also ends with the shot timer back at its full value.
            play.Do("seconds " + (ship.UsingPowerUpGunTimerMax / 2 + 1));
            Assert.Equal(TheBrain.ShootType.none, ship.ShootType);
            Assert.False(Brain.P1PUBarGO.activeSelf);
            Assert.False(Brain.P1RapidFireGO.activeSelf);
            Assert.Equal(ship.NextShotTimerMax, ship.currentNextShotTimerMax, 3);
        }

        [Fact]
        public void WithTheLaserPickedUpHoldingShootKeepsTheBeamOnTheShipAndItDestroysAnEnemyItTouches()
        {
            Play play = new Play().ToMatch();
            PickUp(play, Brain.Level2DropsPool, 1); // the laser
            Until(play, () => Match.VisibleEnemyList.Count > 0);
            GameObject beam = Ship(1).LaserGO, enemy = Match.VisibleEnemyList[0];
            // Remembers the beam's position relative to the ship so the test can show that it
            // stays in place while the ship turns and fires.
            Vector3 onShip = beam.transform.localPosition;
            int score = Match.CurrentScore;
            // The ship turns right for 30 frames, then Shoot is held so the beam stays on.
            play.Do("axis Horizontal 1", "frames 30", "axis Horizontal 0", "hold Shoot");
            enemy.transform.position = beam.transform.position + beam.transform.up * 3f; // the enemy flies into the turned beam
            play.Do("frames 2");
            Assert.False(enemy.activeSelf);
            Assert.True(Match.CurrentScore > score);
            Assert.True(beam.activeSelf);
            // The beam is still active, and its local position moved less than 0.01 units, so it
            // turned with the ship.
            Assert.True((beam.transform.localPosition - onShip).magnitude < 0.01f);
        }

        [Fact]
        public void InSurvivalFuelDrainsOnTheBarFuelPicksUpAndCoinsAreCreditsThatOtherModesDrop()
        {
            Play play = SurvivalMatch();
            // Three seconds of Survival burn fuel below the maximum.
            play.Do("seconds 3");
            float fuel = Brain.CurrentP1Fuel;
            Assert.True(fuel < Ship(1).MaxFuel);
            // In Survival the combo timer image shows the fuel fraction, e.g. 90 of 100 fuel gives
            // a fill of 0.9.
            Assert.Equal(fuel / Ship(1).MaxFuel, Brain.P1ComboTimerImage.fillAmount, 2);
            PickUp(play, Brain.FuelPoolSmall, 0);
            Assert.True(Brain.CurrentP1Fuel > fuel);
            int credits = Brain._dataToSave.Credits;
            // In Survival each coin picked up adds one credit.
            PickUp(play, Brain.CoinDropsPool, 0);
            Assert.Equal(credits + 1, Brain._dataToSave.Credits);

            // A new Protect Mother match; Brain and Ship now refer to it.
            play = new Play().ToMatch();
            // Twenty rounds below the maximum, the large ammo pickup brings the count back to
            // exactly MaxAmmo.
            Brain.CurrentP1Ammo = Ship(1).MaxAmmo - 20;
            PickUp(play, Brain.AmmoLargeDropsPool, 0);
            Assert.Equal(Ship(1).MaxAmmo, Brain.CurrentP1Ammo);
            credits = Brain._dataToSave.Credits;
            // Outside Survival the coin is still collected (no coin stays active) but adds no
            // credits.
            PickUp(play, Brain.CoinDropsPool, 0);
            Assert.False(AnyActive(Brain.CoinDropsPool));
            Assert.Equal(credits, Brain._dataToSave.Credits);
        }

        // ---- Enemies and waves ----

        [Fact]
        public void WavesComeFromPoolOneUntilTheScorePassesTheNextStepAndAnEscapedEnemyIsCountedAndSendsAnAttack()
        {
            Play play = new Play().ToMatch();
            CircleLow(play, 1);
            // Enemy pools that must stay idle while the score is below the first step.
            Transform[] later = { Brain.EnemyPool2, Brain.EnemyPool3, Brain.EnemyPool5, Brain.EnemyPool6 };
            play.Do("seconds 3");
            Assert.True(AnyActive(Brain.EnemyPool1));
            Assert.DoesNotContain(later, AnyActive);

            // AddScore(false, step - score) lifts the score exactly to the first step, e.g. from
            // 40 to a step of 500 adds 460.
            Brain.AddScore(false, Brain.ScoreToNextPoolSurvival[0] - Match.CurrentScore); // the score a long run reaches
            play.Do("frames 2");
            // At the step exactly, only one pool is available. One more point passes it, and pool
            // 2's enemies appear within 600 frames.
            Assert.Single(Match.AvailableEnemyPools);
            Brain.AddScore(false, 1);
            Until(play, () => AnyActive(Brain.EnemyPool2), 600);
            Assert.True(AnyActive(Brain.EnemyPool2));

            // Waits for an enemy to get past player one, which the HUD counts as escaped.
            Until(play, () => Match.P1EscapedEnemiesCount > 0);
            Assert.Equal(Brain.CurrentLanguageStringHolder.Escaped + ": 1", Brain.P1EscapedTMP.text);
            // An escape sends an active punishment ball from pool 1 that sits above y 5.
            Assert.Contains(Brain.MotherPunishmentPool1.Cast<Transform>(), ball => ball.gameObject.activeSelf && ball.position.y > 5f);
        }

        // ---- Score, combo and HUD ----

        [Fact]
        public void KillsRaiseScoreAndComboOnTheHudAndTheComboLapsesWhenItsTimerRunsOut()
        {
            Play play = new Play().ToMatch();
            CircleLow(play, 1);
            int score = Match.CurrentScore;
            // Three kills add 30 to the score and raise the combo to 3, and the HUD labels show
            // the new values.
            ShootDown(play, 3);
            Assert.Equal(score + 30, Match.CurrentScore);
            Assert.EndsWith(": " + Match.CurrentScore, Brain.CentralScoreTMP.text);
            Assert.Equal(3, Match.P1ComboCounter);
            Assert.Equal(Brain.CurrentLanguageStringHolder.Combo + ": 3", Brain.P1ComboTMP.text);

            // After 80% of the combo time, the timer fill is between 0.01 and 0.25 and drawn in
            // red. Another 30% (110% in total) ends the combo and sets it to 0.
            play.Do("seconds " + Match.ComboTimerMax * 0.8f);
            Assert.InRange(Brain.P1ComboTimerImage.fillAmount, 0.01f, 0.25f);
            Assert.Equal(Color.red, Brain.P1ComboTimerImage.color);
            play.Do("seconds " + Match.ComboTimerMax * 0.3f);
            Assert.Equal(0, Match.P1ComboCounter);
            Assert.Equal(Brain.CurrentLanguageStringHolder.Combo + ": 0", Brain.P1ComboTMP.text);

            play.Do("press Shoot");
            Assert.Equal((Ship(1).MaxAmmo - 1).ToString(), Brain.P1AmmoTMP.text);
        }

        // ---- Boss ----

        [Fact]
        public void WithCheatsOnNBringsTheBossWhoseFiringGunsThenFiringCoreFallToShotsForScoreDropsAndTheWinVoice()
        {
            // With cheats on, the N key calls the boss. Frames run until its sprite is visible and
            // it is firing.
            Play play = new Play(cheats: true).ToMatch();
            play.Do("key N");
            Boss1Script boss = Brain.FirstBoss1Script;
            Until(play, () => boss.ThisMainSR.isVisible, 600);
            Assert.True(Match.IsInBoss);
            Until(play, () => AnyActive(Brain.BossProjectilePool), 60);
            Assert.True(AnyActive(Brain.BossProjectilePool));
            Transform core = boss.GetComponentInChildren<BossCentreScript>().transform;
            // A hit on the core in phase 1 does not move the boss on to phase 2.
            play.FireAt(Brain.PlayerProjPool, core.position);
            Assert.Equal(Boss1Script.BossPhase.phase1, boss.CurrentBossPhase);

            // Each gun takes at most five shots, moving on as soon as it goes inactive. After one
            // frame, all guns being down moves the boss into phase 2 and shows its smashed outer
            // part.
            foreach (GameObject gun in boss.GunList)
                for (int hit = 0; hit < 5 && gun.activeSelf; hit++) play.FireAt(Brain.PlayerProjPool, gun.transform.position);
            play.Do("frames 1");
            Assert.Equal(Boss1Script.BossPhase.phase2, boss.CurrentBossPhase);
            Assert.True(Brain.BossSmashedOuterTrans.gameObject.activeSelf);
            play.Do("seconds 1");
            // In phase 2 the core fires from the second enemy projectile pool.
            Assert.True(AnyActive(Brain.EnemyProjPool2));

            int score = Match.CurrentScore;
            int played = AudioSource.Played.Count;
            // At most 30 shots at the core. Beating the boss ends the boss state, adds at least
            // ScoreToGive, drops small ammo and plays a winning voice.
            for (int hit = 0; hit < 30 && boss.gameObject.activeSelf; hit++) play.FireAt(Brain.PlayerProjPool, core.position);
            Assert.True(Match.BossDefeated);
            Assert.False(Match.IsInBoss);
            Assert.True(Match.CurrentScore >= score + boss.ScoreToGive);
            Assert.True(AnyActive(Brain.AmmoPoolSmall));
            Assert.Contains(AudioSource.Played.Skip(played), p => p.clip.StartsWith("UKFemale.Winning"));
        }

        [Fact]
        public void InSurvivalPassingTheBossScoreBringsTheBossInPlaceOfTheNextEnemyAndItsGunsShootTheShipDown()
        {
            Play play = SurvivalMatch();
            // Holding the turn keeps the ship circling near its start while the boss comes.
            play.Do("axis Horizontal 1");
            Brain.AddScore(false, Match.ScoreForBoss + 1); // the score a long run reaches
            Until(play, () => Match.IsInBoss, 600);
            Assert.True(Brain.FirstBoss1Script.gameObject.activeSelf);
            Vector3 lastSeen = Ship(1).transform.position;
            // Records the ship's place before each frame for up to 1200 frames, so lastSeen is its
            // final position.
            for (int frame = 0; frame < 1200 && Ship(1).gameObject.activeInHierarchy; frame++) { lastSeen = Ship(1).transform.position; play.Do("frames 1"); }
            // A boss shot, now inactive, within one unit of where the ship was last seen shows
            // that a boss gun shot the ship down.
            Assert.Contains(Brain.BossProjectilePool.Cast<Transform>(), shot => !shot.gameObject.activeSelf && (shot.position - lastSeen).magnitude < 1f);
        }

        // ---- Protect Mother ----

        [Fact]
        public void EnemiesWearTheMothershipDownOnItsBarAndLosingItEndsTheMatch()
        {
            Play play = new Play().ToMatch();
            // Protect Mother shows the mothership, its craft, and the combo and escaped labels,
            // with the mothership at full health.
            Assert.True(Brain.CentralMotherGO.activeInHierarchy);
            Assert.True(Brain.CentralMothershipCraftGO.activeInHierarchy);
            Assert.True(Brain.P1ComboTMP.gameObject.activeInHierarchy && Brain.P1EscapedTMP.gameObject.activeInHierarchy);
            Assert.Equal(Match.MaxMotherHealth, Match.CurrentP1MotherHealth);
            CircleLow(play, 1);
            Until(play, () => Match.CurrentP1MotherHealth < Match.MaxMotherHealth);
            // The mothership bar fill is health divided by max, e.g. 90 of 100 gives 0.9.
            Assert.Equal((float)Match.CurrentP1MotherHealth / Match.MaxMotherHealth, Brain.CentralMotherFill.fillAmount, 3);
            Match.CurrentP1MotherHealth = 1; // a mothership worn down over a long match
            Until(play, () => Brain.IsInGameOver);
            // Losing the mothership shows the destroyed message, and four seconds later the game
            // over screen.
            Assert.True(Brain.CentralMothershipDestroyedTMP.gameObject.activeSelf);
            play.Do("seconds 4");
            Assert.True(Brain.GameOverUIScreen.activeSelf);
        }

        [Fact]
        public void AComboOpensTheMothershipsCrateAndLeftUseReleasesIt()
        {
            Play play = new Play().ToMatch();
            MothershipScript mother = Brain.CentralMothership;
            CircleLow(play, 1);
            // After eleven kills the mothership shows its left crate button but not the middle
            // one.
            ShootDown(play, 11);
            Assert.True(mother.LeftUseButtonGO.activeSelf);
            Assert.False(mother.MidUseButtonGO.activeSelf);
            // LeftUse releases a shield drop and hides the left button.
            play.Do("press LeftUse");
            Assert.False(mother.LeftUseButtonGO.activeSelf);
            Assert.Contains(Brain.MotherDropsShield.Cast<Transform>(), shield => shield.gameObject.activeSelf);
        }

        // ---- To The Death ----

        [Fact]
        public void KillsFillThePunishMeterPunishAttacksTheOtherSideAndALostShipMakesTheOtherTheWinner()
        {
            Play play = ToTheDeathMatch();
            CircleLow(play, 1, 2);
            Match.P1TotalKillCount = 44; // kills a player makes over a long match
            // One more kill makes 45 kills, shown as a 0.45 fill, and adds the 10 points player
            // one's score label shows. The punish button at index 1 lights.
            ShootDown(play, 1);
            Assert.Equal("P1 " + Brain.CurrentLanguageStringHolder.Score + ": 10", Brain.P1ScoreTMP.text);
            Assert.Equal(0.45f, Brain.P1PunishMeterFillImage.fillAmount, 3);
            Assert.True(Brain.P1PunishButtonList[1].activeSelf);
            // Punish empties the meter, hides the button and sends six balls from the two
            // punishment pools, all on the positive x side.
            play.Do("press Punish", "seconds 0.5");
            Assert.Equal(0f, Brain.P1PunishMeterFillImage.fillAmount);
            Assert.False(Brain.P1PunishButtonList[1].activeSelf);
            Transform[] balls = Brain.MotherPunishmentPool1.Cast<Transform>().Concat(Brain.MotherPunishmentPool2.Cast<Transform>()).Where(b => b.gameObject.activeSelf).ToArray();
            Assert.Equal(6, balls.Length);
            Assert.All(balls, b => Assert.True(b.position.x > 0f));

            play.Do("axis Horizontal 0 2", "hold Accelerate 2"); // player 2 flies into the top barrier
            // When player two's ship is lost, player one is the winner and gets one win on the
            // HUD.
            Until(play, () => Brain.IsInGameOver, 600);
            play.Do("seconds 1");
            Assert.Equal(Brain.CurrentLanguageStringHolder.Winner, Brain.P1WinnerLoserTMP.text);
            Assert.Equal(Brain.CurrentLanguageStringHolder.Loser, Brain.P2WinnerLoserTMP.text);
            Assert.Equal(1, Brain.CurrentP1Wins);
            Assert.Equal(Brain.CurrentLanguageStringHolder.Wins + ": 1", Brain.P1WinsTMP.text);
        }

        [Fact]
        public void TheLastTenSecondsOfTheMatchClockBeepInRedThenTheGongSounds()
        {
            // After choosing To The Death, the extra steps move down to the match-length row and
            // press Brake twice, bringing the length to one minute.
            Play play = ToTheDeathMatch(Nudge("UIVertical", -1).Concat(new[] { "press Brake", "frames 30", "press Brake", "frames 30" }).ToArray());
            Assert.Equal(1, Brain.CurrentMatchLength);
            CircleLow(play, 1, 2);
            Match.CurrentSecond = 49f; // 49 s into the one minute match
            int played = AudioSource.Played.Count;
            // Two seconds later (51 seconds in), the last ten seconds have begun: the clock turns
            // red, the tick-tock sound object is on and one beep has played.
            play.Do("seconds 2");
            Assert.Contains("<color=red>", Brain.ClockTMP.text);
            Assert.True(Brain.TickTockASGO.activeSelf);
            Assert.Equal(1, AudioSource.Played.Skip(played).Count(p => p.clip == Brain.BeepTimerAC.name));
            // Another 9.5 seconds passes the end of the minute. Nine beeps have played, the gong
            // sounds and the tick-tock stops.
            play.Do("seconds 9.5");
            Assert.Equal(9, AudioSource.Played.Skip(played).Count(p => p.clip == Brain.BeepTimerAC.name));
            Assert.Contains(AudioSource.Played.Skip(played), p => p.clip == Brain.SoundFXHolder.GongAC.name);
            Assert.False(Brain.TickTockASGO.activeSelf);
        }

        [Fact]
        public void ShipsLostInTheSameFrameAreADrawThatCountsAWinForEach()
        {
            Play play = ToTheDeathMatch();
            play.Do("hold Accelerate", "hold Accelerate 2"); // both fly side by side into the top barrier
            // Losing both ships in the same frame shows Draw for both players and counts one win
            // each.
            Until(play, () => Brain.IsInGameOver, 600);
            play.Do("seconds 1");
            Assert.Equal(Brain.CurrentLanguageStringHolder.Draw, Brain.P1WinnerLoserTMP.text);
            Assert.Equal(Brain.CurrentLanguageStringHolder.Draw, Brain.P2WinnerLoserTMP.text);
            Assert.Equal((1, 1), (Brain.CurrentP1Wins, Brain.CurrentP2Wins));
        }
    }
}
