// The engine's part at start-up: a fresh program, its data folder, the build settings and scene 0
// (or, as the editor plays an open scene, scene 0's kept objects and then that scene).
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Game
    {
        /// <summary>
        /// Starts the program afresh, as a player launching it, with its data under dataPath; at another
        /// scene than 0, as the editor plays it; cheats ticks TheBrain.CheatsOn, as a test build's scene does.
        /// </summary>
        public static void Start(string dataPath, int scene = 0, bool cheats = false)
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
            SceneManager.BuildSettings[5] = LegacyMenuScene.Build;
            if (scene != 0)
            {
                SceneManager.BuildSettings[0] = PersistentObjects.Build; // the objects scene 0 keeps, made as the splash makes them
                SceneManager.LoadScene(0);
                SceneManager.BuildSettings[0] = SplashScene.Build;
                SceneManager.LoadSceneAsync(scene); // over the first frames, as the splash's load is
            }
            else SceneManager.LoadScene(0);
            TelraVan.TheBrain.control.CheatsOn = cheats;
        }
    }
}
