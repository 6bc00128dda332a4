/*
 * Switches one UI Text between ten languages by matching its captured source string against a
 * fixed set of control labels and writing the matching translation from the public phrase fields.
 * Awake finds the Text and gives it a Roman font from the shared TheBrain.control object.
 * OnEnable, either at once or after a short real-time delay, captures the source text a single
 * time and can translate straight away. Update can translate again when the saved language index
 * changes, or on every frame. SetLanguage reads TheBrain.control._dataToSave.LanguageType, picks a
 * font for that script and fills the text either as a bare label or as a full "Press a key"
 * prompt, always matching against the captured source.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan {
/// <summary>
/// Each instance drives one Text. Its public fields are serialized by Unity, so values set in the
/// Inspector replace the defaults written below, and those values are what SetLanguage writes.
/// </summary>
public class TextForTitleOrBodyLangChanger : MonoBehaviour {
	/// <summary>
	/// Filled from the same GameObject in Awake when left empty; SetLanguage returns early if it is
	/// still null.
	/// </summary>
	public Text ThisText;
	/// <summary>
	/// Source string that every lookup is matched against. It is captured from ThisText once and
	/// then never re-read, so translated text written later does not disturb matching. A value
	/// typed here in the Inspector is overwritten by that capture.
	/// </summary>
	public string OriginalText;
	/// <summary>
	/// Set in Awake to the plain or outlined Roman font. SetLanguage assigns fonts straight from
	/// TheBrain.control and never reads this field.
	/// </summary>
	public Font OriginalFont;
	/// <summary>
	/// Selects between the two SetLanguage modes: true replaces the whole text with a single label,
	/// false builds a "Press a key" prompt from a phrase plus a label.
	/// </summary>
	public bool IsTitle;
	/// <summary>
	/// When true, the Roman-script cases (indices 0 to 5 and any unknown index) set Bold and the
	/// other four cases set Normal; when false, fontStyle is never touched.
	/// </summary>
	public bool IsBoldInRomanScript;
	/// <summary>
	/// Picks outlined fonts in Awake and in the Mandarin, Korean, Russian and Japanese cases; the
	/// Roman-script cases in SetLanguage assign the plain Roman font whatever this is set to.
	/// </summary>
	public bool UseOutlinedFont;
	/// <summary>
	/// Enables any translation work in Update; without it, translation happens only through
	/// OnEnable or the delayed coroutine.
	/// </summary>
	public bool PerformInUpdate;
	/// <summary>
	/// Only read when PerformInUpdate is on; re-applies the translation every frame instead of only
	/// after the saved language changes.
	/// </summary>
	public bool AlwaysPeformInUpdate;
    /// <summary>
    /// Guards the one-time capture of OriginalText. It is never reset, so disabling and re-enabling
    /// the object keeps the first captured source. In delayed mode Update also waits on it.
    /// </summary>
    bool originalTextSet;
	/// <summary>
	/// Moves capture and translation from OnEnable into SetLangAfterTimeCo, and keeps Update idle
	/// until that capture has happened.
	/// </summary>
	public bool WaitToCheckLanguage;
    /// <summary>
    /// Gates only the translation step in OnEnable and in the coroutine; the source capture happens
    /// either way.
    /// </summary>
    public bool PerformInOnEnable = true;
	/// <summary>
	/// Prompt prefix for the prefix-style languages. SetLanguage appends the action label to it, so
	/// the trailing space is what separates phrase and label.
	/// </summary>
	public string English = "Press a key for ";
	public string Spanish = "Presiona una tecla para ";
	public string French = "Appuyez sur une touche pour ";
	public string German = "Drücken Sie eine Taste für ";
	public string Italian = "Premere un tasto per ";
	public string Portuguese = "Pressione uma tecla por ";
	/// <summary>
	/// Used as a prefix like the Roman-script phrases, with the label appended directly after it
	/// because this default has no trailing space.
	/// </summary>
	public string Mandarin = "按一个键";
	/// <summary>
	/// Used as a suffix rather than a prefix: the Korean case writes the label first and appends
	/// this, so its leading space falls between label and phrase.
	/// </summary>
	public string Korean = " 키를 누르십시오.";
	public string Russian = "Нажмите клавишу для ";
	/// <summary>
	/// Also a suffix, appended after the Japanese label; this default has no leading space, so the
	/// two are joined directly.
	/// </summary>
	public string Japanese = "のキーを押す";
	/// <summary>
	/// Each action has ten label fields, one per language. SetLanguage picks one by the
	/// LanguageType case and by which English key word OriginalText holds.
	/// </summary>
	public string EnglishLeft = "Left";
	public string SpanishLeft = "Izquierda";
	public string FrenchLeft = "Gauche";
	public string GermanLeft = "Links";
	public string ItalianLeft = "Sinistra";
	public string PortugueseLeft = "Esquerda";
	public string MandarinLeft = "左";
	public string KoreanLeft = "왼쪽";
	public string RussianLeft = "Лево";
	public string JapaneseLeft = "左";
	public string EnglishRight = "Right";
	public string SpanishRight = "Derecha";
	public string FrenchRight = "Droite";
	public string GermanRight = "Rechts";
	public string ItalianRight = "Destra";
	public string PortugueseRight = "Direita";
	public string MandarinRight = "右";
	public string KoreanRight = "오른쪽";
	public string RussianRight = "Право";
	public string JapaneseRight = "右";
	public string EnglishShoot = "Shoot";
	public string SpanishShoot = "Disparar";
	public string FrenchShoot = "Tirer";
	public string GermanShoot = "Schießen";
	public string ItalianShoot = "Sparare";
	public string PortugueseShoot = "Tiro";
	public string MandarinShoot = "射击";
	public string KoreanShoot = "사격";
	public string RussianShoot = "Стрелять";
	public string JapaneseShoot = "シュート";
	public string EnglishBoost = "Boost";
	public string SpanishBoost = "Turbo";
	public string FrenchBoost = "Turbo";
	public string GermanBoost = "Schnell";
	public string ItalianBoost = "Turbo";
	public string PortugueseBoost = "Impulso";
	public string MandarinBoost = "涡轮";
	public string KoreanBoost = "터보";
	public string RussianBoost = "Турбо";
	public string JapaneseBoost = "ターボ";
	public string EnglishBrake = "Brake";
	public string SpanishBrake = "Freno";
	public string FrenchBrake = "Frein";
	public string GermanBrake = "Bremse";
	public string ItalianBrake = "Freno";
	public string PortugueseBrake = "Freio";
	public string MandarinBrake = "制动";
	public string KoreanBrake = "브레이크";
	public string RussianBrake = "Тормоз";
	public string JapaneseBrake = "ブレーキ";
	public string EnglishBomb = "Bomb";
	public string SpanishBomb = "Bomba";
	public string FrenchBomb = "Bombe";
	public string GermanBomb = "Bombe";
	public string ItalianBomb = "Bomba";
	public string PortugueseBomb = "Bomba";
	public string MandarinBomb = "炸弹";
	public string KoreanBomb = "폭탄";
	public string RussianBomb = "Бомба";
	public string JapaneseBomb = "爆弾";
	/// <summary>
	/// This group is matched by substring, so any source containing "Punish", such as
	/// "Punishments", selects it.
	/// </summary>
	public string EnglishPunish = "Punishments";
	public string SpanishPunish = "Castigos";
	public string FrenchPunish = "Sanctions";
	public string GermanPunish = "Strafen";
	public string ItalianPunish = "Punizioni";
	public string PortuguesePunish = "punições";
	public string MandarinPunish = "处罚";
	public string KoreanPunish = "처벌";
	public string RussianPunish = "Наказания";
	public string JapanesePunish = "罰";
	/// <summary>
	/// Reward groups are matched by "Reward" together with "Left", "Mid" or "Right". Only the
	/// English defaults keep those slot names; the others number the slots 1 to 3.
	/// </summary>
	public string EnglishRewardLeft = "Reward Left";
	public string SpanishRewardLeft = "Recompensas (Combos) 1";
	public string FrenchRewardLeft = "Récompenses (Combos) 1";
	public string GermanRewardLeft = "Belohnungen (Combos) 1";
	public string ItalianRewardLeft = "Premi (Combo) 1";
	public string PortugueseRewardLeft = "Recompensas (Combos) 1";
	public string MandarinRewardLeft = "奖励（组合） 1";
	public string KoreanRewardLeft = "리워드 (콤보) 1";
	public string RussianRewardLeft = "Награды (Комбо) 1";
	public string JapaneseRewardLeft = "報酬（コンボ） 1";
	public string EnglishRewardMid = "Reward Mid";
	public string SpanishRewardMid = "Recompensas (Combos) 2";
	public string FrenchRewardMid = "Récompenses (Combos) 2";
	public string GermanRewardMid = "Belohnungen (Combos) 2";
	public string ItalianRewardMid = "Premi (Combo) 2";
	public string PortugueseRewardMid = "Recompensas (Combos) 2";
	public string MandarinRewardMid = "奖励（组合） 2";
	public string KoreanRewardMid = "리워드 (콤보) 2";
	public string RussianRewardMid = "Награды (Комбо) 2";
	public string JapaneseRewardMid = "報酬（コンボ） 2";
	public string EnglishRewardRight = "Reward Right";
	public string SpanishRewardRight = "Recompensas (Combos) 3";
	public string FrenchRewardRight = "Récompenses (Combos) 3";
	public string GermanRewardRight = "Belohnungen (Combos) 3";
	public string ItalianRewardRight = "Premi (Combo) 3";
	public string PortugueseRewardRight = "Recompensas (Combos) 3";
	public string MandarinRewardRight = "奖励（组合） 3";
	public string KoreanRewardRight = "리워드 (콤보) 3";
	public string RussianRewardRight = "Награды (Комбо) 3";
	public string JapaneseRewardRight = "報酬（コンボ） 3";
	/// <summary>
	/// Name of the language last applied, which Update compares to detect a change. It starts as
	/// "English", so a component that skipped translation in OnEnable first translates in Update
	/// only once the converted current language differs from that string.
	/// </summary>
	string ThisLanguage = "English";

	/// <summary>
	/// Awake runs before OnEnable, so ThisText is resolved and a Roman font is in place before any
	/// capture or translation. TheBrain.control must already be set when this runs.
	/// </summary>
	void Awake () {
		if (ThisText == null) {
			ThisText = this.gameObject.GetComponent<Text>();
		}
		// When no Text component is found, the font step is skipped, and SetLanguage later returns
		// early for the same reason.
		if (ThisText != null) {
			if (UseOutlinedFont == false) {
				OriginalFont = TheBrain.control.RomanAlphaFontTx;
			}
			else {
				OriginalFont = TheBrain.control.RomanAlphaOLFontTx;
			}
			// Applied at once, so the text shows a Roman font even before any translation runs.
			ThisText.font = OriginalFont;
		}
	}

	/// <summary>
	/// Runs on every enable. With PerformInOnEnable set, the text is translated again each time the
	/// object is shown, which picks up a language chosen while it was hidden.
	/// </summary>
	void OnEnable () {
		if (WaitToCheckLanguage == false) {
			// The capture must come before SetLanguage. SetLanguage matches only against
			// OriginalText, and capturing after translation would store the translated string,
			// which matches no English key word, for example "Derecha" instead of "Right".
			if (originalTextSet == false) {
				OriginalText = ThisText.text;
				originalTextSet = true;
			}
			// ThisLanguage records the language that was applied, so Update can later tell whether
			// the language has changed. With PerformInOnEnable off, only the source text is
			// recorded on enable, and translation is left to Update.
			if (PerformInOnEnable == true) {
				ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
				SetLanguage();
			}
		}
		else {
			// In the delayed path the coroutine performs the same capture and translation after a
			// short wait. The value read into OriginalText is therefore whatever ThisText holds at
			// that later moment.
			StopCoroutine (SetLangAfterTimeCo());
			StartCoroutine (SetLangAfterTimeCo());
		}
    }
    /// <summary>
    /// Waits 0.02 seconds of unscaled time, so the delay still elapses when Time.timeScale is zero,
    /// then repeats OnEnable's capture-then-translate order. If the GameObject is deactivated
    /// during the wait, Unity stops the coroutine and the capture is left for a later enable.
    /// </summary>
    IEnumerator SetLangAfterTimeCo() {
		yield return new WaitForSecondsRealtime (.02f);
		if (originalTextSet == false) {
			OriginalText = ThisText.text;
			originalTextSet = true;
		}
		if (PerformInOnEnable == true) {
			ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
			SetLanguage();
		}
    }

    // Update is called once per frame
    void Update () {
		// In delayed mode nothing happens until the coroutine has captured the source; before
		// that, OriginalText does not yet hold the Text's content, so translating would match
		// against the wrong string.
		if (WaitToCheckLanguage == true && originalTextSet == false) {
			return;
		}
		if (PerformInUpdate == true) {
			if (AlwaysPeformInUpdate == true) {
				// Translates every frame. The language is still recorded afterwards, so the change
				// check below starts in step if this flag is later turned off.
				SetLanguage();
				ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
			}
			else {
				// Change check: it compares the stored name with a name converted from the saved
				// index, and when they differ it translates once and stores the new name. This
				// relies on ConvertIntToLanguageStringEnglish and
				// CurrentLanguageEnglish.ToString() naming the same language identically;
				// otherwise the two never match and SetLanguage runs on every frame.
				if (ThisLanguage != TheBrain.control.ConvertIntToLanguageStringEnglish(TheBrain.control._dataToSave.LanguageType)) {
					SetLanguage();
					ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Reads the saved language index directly, not ThisLanguage. It sets the font for that script,
	/// then writes a translation chosen from OriginalText. Indices 0 to 9 follow the case comments
	/// below; any other value falls back to English.
	/// </summary>
	void SetLanguage () {
		// Covers the case where Awake found no Text component on the GameObject.
		if (ThisText == null) {
			return;
		}
		// Title mode. The source must be exactly one of the six action words, or contain "Punish",
		// or contain "Reward" with a slot name. A source that matches none keeps its current text
		// but still gets the font and style for the language.
		if (IsTitle == true) {
			switch (TheBrain.control._dataToSave.LanguageType) {
			// The English case still replaces the text from the English fields, so editing an
			// English field in the Inspector changes the shown label even though the source is
			// already English.
			case 0: //English
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				// Exact comparisons come first. "Reward Right" does not equal "Right", so it falls
				// through to the reward checks below. Comparison is case-sensitive, so "right"
				// matches nothing.
				if (OriginalText == "Right") {
					ThisText.text = EnglishRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = EnglishLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = EnglishShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = EnglishBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = EnglishBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = EnglishBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = EnglishPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = EnglishRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = EnglishRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = EnglishRewardRight;
				}
				// Bold is only ever added in these branches. Turning IsBoldInRomanScript off does
				// not clear a Bold style set on an earlier call.
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Same lookup as English, using the Spanish fields. The key words stay English because
			// they are matched against OriginalText, not against the current text.
			case 1: //Spanish
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText == "Right") {
					ThisText.text = SpanishRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = SpanishLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = SpanishShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = SpanishBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = SpanishBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = SpanishBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = SpanishPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = SpanishRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = SpanishRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = SpanishRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Cases 2 to 5 repeat the Spanish pattern: plain Roman font, the same key words and
			// order, and only the field set changes.
			case 2: //French
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText == "Right") {
					ThisText.text = FrenchRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = FrenchLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = FrenchShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = FrenchBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = FrenchBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = FrenchBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = FrenchPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = FrenchRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = FrenchRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = FrenchRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			case 3: //German
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText == "Right") {
					ThisText.text = GermanRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = GermanLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = GermanShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = GermanBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = GermanBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = GermanBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = GermanPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = GermanRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = GermanRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = GermanRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Italian labels, with the same Roman font and Bold rule as the other Roman-script
			// cases.
			case 4: //Italian
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText == "Right") {
					ThisText.text = ItalianRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = ItalianLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = ItalianShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = ItalianBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = ItalianBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = ItalianBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = ItalianPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = ItalianRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = ItalianRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = ItalianRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Portuguese labels; still plain Roman font even when UseOutlinedFont chose the
			// outlined font in Awake.
			case 5: //Portuguese
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText == "Right") {
					ThisText.text = PortugueseRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = PortugueseLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = PortugueseShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = PortugueseBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = PortugueseBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = PortugueseBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = PortuguesePunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = PortugueseRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = PortugueseRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = PortugueseRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Non-Roman cases take a script-specific font from TheBrain.control, choosing the
			// outlined variant when UseOutlinedFont is set.
			case 6: //Mandarin
				if (UseOutlinedFont == false) {
					ThisText.font = TheBrain.control.ChineseFontTx;
				}
				else {
					ThisText.font = TheBrain.control.ChineseOLFontTx;
				}
				if (OriginalText == "Right") {
					ThisText.text = MandarinRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = MandarinLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = MandarinShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = MandarinBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = MandarinBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = MandarinBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = MandarinPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = MandarinRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = MandarinRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = MandarinRewardRight;
				}
				// With IsBoldInRomanScript on, this resets the style to Normal, undoing Bold set
				// by an earlier Roman-script pass; with it off, the style stays as it was.
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Normal;
				}
				break;
			// Korean uses the same title matching as the other cases; only the font pair and the
			// label fields differ.
			case 7: //Korean
				if (UseOutlinedFont == false) {
					ThisText.font = TheBrain.control.KoreanFontTx;
				}
				else {
					ThisText.font = TheBrain.control.KoreanOLFontTx;
				}
				if (OriginalText == "Right") {
					ThisText.text = KoreanRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = KoreanLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = KoreanShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = KoreanBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = KoreanBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = KoreanBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = KoreanPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = KoreanRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = KoreanRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = KoreanRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Normal;
				}
				break;
			// Russian title labels, shown in the Russian font or its outlined variant.
			case 8: //Russian
				if (UseOutlinedFont == false) {
					ThisText.font = TheBrain.control.RussianFontTx;
				}
				else {
					ThisText.font = TheBrain.control.RussianOLFontTx;
				}
				if (OriginalText == "Right") {
					ThisText.text = RussianRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = RussianLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = RussianShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = RussianBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = RussianBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = RussianBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = RussianPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = RussianRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = RussianRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = RussianRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Normal;
				}
				break;
			// Japanese title labels, with the same Normal-style rule as the other non-Roman cases.
			case 9: //Japanese
				if (UseOutlinedFont == false) {
					ThisText.font = TheBrain.control.JapaneseFontTx;
				}
				else {
					ThisText.font = TheBrain.control.JapaneseOLFontTx;
				}
				if (OriginalText == "Right") {
					ThisText.text = JapaneseRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = JapaneseLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = JapaneseShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = JapaneseBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = JapaneseBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = JapaneseBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = JapanesePunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = JapaneseRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = JapaneseRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = JapaneseRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Normal;
				}
				break;
			// Any index outside 0 to 9, negative ones included, is handled exactly like case 0:
			// Roman font, English labels and the Bold rule.
			default:
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText == "Right") {
					ThisText.text = EnglishRight;
				}
				else if (OriginalText == "Left") {
					ThisText.text = EnglishLeft;
				}
				else if (OriginalText == "Shoot") {
					ThisText.text = EnglishShoot;
				}
				else if (OriginalText == "Boost") {
					ThisText.text = EnglishBoost;
				}
				else if (OriginalText == "Brake") {
					ThisText.text = EnglishBrake;
				}
				else if (OriginalText == "Bomb") {
					ThisText.text = EnglishBomb;
				}
				else if (OriginalText.Contains("Punish") == true) {
					ThisText.text = EnglishPunish;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
					ThisText.text = EnglishRewardLeft;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
					ThisText.text = EnglishRewardMid;
				}
				else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
					ThisText.text = EnglishRewardRight;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			}
		}
		else {
			// Prompt mode. NewText stays empty unless the source contains "Press a key", and the
			// final check leaves ThisText.text alone when it is empty; the font and style still
			// change in every case.
			string NewText = "";
			switch (TheBrain.control._dataToSave.LanguageType) {
			// Example: the source "Press a key for Boost" becomes English followed by
			// EnglishBoost, which with the defaults is "Press a key for Boost".
			case 0: //English
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText.Contains("Press a key") == true) {
					NewText = English;
					// Right and Left exclude "Reward", so "Press a key for Reward Left" skips
					// these and reaches the reward-left check. Right is tested before Left.
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += EnglishRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += EnglishLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += EnglishShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += EnglishBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += EnglishBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += EnglishBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += EnglishPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += EnglishRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += EnglishRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += EnglishRewardRight;
					}
				}
				// Same Bold rule as title mode: only added for Roman-script languages, never
				// removed.
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Example with the defaults: LanguageType 1 and the source "Press a key for Brake"
			// give "Presiona una tecla para " plus "Freno", shown as "Presiona una tecla para
			// Freno".
			case 1: //Spanish
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText.Contains("Press a key") == true) {
					NewText = Spanish;
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += SpanishRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += SpanishLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += SpanishShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += SpanishBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += SpanishBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += SpanishBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += SpanishPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += SpanishRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += SpanishRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += SpanishRewardRight;
					}
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// French prompt: French prefix plus the French label, built in the same order as
			// English.
			case 2: //French
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText.Contains("Press a key") == true) {
					NewText = French;
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += FrenchRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += FrenchLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += FrenchShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += FrenchBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += FrenchBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += FrenchBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += FrenchPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += FrenchRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += FrenchRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += FrenchRewardRight;
					}
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// German prompt, built the same way with the German fields.
			case 3: //German
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText.Contains("Press a key") == true) {
					NewText = German;
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += GermanRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += GermanLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += GermanShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += GermanBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += GermanBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += GermanBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += GermanPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += GermanRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += GermanRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += GermanRewardRight;
					}
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Italian prompt, built the same way with the Italian fields.
			case 4: //Italian
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText.Contains("Press a key") == true) {
					NewText = Italian;
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += ItalianRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += ItalianLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += ItalianShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += ItalianBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += ItalianBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += ItalianBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += ItalianPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += ItalianRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += ItalianRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += ItalianRewardRight;
					}
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Portuguese prompt, built the same way with the Portuguese fields.
			case 5: //Portuguese
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText.Contains("Press a key") == true) {
					NewText = Portuguese;
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += PortugueseRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += PortugueseLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += PortugueseShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += PortugueseBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += PortugueseBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += PortugueseBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += PortuguesePunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += PortugueseRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += PortugueseRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += PortugueseRewardRight;
					}
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			// Mandarin keeps the prefix order of the Roman-script cases but uses its own font.
			case 6: //Mandarin
				if (UseOutlinedFont == false) {
					ThisText.font = TheBrain.control.ChineseFontTx;
				}
				else {
					ThisText.font = TheBrain.control.ChineseOLFontTx;
				}
				// The label is appended right after the Mandarin prefix, with no space between
				// them under the default values.
				if (OriginalText.Contains("Press a key") == true) {
					NewText = Mandarin;
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += MandarinRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += MandarinLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += MandarinShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += MandarinBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += MandarinBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += MandarinBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += MandarinPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += MandarinRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += MandarinRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += MandarinRewardRight;
					}
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Normal;
				}
				break;
			// Korean reverses the order: the label is assigned first, and the Korean phrase is
			// appended as a suffix.
			case 7: //Korean
				if (UseOutlinedFont == false) {
					ThisText.font = TheBrain.control.KoreanFontTx;
				}
				else {
					ThisText.font = TheBrain.control.KoreanOLFontTx;
				}
				// If the prompt names no known action, NewText holds only the suffix, which is
				// non-empty and so replaces the text.
				if (OriginalText.Contains("Press a key") == true) {
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText = KoreanRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText = KoreanLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText = KoreanShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText = KoreanBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText = KoreanBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText = KoreanBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText = KoreanPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText = KoreanRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText = KoreanRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText = KoreanRewardRight;
					}
					// Example: the source "Press a key for Shoot" becomes KoreanShoot followed by
					// Korean, that is the label, then the suffix's leading space and the phrase.
					NewText += Korean;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Normal;
				}
				break;
			// Russian uses the prefix order, with the Russian font or its outlined variant.
			case 8: //Russian
				if (UseOutlinedFont == false) {
					ThisText.font = TheBrain.control.RussianFontTx;
				}
				else {
					ThisText.font = TheBrain.control.RussianOLFontTx;
				}
				if (OriginalText.Contains("Press a key") == true) {
					NewText = Russian;
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += RussianRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += RussianLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += RussianShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += RussianBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += RussianBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += RussianBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += RussianPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += RussianRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += RussianRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += RussianRewardRight;
					}
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Normal;
				}
				break;
			// Japanese also writes the label first and the phrase second, as Korean does.
			case 9: //Japanese
				if (UseOutlinedFont == false) {
					ThisText.font = TheBrain.control.JapaneseFontTx;
				}
				else {
					ThisText.font = TheBrain.control.JapaneseOLFontTx;
				}
				if (OriginalText.Contains("Press a key") == true) {
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText = JapaneseRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText = JapaneseLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText = JapaneseShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText = JapaneseBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText = JapaneseBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText = JapaneseBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText = JapanesePunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText = JapaneseRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText = JapaneseRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText = JapaneseRewardRight;
					}
					// Appended even when no label matched, so an unmatched prompt shows the suffix
					// alone.
					NewText += Japanese;
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Normal;
				}
				break;
			// Unknown indices build the English prompt, exactly as case 0 does.
			default:
				ThisText.font = TheBrain.control.RomanAlphaFontTx;
				if (OriginalText.Contains("Press a key") == true) {
					NewText = English;
					if (OriginalText.Contains("Right") == true && OriginalText.Contains("Reward") == false) {
						NewText += EnglishRight;
					}
					else if (OriginalText.Contains("Left") == true && OriginalText.Contains("Reward") == false) {
						NewText += EnglishLeft;
					}
					else if (OriginalText.Contains("Shoot") == true) {
						NewText += EnglishShoot; 
					}
					else if (OriginalText.Contains("Boost") == true) {
						NewText += EnglishBoost; 
					}
					else if (OriginalText.Contains("Brake") == true) {
						NewText += EnglishBrake; 
					}
					else if (OriginalText.Contains("Bomb") == true) {
						NewText += EnglishBomb; 
					}
					else if (OriginalText.Contains("Punish") == true) {
						NewText += EnglishPunish; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Left") == true) {
						NewText += EnglishRewardLeft; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Mid") == true) {
						NewText += EnglishRewardMid; 
					}
					else if (OriginalText.Contains("Reward") == true && OriginalText.Contains("Right") == true) {
						NewText += EnglishRewardRight;
					}
				}
				if (IsBoldInRomanScript == true) {
					ThisText.fontStyle = FontStyle.Bold;
				}
				break;
			}
			// Only a non-empty result is written, so text that is not a "Press a key" prompt keeps
			// whatever it shows. In a prefix-style language, a prompt with no known action is
			// replaced by the prefix alone.
			if (NewText != "") {
				ThisText.text = NewText;
			}
		}
	}
}
}
