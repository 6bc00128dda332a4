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
            (string button, UnityEngine.GameObject screen)[] buttons =
            {
                ("PlayButton", menu.ShipSelectScreen), ("StatsButton", menu.ProgressPanelGO),
                ("OptionsButton", menu.OptionsPanelGO), ("QuitButton", menu.QuitPanelGO),
            };
            foreach (var (button, screen) in buttons)
            {
                play.Do("click " + button, "frames 30");
                Assert.True(screen.activeSelf, button);
                play.Do("press Cancel", "frames 30");
                Assert.False(screen.activeSelf, button);
                Assert.True(menu.MainMenuScreen.activeSelf, button);
            }
        }
    }
}
