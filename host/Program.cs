// The start: chooses the data folder, registers the build settings, loads scene 0 and runs
// frames while it reads typed commands from standard input.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            bool cheats = Array.IndexOf(args, "--cheats") >= 0;
            string dataPath = args.Length > 0 && args[0] != "--cheats" ? args[0] : Path.Combine(AppContext.BaseDirectory, "Data");
            Game.Start(dataPath, cheats);
            string line;
            while (!UnityEngine.Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
            {
                if (!Commands.Run(line, Console.Out)) break;
            }
            return 0;
        }
    }
}
