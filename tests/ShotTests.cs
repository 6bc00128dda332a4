/*
 * Checks, through the Play harness, what a fired projectile does to enemies. One test checks that
 * a shot kills an enemy, credits the player whose projectile pool fired it, raises the score and
 * leaves the shot inactive. The other checks that a combo group gives one drop when its members
 * are shot in list order and none when the first two are swapped. Both lean on helpers that step
 * frames until an enemy is on screen or a group holder is active.
 */
using System.Linq;
using TelraVan;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShotTests
    {
        /// <summary>
        /// Checks up to 1200 times, stepping one frame after each miss, for the first active child
        /// of the pool whose main sprite renderer is visible. It returns null if none turns up.
        /// </summary>
        static EnemyScript VisibleEnemy(Play play, Transform pool)
        {
            for (int i = 0; i < 1200; i++)
            {
                EnemyScript enemy = pool.Cast<Transform>().Select(t => t.GetComponent<EnemyScript>())
                    .FirstOrDefault(e => e != null && e.gameObject.activeSelf && e.ThisMainSR.isVisible);
                if (enemy != null) return enemy;
                play.Do("frames 1");
            }
            return null;
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        public void AShotDamagesAnEnemyForThePlayerWhosePoolItCameFromAndGoesBack(int player)
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;
            // Both players' cases take their target from EnemyPool1; only the projectile pool
            // differs.
            EnemyScript enemy = VisibleEnemy(play, brain.EnemyPool1);
            // The score is read before firing, so the last assertion needs only a rise, not an
            // exact amount.
            int score = brain.CurrentGameManager.CurrentScore;
            // Player 1 fires from PlayerProjPool and player 2 from Player2ProjPool, aimed at the
            // enemy's movement transform. PlayerWhoKilled must then equal that player number.
            GameObject shot = play.FireAt(player == 1 ? brain.PlayerProjPool : brain.Player2ProjPool, enemy.MovementTransform.position);
            Assert.False(shot.activeSelf);
            Assert.False(enemy.gameObject.activeSelf);
            Assert.Equal(player, enemy.PlayerWhoKilled);
            Assert.True(brain.CurrentGameManager.CurrentScore > score);
        }

        static ComboGroupHolderScript LaunchGroup(Play play)
        {
            // Takes the first inactive holder in EnemyPool4, places it at (0, 2, 0) and activates
            // it. It then steps one frame before reading its ComboGroupHolderScript. First throws
            // if every holder is already active.
            Transform holder = TheBrain.control.EnemyPool4.Cast<Transform>().First(g => !g.gameObject.activeSelf);
            holder.position = new Vector3(0, 2, 0);
            holder.gameObject.SetActive(true);
            play.Do("frames 1");
            return holder.GetComponent<ComboGroupHolderScript>();
        }

        /// <summary>
        /// Counts active children of Level1DropsPool; tests compare it before and after a volley.
        /// </summary>
        static int ActiveDrops() => TheBrain.control.Level1DropsPool.Cast<Transform>().Count(d => d.gameObject.activeSelf);

        [Fact]
        public void AGroupShotInOrderGivesItsDropAndOneShotOutOfOrderGivesNone()
        {
            Play play = new Play().ToMatch();
            TheBrain brain = TheBrain.control;

            ComboGroupHolderScript group = LaunchGroup(play);
            int drops = ActiveDrops();
            // ToList takes a snapshot, so the loop is unaffected if the group's own list changes
            // as members are hit.
            foreach (EnemyScript member in group.EnemyScriptsList.ToList())
                play.FireAt(brain.PlayerProjPool, member.MovementTransform.position);
            play.Do("frames 2");
            Assert.False(group.gameObject.activeSelf);
            Assert.Equal(drops + 1, ActiveDrops());

            group = LaunchGroup(play);
            drops = ActiveDrops();
            var order = group.EnemyScriptsList.ToList();
            (order[0], order[1]) = (order[1], order[0]);
            foreach (EnemyScript member in order)
                play.FireAt(brain.PlayerProjPool, member.MovementTransform.position);
            play.Do("frames 2");
            Assert.False(group.StillGreen);
            Assert.Equal(drops, ActiveDrops());
        }
    }
}
