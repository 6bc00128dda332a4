// Stand-in for the Unity engine: contacts between colliders' boxes (filled in below).
namespace UnityEngine
{
    public static class Physics2D
    {
        internal static void Contacts() { }
    }
}
