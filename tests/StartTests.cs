/*
 * Follows the splash image's alpha and the loading bar's fill over time. It expects a fade in, a
 * hold at full alpha, a fade out, a full bar, and then build scene 1 as the active scene.
 */
using TelraVan;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void SplashFadesInStaysFadesOutAndLoadsTheStartMenu()
        {
            Play play = new Play();
            Image image = play.Find<SplashScreenScript>().MainImage;
            Image bar = play.Find<SplashScreenScript>().LoadingProgressBarImage;
            play.Do("frames 30");
            // Thirty frames in, alpha must be mid-fade, between 0.4 and 0.6.
            Assert.InRange(image.color.a, 0.4f, 0.6f);
            play.Do("seconds 1");
            Assert.True(image.color.a >= 1f);
            play.Do("seconds 1.5");
            Assert.True(image.color.a >= 1f);
            float maxFill = 0;
            bool fadedOut = false;
            // Steps at most 400 frames while scene 0 stays active. It records whether alpha ever
            // hit zero and the largest fill seen, since the scene may change before the final
            // values can be read.
            for (int i = 0; i < 400 && SceneManager.GetActiveScene().buildIndex == 0; i++)
            {
                play.Do("frames 1");
                fadedOut |= image.color.a <= 0f;
                maxFill = Mathf.Max(maxFill, bar.fillAmount);
            }
            Assert.True(fadedOut);
            // The precision argument 2 compares to two decimals, so a peak of 0.996 passes.
            Assert.Equal(1f, maxFill, 2);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }
    }
}
