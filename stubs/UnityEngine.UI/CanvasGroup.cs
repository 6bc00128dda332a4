// Stand-in for the Unity engine: a canvas group's alpha (nothing is drawn; the value is kept).
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
