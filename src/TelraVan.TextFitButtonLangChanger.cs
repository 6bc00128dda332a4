/*
 * Localises a button label among three captions (Replace, Remove, Cancel) and swaps its font to
 * suit the active language. Awake finds the Text and gives it a Roman-script font. OnEnable then
 * records the label's starting text into OriginalText, either at once or after a 0.2 second
 * realtime delay, and can apply the language. Update can reapply the language every frame, or only
 * when the stored language name changes. SetLanguage reads the language index from
 * TheBrain.control._dataToSave.LanguageType, picks a font, and picks the caption by matching
 * OriginalText, so that snapshot must exist before it runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan {
    public class TextFitButtonLangChanger : MonoBehaviour {
        public Text ThisText;
        /// <summary>
        /// Source caption that SetLanguage matches against. Because originalTextSet starts false,
        /// the first enable overwrites any value typed here with the Text's current content.
        /// </summary>
        public string OriginalText;
        /// <summary>
        /// Overwritten in Awake whenever a Text is found, so an Inspector value only survives when
        /// there is no Text.
        /// </summary>
        public Font OriginalFont;
        /// <summary>
        /// When true, cases 0–5 and default set Bold while cases 6–9 set Normal; when false,
        /// fontStyle is never touched.
        /// </summary>
        public bool IsBoldInRomanScript;
        /// <summary>
        /// Chooses the outlined variant in Awake and in cases 6–9; cases 0–5 and default always
        /// assign the plain RomanAlphaFontTx.
        /// </summary>
        public bool UseOutlinedFont;
        public bool PerformInUpdate;
        /// <summary>
        /// Only read when PerformInUpdate is true.
        /// </summary>
        public bool AlwaysPeformInUpdate;
        /// <summary>
        /// Makes the snapshot happen once per instance. Later enables then still match against the
        /// source caption: after a switch to Spanish the text reads "Reemplazar", which contains no
        /// "Replace", so a fresh snapshot would stop every later match.
        /// </summary>
        private bool originalTextSet;
        public bool PerformInOnEnable = true;
        /// <summary>
        /// Moves OnEnable's work into the delayed coroutine, and makes Update do nothing until that
        /// coroutine has taken the snapshot.
        /// </summary>
        public bool WaitToCheckLanguage;
        /// <summary>
        /// Each per-language caption below is assigned to the Text verbatim by the matching case in
        /// SetLanguage.
        /// </summary>
        public string EnglishReplace="Replace";
        public string SpanishReplace="Reemplazar";
        public string FrenchReplace="Remplacer";
        public string GermanReplace="Ersetzen";
        public string ItalianReplace="Sostituire";
        public string PortugueseReplace="Substituir";
        public string MandarinReplace="更换";
        public string KoreanReplace="바꾸다";
        public string RussianReplace="Замещать";
        public string JapaneseReplace="交換する";
        public string EnglishRemove="Remove";
        public string SpanishRemove="Retirar";
        public string FrenchRemove="Retirer";
        public string GermanRemove="Löschen";
        public string ItalianRemove="Rimuovere";
        public string PortugueseRemove="Remover";
        public string MandarinRemove="去掉";
        public string KoreanRemove="풀다";
        public string RussianRemove="Удалить";
        public string JapaneseRemove="削除する";
        public string EnglishCancel="Cancel";
        public string SpanishCancel="Cancelar";
        public string FrenchCancel="Annuler";
        public string GermanCancel="Stornieren";
        public string ItalianCancel="Annulla";
        public string PortugueseCancel="Cancelar";
        public string MandarinCancel="取消";
        public string KoreanCancel="취소";
        public string RussianCancel="Отменить";
        public string JapaneseCancel="キャンセル";
        /// <summary>
        /// Name of the language last applied, which Update compares to decide whether to reapply.
        /// </summary>
        private string ThisLanguage="English";

        private void Awake() {
            if (ThisText == null) {
                // Falls back to a Text on the same GameObject; if there is none, Awake changes
                // nothing and SetLanguage returns early.
                ThisText=gameObject.GetComponent<Text>();
            }
            if (ThisText!=null) {
                if (!UseOutlinedFont) {
                    OriginalFont=TheBrain.control.RomanAlphaFontTx;
                }
                else {
                    OriginalFont=TheBrain.control.RomanAlphaOLFontTx;
                }
                // The Roman font is applied here, before any language, so the label shows it until
                // SetLanguage runs.
                ThisText.font=OriginalFont;
            }
        }

        private void OnEnable() {
            if (!WaitToCheckLanguage) {
                if (!originalTextSet) {
                    // Snapshot is taken before SetLanguage rewrites the text, so it holds the
                    // untranslated caption.
                    OriginalText=ThisText.text;
                    originalTextSet=true;
                }
                if (PerformInOnEnable) {
                    // Recording the name here lets Update's change check treat this language as
                    // already applied.
                    ThisLanguage=TheBrain.control.CurrentLanguageEnglish.ToString();
                    SetLanguage();
                }
            }
            else {
                StopCoroutine(SetLangAfterTimeCo());
                // WaitForSecondsRealtime ignores Time.timeScale, so the delay still elapses while
                // the game is paused at a time scale of zero.
                StartCoroutine(SetLangAfterTimeCo());
            }
        }

        private IEnumerator SetLangAfterTimeCo() {
            yield return new WaitForSecondsRealtime(0.2f);
            // After the delay, the same snapshot-then-apply steps run as in the immediate branch
            // of OnEnable.
            if (!originalTextSet) {
                OriginalText=ThisText.text;
                originalTextSet=true;
            }
            if (PerformInOnEnable) {
                ThisLanguage=TheBrain.control.CurrentLanguageEnglish.ToString();
                SetLanguage();
            }
        }

        private void Update() {
            // Until the delayed snapshot exists, OriginalText may still be unset, so no language
            // is applied.
            if (WaitToCheckLanguage&&!originalTextSet) {
                return;
            }
            if (PerformInUpdate) {
                // Reapplies font, text and style every frame, reasserting them even if other code
                // changes the Text.
                if (AlwaysPeformInUpdate) {
                    SetLanguage();
                    ThisLanguage=TheBrain.control.CurrentLanguageEnglish.ToString();
                }
                else if (ThisLanguage!=TheBrain.control.ConvertIntToLanguageStringEnglish(TheBrain.control._dataToSave.LanguageType)) {
                    SetLanguage();
                    ThisLanguage=TheBrain.control.CurrentLanguageEnglish.ToString();
                }
            }
        }

        private void SetLanguage() {
            // Without a Text there is nothing to localise, so the method quietly does nothing.
            if (ThisText==null) {
                return;
            }
            // Judging by the strings each case assigns, indices 0–9 are English, Spanish, French,
            // German, Italian, Portuguese, Mandarin, Korean, Russian and Japanese; any other value
            // falls to default, which uses the English strings.
            switch (TheBrain.control._dataToSave.LanguageType) {
                case 0: {
                    ThisText.font=TheBrain.control.RomanAlphaFontTx;
                    // Case 0 uses Contains for all three captions, tested in order, so a caption
                    // holding both "Replace" and "Remove" gets the Replace string. If nothing
                    // matches, the text is left as it is, but the font and style are still
                    // applied.
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=EnglishReplace;
                    }
                    else if(OriginalText.Contains("Remove")){
                        ThisText.text=EnglishRemove;
                    }
                    else if(OriginalText.Contains("Cancel")){
                        ThisText.text=EnglishCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Bold;
                    }
                    break;
                }
                case 1: {
                    ThisText.font=TheBrain.control.RomanAlphaFontTx;
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=SpanishReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=SpanishRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=SpanishCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Bold;
                    }
                    break;
                }
                case 2: {
                    ThisText.font=TheBrain.control.RomanAlphaFontTx;
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=FrenchReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=FrenchRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=FrenchCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Bold;
                    }
                    break;
                }
                case 3: {
                    ThisText.font=TheBrain.control.RomanAlphaFontTx;
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=GermanReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=GermanRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=GermanCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Bold;
                    }
                    break;
                }
                case 4: {
                    ThisText.font=TheBrain.control.RomanAlphaFontTx;
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=ItalianReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=ItalianRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=ItalianCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Bold;
                    }
                    break;
                }
                case 5: {
                    ThisText.font=TheBrain.control.RomanAlphaFontTx;
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=PortugueseReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=PortugueseRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=PortugueseCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Bold;
                    }
                    break;
                }
                case 6: {
                    // Non-Roman scripts get a script-specific font, in its outlined form when
                    // UseOutlinedFont is set.
                    if (UseOutlinedFont) {
                        ThisText.font=TheBrain.control.ChineseOLFontTx;
                    }
                    else {
                        ThisText.font=TheBrain.control.ChineseFontTx;
                    }
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=MandarinReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=MandarinRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=MandarinCancel;
                    }
                    if(IsBoldInRomanScript) {
                        // Resetting to Normal stops a Bold set by an earlier Roman-language pass
                        // from carrying over to this script.
                        ThisText.fontStyle=FontStyle.Normal;
                    }
                    break;
                }
                case 7: {
                    if (UseOutlinedFont) {
                        ThisText.font=TheBrain.control.KoreanOLFontTx;
                    }
                    else {
                        ThisText.font=TheBrain.control.KoreanFontTx;
                    }
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=KoreanReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=KoreanRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=KoreanCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Normal;
                    }
                    break;
                }
                case 8: {
                    if (UseOutlinedFont) {
                        ThisText.font=TheBrain.control.RussianOLFontTx;
                    }
                    else {
                        ThisText.font=TheBrain.control.RussianFontTx;
                    }
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=RussianReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=RussianRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=RussianCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Normal;
                    }
                    break;
                }
                case 9: {
                    if (UseOutlinedFont) {
                        ThisText.font=TheBrain.control.JapaneseOLFontTx;
                    }
                    else {
                        ThisText.font=TheBrain.control.JapaneseFontTx;
                    }
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=JapaneseReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=JapaneseRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=JapaneseCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Normal;
                    }
                    break;
                }
                default: {
                    // An unrecognised index gets the English strings, but with exact-equality
                    // matching for Remove and Cancel, unlike case 0.
                    ThisText.font=TheBrain.control.RomanAlphaFontTx;
                    if (OriginalText.Contains("Replace")) {
                        ThisText.text=EnglishReplace;
                    }
                    else if(OriginalText=="Remove"){
                        ThisText.text=EnglishRemove;
                    }
                    else if(OriginalText=="Cancel"){
                        ThisText.text=EnglishCancel;
                    }
                    if(IsBoldInRomanScript) {
                        ThisText.fontStyle=FontStyle.Bold;
                    }
                    break;
                }
            }
        }
    }
}
