/*
 * Shows one of ten per-language strings in a legacy UI Text, and sets its font and, if asked, its
 * bold style to match the language index saved in TheBrain.control._dataToSave.LanguageType. Awake
 * binds the Text and gives it the plain or outlined Roman font from TheBrain.control before any
 * language is applied. OnEnable and Update both lead to SetLanguage, which reads the saved index
 * and writes font, text and style in that order. ThisLanguage records the last applied language
 * name so Update can skip frames where nothing changed. GetCurrentLangString reads the same
 * mapping without writing anything.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TelraVan
{
    public class TextLanguageChanger : MonoBehaviour
    {
        public bool PerformInOnEnable = true;

        /// <summary>
        /// If left empty, Awake looks for a Text on the same GameObject. If none is found there,
        /// Awake sets no font and SetLanguage returns at once on every call.
        /// </summary>
        public Text ThisText;
        /// <summary>
        /// Any value set in the inspector is replaced in Awake whenever ThisText is found, so it
        /// always ends up as one of the two Roman fonts from TheBrain.control.
        /// </summary>
        public Font OriginalFont;

        /// <summary>
        /// When true, the Roman-script cases (0 to 5 and default) set Bold and cases 6 to 9 set
        /// Normal. When false, SetLanguage never touches fontStyle, so the style set in the scene
        /// stays.
        /// </summary>
        public bool IsBoldInRomanScript;

        /// <summary>
        /// Selects the outlined font in Awake and in cases 6 to 9; cases 0 to 5 and default assign
        /// RomanAlphaFontTx whatever this flag holds.
        /// </summary>
        public bool UseOutlinedFont;


        /// <summary>
        /// The saved index picks among these in declaration order, 0 for English through 9 for
        /// Japanese; English also stands in for any index outside 0 to 9.
        /// </summary>
        [TextArea(1, 3)] public string English = "";
        [TextArea(1, 3)] public string Spanish = "";
        [TextArea(1, 3)] public string French = "";
        [TextArea(1, 3)] public string German = "";
        [TextArea(1, 3)] public string Italian = "";
        [TextArea(1, 3)] public string Portuguese = "";
        [TextArea(1, 3)] public string Mandarin = "";
        [TextArea(1, 3)] public string Korean = "";
        [TextArea(1, 3)] public string Russian = "";
        [TextArea(1, 3)] public string Japanese = "";


        /// <summary>
        /// Language name recorded after each refresh from CurrentLanguageEnglish, then compared in
        /// Update against the name converted from the saved index.
        /// </summary>
        private string ThisLanguage = "English";

        public bool PerformInUpdate;
        /// <summary>
        /// Read only while PerformInUpdate is true; then SetLanguage runs every frame instead of
        /// only when the language name changes.
        /// </summary>
        public bool AlwaysPeformInUpdate;

        private void Awake()
        {
            if (ThisText == null)
            {
                ThisText = this.gameObject.GetComponent<Text>();
            }

            if (ThisText != null)
            {
                if (UseOutlinedFont == false)
                {
                    OriginalFont = TheBrain.control.RomanAlphaFontTx;
                }
                else
                {
                    OriginalFont = TheBrain.control.RomanAlphaOLFontTx;
                }
                
                // Applied right away, so a component whose first refresh has not run yet still
                // draws with the Roman font.
                ThisText.font = OriginalFont;
            }
        }

        private void OnEnable()
        {
            // The language is recorded only when SetLanguage runs, so with PerformInOnEnable off
            // Update still sees a saved language other than English and applies it.
            if (PerformInOnEnable == true)
            {
                ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                SetLanguage();
            }
        }

        void Update()
        {
            if (PerformInUpdate == true)
            {
                if (AlwaysPeformInUpdate == true)
                {
                    SetLanguage();

                    ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                }
                else
                {
                    // ThisLanguage comes from CurrentLanguageEnglish while this side converts the
                    // saved index, so the refresh stops repeating only once both sources give the
                    // same name; until then SetLanguage runs every frame.
                    if (ThisLanguage != TheBrain.control.ConvertIntToLanguageStringEnglish(TheBrain.control._dataToSave.LanguageType))
                    {

                        SetLanguage();

                        ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Reapplies everything for the saved index. With IsBoldInRomanScript true, switching from
        /// a Roman language to cases 6 to 9 and back turns Bold off and then on again.
        /// </summary>
        private void SetLanguage()
        {
            if (ThisText == null)
            {
                return;
            }

            switch (TheBrain.control._dataToSave.LanguageType)
            {
                case 0:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;


                    ThisText.text = English;               // English

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 1:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    ThisText.text = Spanish;               // Spanish

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 2:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    ThisText.text = French;               // French

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 3:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    ThisText.text = German;               // German

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 4:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    ThisText.text = Italian;               // Italian
                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 5:
                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    ThisText.text = Portuguese;               // Portuguese
                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                // Non-Roman scripts each get their own font, outlined when UseOutlinedFont is
                // true, and drop back to Normal so that a Bold left from an earlier Roman language
                // is cleared.
                case 6:

                    if (UseOutlinedFont == true)
                    {
                        ThisText.font = TheBrain.control.ChineseOLFontTx;
                    }
                    else
                    {
                        ThisText.font = TheBrain.control.ChineseFontTx;
                    }

                    ThisText.text = Mandarin;               // Mandarin

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Normal;
                    }
                    break;

                case 7:

                    if (UseOutlinedFont == true)
                    {
                        ThisText.font = TheBrain.control.KoreanOLFontTx;
                    }
                    else
                    {
                        ThisText.font = TheBrain.control.KoreanFontTx;
                    }
                    ThisText.text = Korean;               // Korean

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Normal;
                    }
                    break;

                case 8:

                    if (UseOutlinedFont == true)
                    {
                        ThisText.font = TheBrain.control.RussianOLFontTx;
                    }
                    else
                    {
                        ThisText.font = TheBrain.control.RussianFontTx;
                    }
                    ThisText.text = Russian;               // Russian

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Normal;
                    }
                    break;

                case 9:

                    if (UseOutlinedFont == true)
                    {
                        ThisText.font = TheBrain.control.JapaneseOLFontTx;
                    }
                    else
                    {
                        ThisText.font = TheBrain.control.JapaneseFontTx;
                    }
                    ThisText.text = Japanese;               // Japanese

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Normal;
                    }
                    break;

                // Any index outside 0 to 9, negative ones included, gets the same font, text and
                // style as case 0.
                default:

                    // English Language

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;
                    ThisText.text = English;               // English
                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the field for the saved index with the same mapping and English fallback as
        /// SetLanguage. It touches neither ThisText nor ThisLanguage, so it works even when no Text
        /// was found.
        /// </summary>
        public string GetCurrentLangString()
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
