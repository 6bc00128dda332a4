// Starts the game from its start (or at a scene, as host's --scene) in a fresh data folder and
// plays it through host's commands.
using System.IO;
using System.Linq;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Play
    {
        public readonly string DataPath;
        public readonly StringWriter Output = new StringWriter();

        public Play(string dataPath = null, int scene = 0, bool cheats = false)
        {
            DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "tests-" + Path.GetRandomFileName());
            Debug.Sink = line => Output.WriteLine(line);
            Game.Start(DataPath, scene, cheats);
        }

        /// <summary>Runs typed commands, as a player types them; returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            StringWriter output = new StringWriter();
            foreach (string command in commands) Commands.Run(command, output);
            Output.Write(output.ToString());
            return output.ToString();
        }

        /// <summary>From the start to the start menu, choosing the first flag on a first run.</summary>
        public Play ToStartMenu()
        {
            Do("frames 600");
            if (Find<TelraVan.BasicMenuScript>().LanguageScreen.activeSelf) Do("press Select", "frames 30");
            return this;
        }

        /// <summary>From the start menu: Play, the first ship and mode, Ready, the level, and Select to start.</summary>
        public Play ToMatch()
        {
            ToStartMenu();
            Do("press Select", "frames 60", "click P1ReadyButton", "seconds 8", "press Select", "seconds 1");
            return this;
        }

        /// <summary>A tap of a menu stick: pushed for one frame, then let go long enough for the menu to take the next.</summary>
        public static string[] Nudge(string axis, int way, int player = 1) =>
            new[] { $"axis {axis} {way} {player}", "frames 1", $"axis {axis} 0 {player}", "frames 25" };

        /// <summary>A player's shot from that pool, as the ship launches it, where it hits.</summary>
        public GameObject FireAt(Transform pool, Vector3 at)
        {
            GameObject shot = pool.Cast<Transform>().First(s => !s.gameObject.activeSelf).gameObject;
            shot.transform.position = at;
            shot.SetActive(true);
            Do("frames 2");
            return shot;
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
