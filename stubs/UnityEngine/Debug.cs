// Stand-in for the Unity engine: log lines go to standard output (or to whatever the host sets).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where log lines go; the host may replace it.</summary>
        public static Action<string> Sink = Console.WriteLine;

        public static void Log(object message) => Sink(message?.ToString() ?? "Null");
        public static void LogError(object message) => Sink("Error: " + message);
    }
}
