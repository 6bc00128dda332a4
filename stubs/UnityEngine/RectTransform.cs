// Stand-in for the Unity engine: the transform of a UI element. It places like a Transform; a UI
// layout is not worked out, as nothing is drawn.
namespace UnityEngine
{
    public class RectTransform : Transform { }
}
