// Stand-in for the Unity engine: renderers, materials, sprites, textures and fonts. Nothing is
// drawn: each holds what is set on it, and a renderer is visible while its box is in view.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        /// <summary>A blank material, for placeholders.</summary>
        public Material() { }
    }

    public class Renderer : Component
    {
        /// <summary>Host-facing: the size of what is drawn in local units (the builder sets it), scaled by transform.lossyScale.</summary>
        public Vector2 size = new Vector2(1f, 1f);

        public Material material { get; set; }

        /// <summary>
        /// True while the object is active and its box (size around the position) overlaps the main
        /// camera's view; with no main camera, true while the object is active.
        /// </summary>
        public bool isVisible
        {
            get
            {
                if (destroyed || !gameObject.activeInHierarchy) return false;
                Camera cam = Camera.main;
                if (cam == null) return true;
                Vector3 s = transform.lossyScale;
                return cam.Sees(transform.position, Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f);
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
    }

    public class Sprite : Object
    {
        /// <summary>A blank sprite, for placeholders.</summary>
        public Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot };

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] raw;

        /// <summary>A blank 1x1 texture, for placeholders.</summary>
        public Texture2D() : this(1, 1, TextureFormat.RGBA32, false) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            raw = new byte[width * height * BytesPerPixel(textureFormat)];
        }

        public TextureFormat format { get; }

        /// <summary>Host-facing: whether Apply has run since the pixels were last loaded.</summary>
        public bool applied { get; private set; }

        /// <summary>Fills the pixels from raw bytes in the texture's format; too few bytes is an error.</summary>
        public void LoadRawTextureData(byte[] data)
        {
            if (data == null || data.Length < raw.Length)
                throw new ArgumentException("LoadRawTextureData: not enough data provided (will result in overread).");
            Array.Copy(data, raw, raw.Length);
            applied = false;
        }

        public void Apply() => applied = true;

        /// <summary>Host-facing: a copy of the pixel bytes.</summary>
        public byte[] GetRawTextureData() => (byte[])raw.Clone();

        static int BytesPerPixel(TextureFormat f) => f switch
        {
            TextureFormat.Alpha8 => 1,
            TextureFormat.ARGB4444 => 2,
            TextureFormat.RGB24 => 3,
            _ => 4,
        };
    }

    public class Font : Object
    {
        /// <summary>A blank font, for placeholders.</summary>
        public Font() { }

        public Font(string name)
        {
            this.name = name;
        }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
}
