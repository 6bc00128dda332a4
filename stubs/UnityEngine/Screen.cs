// Stand-in for the Unity engine: the screen, displays, quality settings and the cursor. Nothing is
// drawn; each holds what is set, and the host chooses the screen's size and modes.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static class Screen
    {
        static Resolution[] modes =
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;

        /// <summary>
        /// The modes the display supports, smallest first (a copy, as the engine gives). The host
        /// may set its own list.
        /// </summary>
        public static Resolution[] resolutions
        {
            get => (Resolution[])modes.Clone();
            set => modes = (Resolution[])value.Clone();
        }

        /// <summary>Sets the screen's size and full-screen mode (the host also uses it to choose the size).</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public class Display
    {
        Display() { }

        /// <summary>The connected displays, the main one first; the host sets how many with SetCount.</summary>
        public static Display[] displays = { new Display() };

        /// <summary>Host-facing: makes the number of connected displays count (at least one).</summary>
        public static void SetCount(int count)
        {
            Display[] list = new Display[count < 1 ? 1 : count];
            for (int i = 0; i < list.Length; i++) list[i] = i < displays.Length ? displays[i] : new Display();
            displays = list;
        }
    }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;

        /// <summary>Host-facing: the texture the cursor was last set to (null: the system arrow).</summary>
        public static Texture2D texture { get; private set; }

        /// <summary>Host-facing: the hot spot given with it.</summary>
        public static Vector2 hotspot { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
        }
    }
}
