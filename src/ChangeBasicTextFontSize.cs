/*
 * Chooses a text size for a UI Text from the current screen width, using three width bands: under
 * 1920, 1920 to 2999 and 3000 or more. The size is applied once on enable, and then every frame
 * while ResizeOnUpdate is on.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{
    /// <summary>
    /// Either sets fontSize directly or, when ChangeTextSizeOnly is false, sets resizeTextMaxSize,
    /// the upper bound used by Best Fit.
    /// </summary>
    public class ChangeBasicTextFontSize : MonoBehaviour
    {
        public Text ThisText;
        public bool ResizeOnUpdate = true;
        public bool ChangeTextSizeOnly;

        /// <summary>
        /// One size per width band. A value of 0 means that band leaves the text as it is.
        /// </summary>
        public int LessThan1920TextSize;
        public int LessThan3000TextSize;
        public int Over2999TextSize;

        void Awake()
        {
            // An explicitly assigned Text wins; otherwise the Text on this GameObject is used.
            if(ThisText == null)
            {
                ThisText = gameObject.GetComponent<Text>();
            }
        }

        void OnEnable()
        {
            // The three band checks cannot overlap, so only one size is applied; for example, a
            // width of 2560 falls in the middle band and gets LessThan3000TextSize.
            if (Screen.width < 1920)
            {
                if (LessThan1920TextSize != 0)
                {
                    if (ChangeTextSizeOnly)
                    {
                        ThisText.fontSize = LessThan1920TextSize;
                    }
                    else
                    {
                        ThisText.resizeTextMaxSize = LessThan1920TextSize;
                    }

                }
            }
            if (Screen.width < 3000 && Screen.width >= 1920)
            {
                if (LessThan3000TextSize != 0)
                {
                    if (ChangeTextSizeOnly)
                    {
                        ThisText.fontSize = LessThan3000TextSize;
                    }
                    else
                    {
                        ThisText.resizeTextMaxSize = LessThan3000TextSize;
                    }

                }
            }

            if (Screen.width > 2999)
            {
                if (Over2999TextSize != 0)
                {
                    if (ChangeTextSizeOnly)
                    {
                        ThisText.fontSize = Over2999TextSize;
                    }
                    else
                    {
                        ThisText.resizeTextMaxSize = Over2999TextSize;
                    }
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            // The same band logic as OnEnable, repeated each frame so a change of resolution is
            // picked up while the text is active.
            if (ResizeOnUpdate)
            {
                if (Screen.width < 1920)
                {
                    if (LessThan1920TextSize != 0)
                    {
                        if (ChangeTextSizeOnly)
                        {
                            ThisText.fontSize = LessThan1920TextSize;
                        }
                        else
                        {
                            ThisText.resizeTextMaxSize = LessThan1920TextSize;
                        }
                    }
                }

                if (Screen.width < 3000 && Screen.width >= 1920)
                {
                    if (LessThan3000TextSize != 0)
                    {
                        if (ChangeTextSizeOnly)
                        {
                            ThisText.fontSize = LessThan3000TextSize;
                        }
                        else
                        {
                            ThisText.resizeTextMaxSize = LessThan3000TextSize;
                        }
                    }
                }

                if (Screen.width > 2999)
                {
                    if (Over2999TextSize != 0)
                    {
                        if (ChangeTextSizeOnly)
                        {
                            ThisText.fontSize = Over2999TextSize;
                        }
                        else
                        {
                            ThisText.resizeTextMaxSize = Over2999TextSize;
                        }
                    }
                }
            }
        }
    }
}
