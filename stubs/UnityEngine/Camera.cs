// Stand-in for the Unity engine: an orthographic camera looking down the z axis, centred on its
// position. Nothing is rendered; it converts between world and screen points.
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
    }

    public class Camera : Behaviour
    {
        float? aspectSet;

        /// <summary>The first enabled camera tagged "MainCamera" on an active object, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go.components)
                    {
                        if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
                    }
                }
                return null;
            }
        }

        /// <summary>The part of the screen drawn to, as fractions of its width and height.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>Width over height of the camera's part of the screen, unless set.</summary>
        public float aspect
        {
            get
            {
                if (aspectSet.HasValue) return aspectSet.Value;
                float h = Screen.height * rect.height;
                return h > 0f ? Screen.width * rect.width / h : 1f;
            }
            set => aspectSet = value;
        }

        // The view's half sizes in world units and its rectangle in screen pixels.
        void View(out float halfW, out float halfH, out float px, out float py, out float pw, out float ph)
        {
            halfH = orthographicSize;
            halfW = orthographicSize * aspect;
            Rect r = rect;
            px = r.x * Screen.width;
            py = r.y * Screen.height;
            pw = r.width * Screen.width;
            ph = r.height * Screen.height;
        }

        /// <summary>Pixels from the screen's bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            View(out float halfW, out float halfH, out float px, out float py, out float pw, out float ph);
            return new Vector3(
                px + (position.x - c.x + halfW) / (2f * halfW) * pw,
                py + (position.y - c.y + halfH) / (2f * halfH) * ph,
                position.z - c.z);
        }

        /// <summary>The world point at the pixel; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            View(out float halfW, out float halfH, out float px, out float py, out float pw, out float ph);
            return new Vector3(
                c.x - halfW + (pw > 0f ? (position.x - px) / pw : 0f) * 2f * halfW,
                c.y - halfH + (ph > 0f ? (position.y - py) / ph : 0f) * 2f * halfH,
                c.z + position.z);
        }

        /// <summary>Whether a box (centre and half sizes) overlaps the camera's view.</summary>
        internal bool Sees(Vector3 centre, float halfX, float halfY)
        {
            Vector3 c = transform.position;
            float halfH = orthographicSize, halfW = orthographicSize * aspect;
            return centre.x + halfX > c.x - halfW && centre.x - halfX < c.x + halfW
                && centre.y + halfY > c.y - halfH && centre.y - halfY < c.y + halfH;
        }
    }
}
