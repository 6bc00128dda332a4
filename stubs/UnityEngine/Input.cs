// Stand-in for the Unity engine: input state the host sets (filled in below).
namespace UnityEngine
{
    public static class Input
    {
        internal static void EndFrame() { }
    }
}
