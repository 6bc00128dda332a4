/*
 * Plays a fresh run from the language screen through the start menu, ship select and the loading
 * panel into a match. It then checks that steering with thrust turns and moves the ship, and that
 * firing spends ammo and wakes a shot in the player projectile pool.
 */
using System.Linq;
using TelraVan;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class PlayTests
    {
        [Fact]
        public void FromTheStartIntoAMatchTheShipTurnsFliesAndShoots()
        {
            Play play = new Play();
            string screen = play.Do("frames 600", "screen");
            Assert.Contains("panel LanguageScreen", screen);
            screen = play.Do("press Select", "frames 30", "screen");
            Assert.DoesNotContain("panel LanguageScreen", screen);
            Assert.Contains("selected PlayButton", screen);
            Assert.Contains("panel ShipSelectScreen", play.Do("press Select", "frames 60", "screen"));
            screen = play.Do("click P1ReadyButton", "seconds 8", "screen");
            // Eight seconds after Ready, the match scene (build index 2) is already active while
            // its loading panel waits for Select.
            Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
            Assert.Contains("panel LoadingInfoPanel", screen);
            play.Do("press Select", "seconds 1");
            Assert.False(TheBrain.control.LoadingScreenUIGO.activeSelf);

            Transform ship = TheBrain.control.P1ShipSelector.PlayerShipList[TheBrain.control.P1Ship].transform;
            Vector3 position = ship.position;
            float angle = ship.eulerAngles.z;
            // Half a second of thrust while turning must change both the z angle and the position
            // read before it.
            play.Do("axis Horizontal 1", "hold Accelerate", "seconds 0.5", "release Accelerate", "axis Horizontal 0");
            Assert.NotEqual(angle, ship.eulerAngles.z);
            Assert.NotEqual(position, ship.position);

            int ammo = TheBrain.control.CurrentP1Ammo;
            play.Do("press Shoot");
            Assert.True(TheBrain.control.CurrentP1Ammo < ammo);
            Assert.Contains(TheBrain.control.PlayerProjPool.Cast<Transform>(), shot => shot.gameObject.activeSelf);
        }
    }
}
