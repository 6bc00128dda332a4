// Stand-in for TextMeshPro: text components and font assets. Nothing is drawn; each text holds
// what is set on it (text, colour, font, style, sizes), so what a player would see can be read off.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1
    }

    /// <summary>A font asset; only its name tells one from another.</summary>
    public class TMP_FontAsset : UnityEngine.Object { }

    public class TMP_Text : Graphic
    {
        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public FontStyles fontStyle { get; set; } = FontStyles.Normal;
        public float fontSize { get; set; } = 36f;
        public float fontSizeMax { get; set; } = 72f;
    }

    public class TextMeshProUGUI : TMP_Text { }
}
