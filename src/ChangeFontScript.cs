/*
 * Switches a TextMeshPro label's font to suit the saved language code. Codes 0 to 5 and any
 * unknown code keep the font the label had in Awake. Codes 6 to 9 take the Mandarin, Korean,
 * Russian or Japanese font held by TheBrain.control, outlined or plain according to
 * UseOutlinedFont. When IsBoldInRomanScript is set, Bold is applied for the first group and
 * cleared for the second. The font can be applied on enable and, optionally, again from Update
 * whenever the language name changes.
 */
using UnityEngine;
using TMPro;

namespace TelraVan
{  
    public class ChangeFontScript : MonoBehaviour
    {
        public TextMeshProUGUI ThisTMP;
        public TMP_FontAsset OriginalFont;
        /// <summary>
        /// Only when this is set does SetFont touch fontStyle; otherwise the label keeps its own
        /// style.
        /// </summary>
        public bool IsBoldInRomanScript;
        public bool UseOutlinedFont;
        public bool PerformInUpdate;
        public bool PerformInOnEnable = true;
        /// <summary>
        /// Name of the language last applied; Update compares it each frame when PerformInUpdate is
        /// on.
        /// </summary>
        private string ThisLanguage = "English";

        private void Awake()
        {
            if(ThisTMP == null)
            {
                ThisTMP = gameObject.GetComponent<TextMeshProUGUI>();
            }
            if(ThisTMP != null)
            {
                // Captured before any SetFont call, so switching back to codes 0 to 5 restores the
                // font the component started with.
                OriginalFont = ThisTMP.font;
            }
        }
        private void OnEnable()
        {
            // Recorded even when PerformInOnEnable is off, so Update reacts only to changes made
            // after enabling.
            ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
            if(PerformInOnEnable)
            {
                SetFont();
            }
        }
        private void Update()
        {
            // The name compared here is built from the saved code, while the stored name comes
            // from CurrentLanguageEnglish; the two must produce the same text, or SetFont runs
            // every frame.
            if(PerformInUpdate == true && ThisLanguage != TheBrain.control.ConvertIntToLanguageStringEnglish(TheBrain.control._dataToSave.LanguageType))
            {
                SetFont();
                ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
            }
        }
        void SetFont()
        {
            if(ThisTMP == null)
            {
                // Without a TextMeshProUGUI in the field or on the object, nothing is changed.
                return;
            }
            switch(TheBrain.control._dataToSave.LanguageType)
            {
                case 0: //English
                    // Each case from 0 to 5 restores OriginalFont and reapplies Bold, undoing an
                    // earlier switch to one of the fonts in cases 6 to 9.
                    ThisTMP.font = OriginalFont;
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold;
                    }
                    break;
                case 1: //Spainish
                    ThisTMP.font = OriginalFont;
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold;
                    }
                    break;
                case 2: //French
                    ThisTMP.font = OriginalFont;
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold;
                    }
                    break;
                case 3: //German
                    ThisTMP.font = OriginalFont;
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold;
                    }
                    break;
                case 4: //Italian
                    ThisTMP.font = OriginalFont;
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold;
                    }
                    break;
                case 5: //Portuguese
                    ThisTMP.font = OriginalFont;
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold;
                    }
                    break;
                case 6: //Mandarin
                    // The outlined and plain variants are separate font assets on
                    // TheBrain.control.
                    if(UseOutlinedFont)
                    {
                        ThisTMP.font = TheBrain.control.ChineseOLFont;
                    }
                    else
                    {
                        ThisTMP.font = TheBrain.control.ChineseFont;
                    }
                    if(IsBoldInRomanScript == true)
                    {
                        // Bold is cleared for this font and comes back only when a case from 0 to
                        // 5 or the default runs.
                        ThisTMP.fontStyle = FontStyles.Normal;
                    }
                    break;
                case 7: //Korean
                    if(UseOutlinedFont)
                    {
                        ThisTMP.font = TheBrain.control.KoreanOLFont;
                    }
                    else
                    {
                        ThisTMP.font = TheBrain.control.KoreanFont;
                    }
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Normal;
                    }
                    break;
                case 8: //Russian
                    if(UseOutlinedFont)
                    {
                        ThisTMP.font = TheBrain.control.RussianOLFont;
                    }
                    else
                    {
                        ThisTMP.font = TheBrain.control.RussianFont;
                    }
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Normal;
                    }
                    break;
                case 9: //Japanese
                    if(UseOutlinedFont)
                    {
                        ThisTMP.font = TheBrain.control.JapaneseOLFont;
                    }
                    else
                    {
                        ThisTMP.font = TheBrain.control.JapaneseFont;
                    }
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Normal;
                    }
                    break;
                default:
                    // Unknown codes get the same handling as English.
                    ThisTMP.font = OriginalFont;
                    if(IsBoldInRomanScript == true)
                    {
                        ThisTMP.fontStyle = FontStyles.Bold;
                    }
                    break;
            }
        }
    }
}
