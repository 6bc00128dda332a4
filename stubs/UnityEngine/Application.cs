// Stand-in for the Unity engine: the application's data folder, frame rate, opened links and quit.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
        static bool dataPathMade;

        /// <summary>
        /// The folder kept between runs, made if missing. The host chooses it (by default a folder
        /// beside the program); setting it makes PlayerPrefs read their file from the new folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (!dataPathMade)
                {
                    Directory.CreateDirectory(dataPath);
                    dataPathMade = true;
                }
                return dataPath;
            }
            set
            {
                dataPath = value;
                dataPathMade = false;
                PlayerPrefs.Reload();
            }
        }

        /// <summary>The frame rate asked for; -1 is the platform's default. Only kept: the host sets the frame step.</summary>
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Every address OpenURL was given, in order; nothing is opened.</summary>
        public static readonly List<string> OpenedURLs = new List<string>();

        public static void OpenURL(string url) => OpenedURLs.Add(url);

        /// <summary>Asks the program to end: the host stops running frames.</summary>
        public static void Quit() => Engine.QuitRequested = true;
    }
}
