/*
 * Sets a text size on a TextMeshPro label from the current screen width, using one of three width
 * bands: under 1920, 1920 to 2999, and 3000 or more. The size chosen is written either to the
 * fixed font size or to the auto-size maximum. OnEnable applies it once, and Update applies it
 * again every frame while ResizeOnUpdate is set. A band whose size is 0 is skipped, so the label
 * keeps whatever size it already had at that width.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using MoreMountains.Tools;
using Rewired;

namespace TelraVan
{
    /// <summary>
    /// Screen.width is an int, so the three conditions never overlap and at most one band writes
    /// per call; for example, a width of 2560 only matches the middle band.
    /// </summary>
    public class ChangeMaxTextSizeScript : MonoBehaviour
    {
        public TextMeshProUGUI TMP;
        /// <summary>
        /// When true, the band size replaces fontSize; when false, it caps fontSizeMax, which only
        /// limits auto-sized text.
        /// </summary>
        public bool ChangeTextSizeOnly;
        /// <summary>
        /// Each of the three band sizes treats 0 as "leave unchanged" rather than as a size.
        /// </summary>
        public float LessThan1920TextSize;
        public float LessThan3000TextSize;
        public float Over2999TextSize;
        public bool ResizeOnUpdate = true; //only for when previosuly have been 0 and can now be different - otherwise that check will mean the changed size isn't used - perhaps an issue with OnEnable timings/Frame countdorwn as if no change, it's fine - of course if tried again, doesn't need updating

        private void Awake()
        {
            // Falls back to a TextMeshProUGUI on the same object when none was assigned in the
            // inspector.
            if (TMP == null)
            {
                TMP = this.gameObject.GetComponent<TextMeshProUGUI>();
            }            
        }

        private void OnEnable()
        {
            if (Screen.width < 1920 && LessThan1920TextSize != 0)
            {
                if (ChangeTextSizeOnly)
                {
                    TMP.fontSize = LessThan1920TextSize;
                }
                else
                {
                    TMP.fontSizeMax = LessThan1920TextSize;
                }
            }
            if (Screen.width < 3000 && Screen.width >= 1920 && LessThan3000TextSize != 0)
            {
                if (ChangeTextSizeOnly)
                {
                    TMP.fontSize = LessThan3000TextSize;
                }
                else
                {
                    TMP.fontSizeMax = LessThan3000TextSize;
                }
            }
            // "> 2999" is the same as ">= 3000" for an integer width.
            if (Screen.width > 2999 && Over2999TextSize != 0)
            {
                if (ChangeTextSizeOnly)
                {
                    TMP.fontSize = Over2999TextSize;
                }
                else
                {
                    TMP.fontSizeMax = Over2999TextSize;
                }
            }
        }

        void Update()
        {
            // Repeats the OnEnable band logic each frame, so the size follows later resolution
            // changes.
            if (ResizeOnUpdate)
            {
                if (Screen.width < 1920 && LessThan1920TextSize != 0)
                {
                    if (ChangeTextSizeOnly)
                    {
                        TMP.fontSize = LessThan1920TextSize;
                    }
                    else
                    {
                        TMP.fontSizeMax = LessThan1920TextSize;
                    }
                }
                if (Screen.width < 3000 && Screen.width >= 1920 && LessThan3000TextSize != 0)
                {
                    if (ChangeTextSizeOnly)
                    {
                        TMP.fontSize = LessThan3000TextSize;
                    }
                    else
                    {
                        TMP.fontSizeMax = LessThan3000TextSize;
                    }
                }
                if (Screen.width > 2999 && Over2999TextSize != 0)
                {
                    if (ChangeTextSizeOnly)
                    {
                        TMP.fontSize = Over2999TextSize;
                    }
                    else
                    {
                        TMP.fontSizeMax = Over2999TextSize;
                    }
                }
            }
        }
    }
}
