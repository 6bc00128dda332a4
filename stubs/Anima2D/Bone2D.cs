// Stand-in for the Anima2D skeletal animation library: a bone is a component with a colour.
using UnityEngine;

namespace Anima2D
{
    public class Bone2D : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
