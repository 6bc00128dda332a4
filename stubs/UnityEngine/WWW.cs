// Stand-in for the Unity engine: the old web class, of which the scripts use only URL escaping.
using System;

namespace UnityEngine
{
    public static class WWW
    {
        /// <summary>Escapes a string for use in a URL.</summary>
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }
}

namespace UnityEngine.Networking
{
    // The scripts name this namespace in a `using` and use nothing from it; a namespace needs a
    // type to exist, so it holds this internal placeholder.
    internal static class NamespacePlaceholder { }
}
