// The engine's part at start-up: a fresh program, its data folder, the build settings and scene 0.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Game
    {
        /// <summary>
        /// Starts the program afresh, as a player launching it, with its data under dataPath; cheats
        /// ticks TheBrain.CheatsOn, as a test build's scene does.
        /// </summary>
        public static void Start(string dataPath, bool cheats = false)
        {
            Engine.Reset();
            Input.Reset();
            Directory.CreateDirectory(dataPath);
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Reload();
            Rewired.ReInput.Host.Reset();
            Commands.Reset();
            SceneManager.BuildSettings.Clear();
            SceneManager.BuildSettings[0] = SplashScene.Build;
            SceneManager.BuildSettings[1] = StartMenuScene.Build;
            SceneManager.BuildSettings[2] = LevelScene.ProtectMother;
            SceneManager.BuildSettings[3] = LevelScene.Survival;
            SceneManager.BuildSettings[4] = LevelScene.ToTheDeath;
            SceneManager.LoadScene(0);
            TelraVan.TheBrain.control.CheatsOn = cheats;
        }
    }
}
