/*
 * Drives the start menu through Play commands. The first test clicks each of four buttons, checks
 * its panel is open, then presses Cancel and checks the panel is closed and the main screen shown
 * again. The second test reads the text from the "screen" command for greeting sound, menu music,
 * cursor state, pad light colour and a toggle's state.
 */
using System;
using TelraVan;
using Xunit;

namespace Tests
{
    public class StartMenuTests
    {
        [Fact]
        public void EachStartMenuButtonOpensItsScreenAndCancelClosesIt()
        {
            Play play = new Play().ToStartMenu();
            BasicMenuScript menu = play.Find<BasicMenuScript>();
            Assert.Null(play.Find<MainMenuControllerScript>()); // the legacy menu is scene 5's
            (string button, UnityEngine.GameObject screen)[] buttons =
            {
                ("PlayButton", menu.ShipSelectScreen), ("StatsButton", menu.ProgressPanelGO),
                ("OptionsButton", menu.OptionsPanelGO), ("QuitButton", menu.QuitPanelGO),
            };
            // Each pass waits 30 frames after the click and after Cancel. The button name is the
            // assertion message, so a failure says which button broke.
            foreach (var (button, screen) in buttons)
            {
                play.Do("click " + button, "frames 30");
                Assert.True(screen.activeSelf, button);
                play.Do("press Cancel", "frames 30");
                Assert.False(screen.activeSelf, button);
                Assert.True(menu.MainMenuScreen.activeSelf, button);
            }
        }

        [Fact]
        public void ScreenPrintsWhatAPlayerHearsAndSeesBesidesTheTexts()
        {
            Play play = new Play().ToStartMenu();
            string menu = play.Do("screen");
            // Exactly one line may start with "sound " and mention TelraVanVoice.
            Assert.Single(menu.Split('\n'), line => line.StartsWith("sound ") && line.Contains("TelraVanVoice")); // the greeting, once
            Assert.Contains("music MenuMusic 0.30", menu);
            Assert.DoesNotContain("sound ", play.Do("frames 5", "screen")); // only what started since the last screen
            Assert.Contains("cursor shown", play.Do("mouse 300 300", "frames 2", "screen"));
            // Plugs in a ds4 pad, holds UIVertical at -1 for one frame, releases it and waits 25
            // frames. The dump must then report the cursor hidden.
            string pad = play.Do("pad plug ds4", "axis UIVertical -1 1 pad", "frames 1", "axis UIVertical 0 1 pad", "frames 25", "screen");
            UnityEngine.Color light = TheBrain.control.PlayerOneColour;
            Assert.Contains("cursor hidden", pad);
            // The expected light line is PlayerOneColour formatted to two decimals with invariant
            // culture, so (1, 0.5, 0) gives "light 1.00 0.50 0.00" whatever the machine's locale.
            Assert.Contains(FormattableString.Invariant($"light {light.r:0.00} {light.g:0.00} {light.b:0.00}"), pad);
            // Opens options and clicks the vibration toggle once; the dump must then show it off.
            Assert.Contains("toggle OptionsGenVibrationToggle off", play.Do("click OptionsButton", "frames 30", "click OptionsGenVibrationToggle", "frames 10", "screen"));
        }
    }
}
