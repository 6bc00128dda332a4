// The start: chooses the data folder, registers the build settings, loads scene 0 (or `--scene N`)
// and runs frames while it reads typed commands from standard input.
using System;
using System.IO;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataPath = args.Length > 0 && !args[0].StartsWith("--") ? args[0] : Path.Combine(AppContext.BaseDirectory, "Data");
            int scene = Array.IndexOf(args, "--scene");
            Game.Start(dataPath, scene >= 0 ? int.Parse(args[scene + 1]) : 0, Array.IndexOf(args, "--cheats") >= 0);
            string line;
            while (!UnityEngine.Engine.QuitRequested && (line = Console.In.ReadLine()) != null)
            {
                if (!Commands.Run(line, Console.Out)) break;
            }
            return 0;
        }
    }
}
