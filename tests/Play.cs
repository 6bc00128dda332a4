// Starts the game from its start in a fresh data folder and plays it through host's commands.
using System.IO;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Play
    {
        public readonly string DataPath;
        public readonly StringWriter Output = new StringWriter();

        public Play(string dataPath = null)
        {
            DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "tests-" + Path.GetRandomFileName());
            Debug.Sink = line => Output.WriteLine(line);
            Game.Start(DataPath);
        }

        /// <summary>Runs typed commands, as a player types them; returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            StringWriter output = new StringWriter();
            foreach (string command in commands) Commands.Run(command, output);
            Output.Write(output.ToString());
            return output.ToString();
        }

        public T Find<T>(string name = null) where T : Component
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                T c = go.GetComponent<T>();
                if (c != null && (name == null || go.name == name)) return c;
            }
            return null;
        }
    }
}
