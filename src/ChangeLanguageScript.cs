using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using MoreMountains.Tools;
using Rewired;

namespace TelraVan
{
    /// <summary>
    /// Sets one TextMeshPro label to the string for the saved language, swapping in a
    /// script-specific font for Mandarin, Korean, Russian and Japanese.
    /// </summary>
    public class ChangeLanguageScript: MonoBehaviour
    {
        public bool PerformInOnEnable = true;
        public TextMeshProUGUI ThisTMP;
        public string English = "";
        public string Spanish = "";
        public string French = "";
        public string German = "";
        public string Italian = "";
        public string Portuguese = "";
        public string Mandarin = "";
        public string Korean = "";
        public string Russian = "";
        public string Japanese = "";
        public string SpecialMouseTextMandarin = "";
        public TMP_FontAsset OriginalFont;
        public bool IsBoldInRomanScript;
        public bool UseOutlinedFont;
        public bool PerformInUpdate;
        public bool AlwaysPeformInUpdate;
        public bool UseMouseText;
        /// <summary>
        /// Holds the language last applied, so Update can tell when the saved choice has changed.
        /// </summary>
        private string ThisLanguage = "English";
        // Use this for initialization
        void Awake ()
        {
            if(ThisTMP == null)
            {
                ThisTMP = this.gameObject.GetComponent<TextMeshProUGUI>();
            }

            if(ThisTMP != null)
            {
                // The font found at wake is kept so the Roman-script languages can switch back to
                // it after a Mandarin, Korean, Russian or Japanese font was applied.
                OriginalFont = ThisTMP.font;
            }
        }

        void OnEnable()
        {
            // Recorded before SetLanguage so an Update in the same frame does not apply the same
            // language again.
            ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
            if(PerformInOnEnable)
            {
                SetLanguage();
            }
        }

        void Update()
        {
            if (PerformInUpdate)
            {
                if (AlwaysPeformInUpdate)
                {
                    // With AlwaysPeformInUpdate the text is reapplied every frame, which keeps the
                    // Mandarin mouse text in step with the controller type.
                    SetLanguage();
                    ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                }
                else
                {
                    // Compares against the saved LanguageType rather than CurrentLanguageEnglish,
                    // so the two must name languages in the same way or this branch fires every
                    // frame.
                    if (ThisLanguage != TheBrain.control.ConvertIntToLanguageStringEnglish(TheBrain.control._dataToSave.LanguageType))
                    {
                        SetLanguage();
                        ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                    }
                }
            }
        }

        private void SetLanguage()
        {
            // With no label found at wake, nothing is changed.
            if (ThisTMP == null)
            {
                return;
            }


            // Cases 0 to 9 map LanguageType to a language; any other value falls through to
            // English with the original font.
            switch (TheBrain.control._dataToSave.LanguageType)
            {
                case 0:
                    ThisTMP.font = OriginalFont;
                    ThisTMP.text = English;
                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 1:
                    ThisTMP.font = OriginalFont;
                    ThisTMP.text = Spanish;
                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 2:
                    ThisTMP.font = OriginalFont;
                    ThisTMP.text = French;
                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 3:
                    ThisTMP.font = OriginalFont;
                    ThisTMP.text = German;
                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 4:
                    ThisTMP.font = OriginalFont;
                    ThisTMP.text = Italian;
                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 5:
                    ThisTMP.font = OriginalFont;
                    ThisTMP.text = Portuguese;
                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 6:
                    // The outlined and plain fonts come from TheBrain.control, not this component,
                    // so they are shared by every label using this script.
                    if (UseOutlinedFont)
                    {
                        ThisTMP.font = TheBrain.control.ChineseOLFont;
                    }
                    else
                    {
                        ThisTMP.font = TheBrain.control.ChineseFont;
                    }
                    // Only Mandarin has a separate mouse string; every other language shows the
                    // same text for all controllers.
                    if (UseMouseText == false)
                    {
                        ThisTMP.text = Mandarin;
                    }
                    else
                    {
                        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                        {
                            ThisTMP.text = SpecialMouseTextMandarin;
                        }
                        else
                        {
                            ThisTMP.text = Mandarin;
                        }
                    }

                    // The IsBoldInRomanScript flag turns bold off for these scripts, and bold is
                    // set again only when a Roman-script language is chosen.
                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Normal; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 7:
                    if (UseOutlinedFont)
                    {
                        ThisTMP.font = TheBrain.control.KoreanOLFont;
                    }
                    else
                    {
                        ThisTMP.font = TheBrain.control.KoreanFont;
                    }
                    ThisTMP.text = Korean;

                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Normal; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 8:
                    if (UseOutlinedFont)
                    {
                        ThisTMP.font = TheBrain.control.RussianOLFont;
                    }
                    else
                    {
                        ThisTMP.font = TheBrain.control.RussianFont;
                    }
                    ThisTMP.text = Russian;

                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Normal; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                case 9:
                    if (UseOutlinedFont)
                    {
                        ThisTMP.font = TheBrain.control.JapaneseOLFont;
                    }
                    else
                    {
                        ThisTMP.font = TheBrain.control.JapaneseFont;
                    }
                    ThisTMP.text = Japanese;

                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Normal; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;
                default:
                    ThisTMP.font = OriginalFont;
                    ThisTMP.text = English;
                    if (IsBoldInRomanScript)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold; //set to normal if just set to Blip mask or just set to "" & make sure the font is set to downloadable
                    }
                    break;

            }
            
        }


        /// <summary>
        /// Returns the string for the saved language without touching the label; Mandarin always
        /// gives Mandarin, never the mouse text.
        /// </summary>
        public String GetCurrentLangString()
        {
            switch (TheBrain.control._dataToSave.LanguageType)
            {
                case 0:
                    return English;
                case 1:
                    return Spanish;
                case 2:
                    return French;
                case 3:
                    return German;
                case 4:
                    return Italian;
                case 5:
                    return Portuguese;
                case 6:
                    return Mandarin;
                case 7:
                    return Korean;
                case 8:
                    return Russian;
                case 9:
                    return Japanese;
                default:
                    return English;
            }
        }


    }
}
