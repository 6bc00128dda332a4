/*
 * Switches a label between a TextMeshPro object and a legacy Text object according to
 * TheBrain.control._dataToSave.LanguageType. Values 6 to 9 load script-specific fonts from
 * TheBrain.control into both components and show the Text. Every other value restores the TMP font
 * recorded in Awake and shows the TMP. Awake records the original fonts first. OnEnable then
 * caches the language name and, if PerformInOnEnable is set, applies SetFont. Update can re-apply
 * SetFont whenever the cached name stops matching the saved language.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TelraVan{
	public class ChangeFontFullScript : MonoBehaviour {
	
	    /// <summary>
	    /// SetFont returns without doing anything when this is null.
	    /// </summary>
	    public TextMeshProUGUI ThisTMP;
	    /// <summary>
	    /// Overwritten in Awake from ThisTMP.font, so any value set in the inspector is replaced
	    /// whenever ThisTMP is assigned.
	    /// </summary>
	    public TMP_FontAsset OriginaTMPFont;
	    public Font OriginalTextFont;
	    /// <summary>
	    /// Every SetFont branch toggles or assigns this object, so it must be set whenever ThisTMP
	    /// is set.
	    /// </summary>
	    public Text ThisText;
	    /// <summary>
	    /// When true, Roman-script cases make the TMP bold and cases 6 to 9 set it back to Normal.
	    /// When false, fontStyle is never changed.
	    /// </summary>
	    public bool IsBoldInRomanScript;
	    /// <summary>
	    /// Language name from the last font application, which Update compares against. The initial
	    /// value is replaced in OnEnable.
	    /// </summary>
	    string ThisLanguage = "English";
	
	    /// <summary>
	    /// Chooses the outlined font variants (the OL fields) over the plain ones for languages 6
	    /// to 9.
	    /// </summary>
	    public bool UseOutlinedFont;
	    public bool PerformInOnEnable = true;
	    /// <summary>
	    /// Per-frame language polling. This lets a label that stays enabled react when the language
	    /// setting changes.
	    /// </summary>
	    public bool PerformInUpdate;
	    
	    /// <summary>
	    /// A missing reference only logs an error and the component keeps running, so fix the scene
	    /// setup rather than relying on these checks.
	    /// </summary>
	    void Awake () {
	        if (ThisTMP != null) {
	            OriginaTMPFont = ThisTMP.font;
	        } else {
	            Debug.LogError(this.gameObject.name + "'s ChangeFontFullScript has no ThisTMP set!");
	        }
	
	        if (ThisText != null) {
	            OriginalTextFont = ThisText.font;
	        } else {
	            Debug.LogError(this.gameObject.name + "'s ChangeFontFullScript has no ThisText set!");
	        }
	    }
	
	    private void OnEnable() {
	        // Cached before SetFont so that Update sees no difference and does not apply the same
	        // font again on the next frame.
	        ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
	        if (PerformInOnEnable) {
	            SetFont();
	        }
	    }
	
	    // Update is called once per frame
	    void Update () {
	        if (PerformInUpdate) {
	            // The converted string must equal CurrentLanguageEnglish's text for an unchanged
	            // language, otherwise SetFont runs every frame. Example: LanguageType changes from
	            // 0 to 7 while enabled; the strings differ, so the Korean font is applied and the
	            // cache updated.
	            if (ThisLanguage != TheBrain.control.ConvertIntToLanguageStringEnglish(TheBrain.control._dataToSave.LanguageType)) {
	                SetFont();
	                // Updated after SetFont so the next frame compares against the language just
	                // applied.
	                ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
	            }
	        }
	    }
	
	    /// <summary>
	    /// The language choice must already be stored in _dataToSave.LanguageType, because that is
	    /// the only input read here.
	    /// </summary>
	    void SetFont() {
	        if (ThisTMP == null) {
	            return;
	        }
	
	        switch (TheBrain.control._dataToSave.LanguageType) {
	            // Cases 0 to 5 and the default case share one body: restore the font recorded in
	            // Awake, apply bold if flagged, show the TMP and hide the Text.
	            case 0:
	                {
	                    ThisTMP.font = OriginaTMPFont; // English
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Bold;
	                    }
	                    // Only one of the two objects stays active after any branch, so the label
	                    // is never drawn twice.
	                    ThisTMP.gameObject.SetActive(true);
	                    ThisText.gameObject.SetActive(false);
	                    break;
	                }
	            case 1:
	                {
	                    ThisTMP.font = OriginaTMPFont;
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Bold;
	                    }
	                    ThisTMP.gameObject.SetActive(true);
	                    ThisText.gameObject.SetActive(false);
	                    break;
	                }
	            case 2:
	                {
	                    ThisTMP.font = OriginaTMPFont;
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Bold;
	                    }
	                    ThisTMP.gameObject.SetActive(true);
	                    ThisText.gameObject.SetActive(false);
	                    break;
	                }
	            case 3:
	                {
	                    ThisTMP.font = OriginaTMPFont;
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Bold;
	                    }
	                    ThisTMP.gameObject.SetActive(true);
	                    ThisText.gameObject.SetActive(false);
	                    break;
	                }
	            case 4:
	                {
	                    ThisTMP.font = OriginaTMPFont;
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Bold;
	                    }
	                    ThisTMP.gameObject.SetActive(true);
	                    ThisText.gameObject.SetActive(false);
	                    break;
	                }
	            case 5:
	                {
	                    ThisTMP.font = OriginaTMPFont;
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Bold;
	                    } 
	                    ThisTMP.gameObject.SetActive(true);
	                    ThisText.gameObject.SetActive(false);
	                    break;
	                }
	            case 6:
	                {
	                    // Example: UseOutlinedFont true with LanguageType 6 puts ChineseOLFont on
	                    // the TMP and ChineseOLFontTx on the Text. The TMP is then hidden, so the
	                    // Text version is what appears.
	                    if (UseOutlinedFont) {
	                        ThisTMP.font = TheBrain.control.ChineseOLFont; // Chinese
	                        ThisText.font = TheBrain.control.ChineseOLFontTx;
	                    } else {
	                        ThisTMP.font = TheBrain.control.ChineseFont; // Chinese
	                        ThisText.font = TheBrain.control.ChineseFontTx;
	                    }
	                    
	                    // Clears the bold style that a Roman-script case may have applied earlier.
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Normal;
	                    }
	                    // Opposite visibility to the Roman cases: for this script the legacy Text
	                    // is shown.
	                    ThisTMP.gameObject.SetActive(false);
	                    ThisText.gameObject.SetActive(true);
	                    break;
	                }
	            case 7:
	                {
	                    if (UseOutlinedFont) {
	                        ThisTMP.font = TheBrain.control.KoreanOLFont; // Korean
	                        ThisText.font = TheBrain.control.KoreanOLFontTx;
	                    } else {
	                        ThisTMP.font = TheBrain.control.KoreanFont; // Korean
	                        ThisText.font = TheBrain.control.KoreanFontTx;
	                    }
	                    
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Normal;
	                    }
	                    ThisTMP.gameObject.SetActive(false);
	                    ThisText.gameObject.SetActive(true);
	                    break;
	                }
	            case 8:
	                {
	                    if (UseOutlinedFont) {
	                        ThisTMP.font = TheBrain.control.RussianOLFont; // Russian
	                        ThisText.font = TheBrain.control.RussianOLFontTx;
	                    } else {
	                        ThisTMP.font = TheBrain.control.RussianFont; // Russian
	                        ThisText.font = TheBrain.control.RussianFontTx;
	                    }
	                    
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Normal;
	                    }
	                    ThisTMP.gameObject.SetActive(false);
	                    ThisText.gameObject.SetActive(true);
	                    break;
	                }
	            case 9:
	                {
	                    if (UseOutlinedFont) {
	                        ThisTMP.font = TheBrain.control.JapaneseOLFont; // Japanese
	                        ThisText.font = TheBrain.control.JapaneseOLFontTx;
	                    } else {
	                        ThisTMP.font = TheBrain.control.JapaneseFont; // Japanese
	                        ThisText.font = TheBrain.control.JapaneseFontTx;
	                    }
	                    
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Normal;
	                    }
	                    ThisTMP.gameObject.SetActive(false);
	                    ThisText.gameObject.SetActive(true);
	                    break;
	                }
	            // Catches any value outside 0 to 9, including negatives, and treats it like
	            // English.
	            default:
	                {
	                    ThisTMP.font = OriginaTMPFont; // English
	                    if (IsBoldInRomanScript) {
	                        ThisTMP.fontStyle = FontStyles.Bold;
	                    }
	                    ThisTMP.gameObject.SetActive(true);
	                    ThisText.gameObject.SetActive(false);
	                    break;
	                }
	        }
	    }
	}
}
