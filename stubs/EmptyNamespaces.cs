// Stand-in for two outside libraries the scripts only name in a `using` and never call: the
// MasterAudio sound package and the standard image effects. A namespace needs at least one type
// to exist, so each holds an internal placeholder.
namespace DarkTonic.MasterAudio
{
    // Placeholder: keeps the namespace in existence; nothing of MasterAudio is used.
    internal static class NamespacePlaceholder { }
}

namespace UnityStandardAssets.ImageEffects
{
    // Placeholder: keeps the namespace in existence; no image effect is used.
    internal static class NamespacePlaceholder { }
}
