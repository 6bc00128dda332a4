/*
 * Translates a legacy UI Text that shows one of ten fixed control labels (left, right, shoot,
 * boost, brake, bomb, punishments and three rewards), with all ten languages of every label held
 * in one component. Which label it is comes from the key in OriginalText, not from per-component
 * strings, so the same component setup serves every label. Awake binds the Text and sets the Roman
 * font. OnEnable and Update call SetLanguage, which sets font and style from the saved language
 * index in TheBrain.control and calls SetCurrentText for the words. SetCurrentText matches the key
 * first and the index second, and Start fills an empty key from the shown text after the first
 * OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TelraVan
{
    /// <summary>
    /// Lifecycle, font and style handling are the same as in TextLanguageChanger; only the source
    /// of the text differs.
    /// </summary>
    public class TextLanguageChangerMega : MonoBehaviour
    {
        /// <summary>
        /// When false, enabling does nothing, and the label changes only through Update or an
        /// outside call to SetCurrentText.
        /// </summary>
        public bool PerformInOnEnable = true;

        /// <summary>
        /// Looked up on the same GameObject in Awake when left empty. SetLanguage stops early while
        /// it is null, but Start and SetCurrentText read it without a check.
        /// </summary>
        public Text ThisText;
        /// <summary>
        /// Overwritten in Awake with the plain or outlined Roman font whenever ThisText is found,
        /// so an inspector value does not last.
        /// </summary>
        public Font OriginalFont;

        /// <summary>
        /// When true, Roman-script languages get Bold and cases 6 to 9 get Normal; when false,
        /// fontStyle is left as the scene set it.
        /// </summary>
        public bool IsBoldInRomanScript;

        /// <summary>
        /// Picks the outlined font in Awake and in cases 6 to 9; the Roman cases always assign
        /// RomanAlphaFontTx whatever this holds.
        /// </summary>
        public bool UseOutlinedFont;


        /// <summary>
        /// Key that SetCurrentText matches on. It is serialized, so a value stored in the scene is
        /// the key for the first OnEnable. Only when it is empty does Start fill it with whatever
        /// ThisText shows at that moment.
        /// </summary>
        public string OriginalText;

        /// <summary>
        /// Each group below holds one label in index order, 0 English to 9 Japanese. The
        /// initializers only seed a new component; values saved in the scene or prefab take their
        /// place, and those saved values are what SetCurrentText writes.
        /// </summary>
        [TextArea(1, 3)] public string EnglishLeft = "Left";
        [TextArea(1, 3)] public string SpanishLeft = "Izquierda";
        [TextArea(1, 3)] public string FrenchLeft = "Gauche";
        [TextArea(1, 3)] public string GermanLeft = "Links";
        [TextArea(1, 3)] public string ItalianLeft = "Sinistra";
        [TextArea(1, 3)] public string PortugueseLeft = "Esquerda";
        [TextArea(1, 3)] public string MandarinLeft = "左";
        [TextArea(1, 3)] public string KoreanLeft = "왼쪽";
        [TextArea(1, 3)] public string RussianLeft = "Лево";
        [TextArea(1, 3)] public string JapaneseLeft = "左";


        /// <summary>
        /// Written for the exact key "Right". As in every group, the English field also covers any
        /// saved index outside 0 to 9.
        /// </summary>
        [TextArea(1, 3)] public string EnglishRight = "Right";
        [TextArea(1, 3)] public string SpanishRight = "Derecha";
        [TextArea(1, 3)] public string FrenchRight = "Droite";
        [TextArea(1, 3)] public string GermanRight = "Rechts";
        [TextArea(1, 3)] public string ItalianRight = "Destra";
        [TextArea(1, 3)] public string PortugueseRight = "Direita";
        [TextArea(1, 3)] public string MandarinRight = "右";
        [TextArea(1, 3)] public string KoreanRight = "오른쪽";
        [TextArea(1, 3)] public string RussianRight = "Право";
        [TextArea(1, 3)] public string JapaneseRight = "右";


        /// <summary>
        /// Written for the exact key "Shoot". By default the English value equals the key, so text
        /// showing it and captured by Start matches this group.
        /// </summary>
        [TextArea(1, 3)] public string EnglishShoot = "Shoot";
        [TextArea(1, 3)] public string SpanishShoot = "Disparar";
        [TextArea(1, 3)] public string FrenchShoot = "Tirer";
        [TextArea(1, 3)] public string GermanShoot = "Schießen";
        [TextArea(1, 3)] public string ItalianShoot = "Sparare";
        [TextArea(1, 3)] public string PortugueseShoot = "Tiro";
        [TextArea(1, 3)] public string MandarinShoot = "射击";
        [TextArea(1, 3)] public string KoreanShoot = "사격";
        [TextArea(1, 3)] public string RussianShoot = "Стрелять";
        [TextArea(1, 3)] public string JapaneseShoot = "シュート";


        /// <summary>
        /// Written for the key "Boost". Several languages share one value here, which does no harm
        /// because after Start the key, not the shown text, selects the group.
        /// </summary>
        [TextArea(1, 3)] public string EnglishBoost = "Boost";
        [TextArea(1, 3)] public string SpanishBoost = "Turbo";
        [TextArea(1, 3)] public string FrenchBoost = "Turbo";
        [TextArea(1, 3)] public string GermanBoost = "Schnell";
        [TextArea(1, 3)] public string ItalianBoost = "Turbo";
        [TextArea(1, 3)] public string PortugueseBoost = "Impulso";
        [TextArea(1, 3)] public string MandarinBoost = "涡轮";
        [TextArea(1, 3)] public string KoreanBoost = "터보";
        [TextArea(1, 3)] public string RussianBoost = "Турбо";
        [TextArea(1, 3)] public string JapaneseBoost = "ターボ";


        /// <summary>
        /// Written for the exact key "Brake".
        /// </summary>
        [TextArea(1, 3)] public string EnglishBrake = "Brake";
        [TextArea(1, 3)] public string SpanishBrake = "Freno";
        [TextArea(1, 3)] public string FrenchBrake = "Frein";
        [TextArea(1, 3)] public string GermanBrake = "Bremse";
        [TextArea(1, 3)] public string ItalianBrake = "Freno";
        [TextArea(1, 3)] public string PortugueseBrake = "Freio";
        [TextArea(1, 3)] public string MandarinBrake = "制动";
        [TextArea(1, 3)] public string KoreanBrake = "브레이크";
        [TextArea(1, 3)] public string RussianBrake = "Тормоз";
        [TextArea(1, 3)] public string JapaneseBrake = "ブレーキ";


        /// <summary>
        /// Written for the exact key "Bomb".
        /// </summary>
        [TextArea(1, 3)] public string EnglishBomb = "Bomb";
        [TextArea(1, 3)] public string SpanishBomb = "Bomba";
        [TextArea(1, 3)] public string FrenchBomb = "Bombe";
        [TextArea(1, 3)] public string GermanBomb = "Bombe";
        [TextArea(1, 3)] public string ItalianBomb = "Bomba";
        [TextArea(1, 3)] public string PortugueseBomb = "Bomba";
        [TextArea(1, 3)] public string MandarinBomb = "炸弹";
        [TextArea(1, 3)] public string KoreanBomb = "폭탄";
        [TextArea(1, 3)] public string RussianBomb = "Бомба";
        [TextArea(1, 3)] public string JapaneseBomb = "爆弾";


        /// <summary>
        /// Chosen for any key that contains "Punish", so the default English value "Punishments",
        /// when captured by Start, matches this group.
        /// </summary>
        [TextArea(1, 3)] public string EnglishPunish = "Punishments";
        [TextArea(1, 3)] public string SpanishPunish = "Castigos";
        [TextArea(1, 3)] public string FrenchPunish = "Sanctions";
        [TextArea(1, 3)] public string GermanPunish = "Strafen";
        [TextArea(1, 3)] public string ItalianPunish = "Punizioni";
        [TextArea(1, 3)] public string PortuguesePunish = "punições";
        [TextArea(1, 3)] public string MandarinPunish = "处罚";
        [TextArea(1, 3)] public string KoreanPunish = "처벌";
        [TextArea(1, 3)] public string RussianPunish = "Наказания";
        [TextArea(1, 3)] public string JapanesePunish = "罰";


        /// <summary>
        /// Chosen for the key "Left Reward". The default English value here reads "Reward Left",
        /// which matches no key, so a label whose key Start captured from that text is never
        /// translated.
        /// </summary>
        [TextArea(1, 3)] public string EnglishRewardLeft = "Reward Left";
        [TextArea(1, 3)] public string SpanishRewardLeft = "Recompensas (Combos) 1";
        [TextArea(1, 3)] public string FrenchRewardLeft = "Récompenses (Combos) 1";
        [TextArea(1, 3)] public string GermanRewardLeft = "Belohnungen (Combos) 1";
        [TextArea(1, 3)] public string ItalianRewardLeft = "Premi (Combo) 1";
        [TextArea(1, 3)] public string PortugueseRewardLeft = "Recompensas (Combos) 1";
        [TextArea(1, 3)] public string MandarinRewardLeft = "奖励（组合） 1";
        [TextArea(1, 3)] public string KoreanRewardLeft = "리워드 (콤보) 1";
        [TextArea(1, 3)] public string RussianRewardLeft = "Награды (Комбо) 1";
        [TextArea(1, 3)] public string JapaneseRewardLeft = "報酬（コンボ） 1";


        /// <summary>
        /// Chosen for the key "Mid Reward"; the same word-order difference from its English default
        /// applies as for the left reward.
        /// </summary>
        [TextArea(1, 3)] public string EnglishRewardMid = "Reward Mid";
        [TextArea(1, 3)] public string SpanishRewardMid = "Recompensas (Combos) 2";
        [TextArea(1, 3)] public string FrenchRewardMid = "Récompenses (Combos) 2";
        [TextArea(1, 3)] public string GermanRewardMid = "Belohnungen (Combos) 2";
        [TextArea(1, 3)] public string ItalianRewardMid = "Premi (Combo) 2";
        [TextArea(1, 3)] public string PortugueseRewardMid = "Recompensas (Combos) 2";
        [TextArea(1, 3)] public string MandarinRewardMid = "奖励（组合） 2";
        [TextArea(1, 3)] public string KoreanRewardMid = "리워드 (콤보) 2";
        [TextArea(1, 3)] public string RussianRewardMid = "Награды (Комбо) 2";
        [TextArea(1, 3)] public string JapaneseRewardMid = "報酬（コンボ） 2";


        /// <summary>
        /// Chosen for the key "Right Reward", with the same difference from its English default.
        /// </summary>
        [TextArea(1, 3)] public string EnglishRewardRight = "Reward Right";
        [TextArea(1, 3)] public string SpanishRewardRight = "Recompensas (Combos) 3";
        [TextArea(1, 3)] public string FrenchRewardRight = "Récompenses (Combos) 3";
        [TextArea(1, 3)] public string GermanRewardRight = "Belohnungen (Combos) 3";
        [TextArea(1, 3)] public string ItalianRewardRight = "Premi (Combo) 3";
        [TextArea(1, 3)] public string PortugueseRewardRight = "Recompensas (Combos) 3";
        [TextArea(1, 3)] public string MandarinRewardRight = "奖励（组合） 3";
        [TextArea(1, 3)] public string KoreanRewardRight = "리워드 (콤보) 3";
        [TextArea(1, 3)] public string RussianRewardRight = "Награды (Комбо) 3";
        [TextArea(1, 3)] public string JapaneseRewardRight = "報酬（コンボ） 3";



        /// <summary>
        /// Name recorded from CurrentLanguageEnglish after each refresh; Update compares it with
        /// the name converted from the saved index.
        /// </summary>
        private string ThisLanguage = "English";

        /// <summary>
        /// Turns on the per-frame check in Update. With both Update flags false, the label changes
        /// only on enable or through an outside call.
        /// </summary>
        public bool PerformInUpdate;
        /// <summary>
        /// When PerformInUpdate is also true, SetLanguage runs every frame regardless of
        /// ThisLanguage.
        /// </summary>
        public bool AlwaysPeformInUpdate;

        /// <summary>
        /// Runs before OnEnable, so ThisText and the Roman font are in place before the first
        /// SetLanguage. If no Text is found here, every later refresh returns early.
        /// </summary>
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

                // Set at once so the label draws in the Roman font even before any language is
                // applied.
                ThisText.font = OriginalFont;
            }
        }

        /// <summary>
        /// Start runs after Awake and after the first OnEnable. On an object that starts enabled,
        /// the first SetLanguage has therefore already used the serialized OriginalText, which is
        /// kept. An empty key is taken from the text as it stands then. ThisText must be non-null by now.
        /// </summary>
        private void Start()
        {
            if (string.IsNullOrEmpty(OriginalText))
            {
                // The first SetLanguage could not change the text for an empty key, so this
                // captures what the scene set. For example, a Text showing "Left" makes "Left" the
                // key, and later refreshes translate from it.
                OriginalText = ThisText.text;
            }
        }

        private void OnEnable()
        {
            // Recorded only with the refresh, so with PerformInOnEnable off Update still sees a
            // saved language other than English and applies it.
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

                    // ThisLanguage is still recorded on this path, so if AlwaysPeformInUpdate is
                    // switched off at run time, the else branch has a current name to compare
                    // against.
                    ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                }
                else
                {
                    // Runs SetLanguage only when the recorded name and the converted index name
                    // differ. The recorded name comes from CurrentLanguageEnglish instead, so this
                    // check keeps firing each frame until both sources agree.
                    if (ThisLanguage != TheBrain.control.ConvertIntToLanguageStringEnglish(TheBrain.control._dataToSave.LanguageType))
                    {
                        SetLanguage();

                        ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the font for the saved index, then the words through SetCurrentText, then the
        /// style. It returns with nothing changed while ThisText is null.
        /// </summary>
        private void SetLanguage()
        {
            if (ThisText == null)
            {
                return;
            }

            // Cases 0 to 5 and default share the same font and Bold handling, so they differ only
            // in what SetCurrentText picks from the same index.
            switch (TheBrain.control._dataToSave.LanguageType)
            {
                case 0:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    // SetCurrentText reads LanguageType again itself, and nothing between the two
                    // reads changes it, so the font chosen here and the words it writes come from
                    // the same saved value.
                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                // Cases 1 to 5 repeat case 0 step for step; only the index that SetCurrentText
                // reads differs. For example, index 4 picks the Italian field of the matched
                // group.
                case 1:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 2:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 3:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 4:

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                case 5:
                    ThisText.font = TheBrain.control.RomanAlphaFontTx;

                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;

                // Cases 6 to 9 use the outlined variant when UseOutlinedFont is true and reset
                // Bold to Normal, clearing a Bold left from a Roman language.
                case 6:

                    if (UseOutlinedFont == true)
                    {
                        ThisText.font = TheBrain.control.ChineseOLFontTx;
                    }
                    else
                    {
                        ThisText.font = TheBrain.control.ChineseFontTx;
                    }

                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Normal;
                    }
                    break;

                // Korean takes the same outlined-or-plain choice and Normal reset as case 6.
                case 7:

                    if (UseOutlinedFont == true)
                    {
                        ThisText.font = TheBrain.control.KoreanOLFontTx;
                    }
                    else
                    {
                        ThisText.font = TheBrain.control.KoreanFontTx;
                    }
                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Normal;
                    }
                    break;

                // Russian follows the same pattern; its words still come from the matched group,
                // e.g. RussianBomb for the key "Bomb".
                case 8:

                    if (UseOutlinedFont == true)
                    {
                        ThisText.font = TheBrain.control.RussianOLFontTx;
                    }
                    else
                    {
                        ThisText.font = TheBrain.control.RussianFontTx;
                    }
                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Normal;
                    }
                    break;

                // Japanese is the last index with its own font; anything above 9 goes to the
                // default.
                case 9:

                    if (UseOutlinedFont == true)
                    {
                        ThisText.font = TheBrain.control.JapaneseOLFontTx;
                    }
                    else
                    {
                        ThisText.font = TheBrain.control.JapaneseFontTx;
                    }
                    SetCurrentText();

                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Normal;
                    }
                    break;

                // Any index outside 0 to 9 falls here and is treated exactly like case 0.
                default:

                    // English Language

                    ThisText.font = TheBrain.control.RomanAlphaFontTx;
                    SetCurrentText();
                    if (IsBoldInRomanScript == true)
                    {
                        ThisText.fontStyle = FontStyle.Bold;
                    }
                    break;
            }
        }

        /// <summary>
        /// Public entry that writes only the words: it matches OriginalText against the label keys,
        /// then uses the saved language index to pick the field. It changes neither font nor style.
        /// Unlike SetLanguage, it does not check ThisText for null, so an outside caller must make
        /// sure ThisText is set whenever the key matches.
        /// </summary>
        public void SetCurrentText()
        {
            // Constant keys match exactly and case-sensitively. A key that matches no case, null
            // included, leaves ThisText.text as it is, since the outer switch has no default.
            switch (OriginalText)
            {
                // Example: key "Left" with LanguageType 3 writes GermanLeft; with LanguageType 12
                // it falls to the inner default and writes EnglishLeft.
                case "Left" :

                    // Each inner switch uses the same index order as SetLanguage, so the words
                    // match the font that was set just before.
                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishLeft;
                            break;

                        case 1:

                            ThisText.text = SpanishLeft;
                            break;

                        case 2:

                            ThisText.text = FrenchLeft;

                            break;

                        case 3:

                            ThisText.text = GermanLeft;

                            break;

                        case 4:

                            ThisText.text = ItalianLeft;
                            break;

                        case 5:

                            ThisText.text = PortugueseLeft;                            
                            break;

                        case 6:

                            ThisText.text = MandarinLeft;                           
                            break;

                        case 7:

                            ThisText.text = KoreanLeft;
                            break;

                        case 8:

                            ThisText.text = RussianLeft;
                            break;

                        case 9:

                            ThisText.text = JapaneseLeft;
                            break;


                        // Inner defaults cover indexes outside 0 to 9, so a matched key always
                        // gets some text even for an unexpected saved value.
                        default:

                            ThisText.text = EnglishLeft;
                            break;
                    }
                    // Each outer case ends with its own break, because C# does not let control
                    // fall through from one key's block into the next.
                    break;
                
                // Key "Right": index 9 writes JapaneseRight, which SetLanguage has already paired
                // with the Japanese font.
                case "Right":

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishRight;
                            break;

                        case 1:

                            ThisText.text = SpanishRight;
                            break;

                        case 2:

                            ThisText.text = FrenchRight;

                            break;

                        case 3:

                            ThisText.text = GermanRight;

                            break;

                        case 4:

                            ThisText.text = ItalianRight;
                            break;

                        case 5:

                            ThisText.text = PortugueseRight;
                            break;

                        case 6:

                            ThisText.text = MandarinRight;
                            break;

                        case 7:

                            ThisText.text = KoreanRight;
                            break;

                        case 8:

                            ThisText.text = RussianRight;
                            break;

                        case 9:

                            ThisText.text = JapaneseRight;
                            break;

                        default:

                            ThisText.text = EnglishRight;
                            break;
                    }
                    break;

                // Key "Boost": index 1 writes SpanishBoost under the Roman font.
                case "Boost":

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishBoost;
                            break;

                        case 1:

                            ThisText.text = SpanishBoost;
                            break;

                        case 2:

                            ThisText.text = FrenchBoost;

                            break;

                        case 3:

                            ThisText.text = GermanBoost;

                            break;

                        case 4:

                            ThisText.text = ItalianBoost;
                            break;

                        case 5:

                            ThisText.text = PortugueseBoost;
                            break;

                        case 6:

                            ThisText.text = MandarinBoost;
                            break;

                        case 7:

                            ThisText.text = KoreanBoost;
                            break;

                        case 8:

                            ThisText.text = RussianBoost;
                            break;

                        case 9:

                            ThisText.text = JapaneseBoost;
                            break;

                        default:

                            ThisText.text = EnglishBoost;

                            break;
                    }
                    break;

                // Key "Brake": index 7 writes KoreanBrake under the Korean font chosen in case 7.
                case "Brake":

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishBrake;

                            break;

                        case 1:

                            ThisText.text = SpanishBrake;

                            break;

                        case 2:

                            ThisText.text = FrenchBrake;

                            break;

                        case 3:

                            ThisText.text = GermanBrake;

                            break;

                        case 4:

                            ThisText.text = ItalianBrake;

                            break;

                        case 5:

                            ThisText.text = PortugueseBrake;

                            break;

                        case 6:

                            ThisText.text = MandarinBrake;

                            break;

                        case 7:

                            ThisText.text = KoreanBrake;

                            break;

                        case 8:

                            ThisText.text = RussianBrake;

                            break;

                        case 9:

                            ThisText.text = JapaneseBrake;

                            break;

                        default:

                            ThisText.text = EnglishBrake;

                            break;
                    }
                    break;

                // Key "Shoot": index 5 writes PortugueseShoot.
                case "Shoot":

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishShoot;

                            break;

                        case 1:

                            ThisText.text = SpanishShoot;

                            break;

                        case 2:

                            ThisText.text = FrenchShoot;

                            break;

                        case 3:

                            ThisText.text = GermanShoot;

                            break;

                        case 4:

                            ThisText.text = ItalianShoot;
                            break;

                        case 5:

                            ThisText.text = PortugueseShoot;
                            break;

                        case 6:

                            ThisText.text = MandarinShoot;
                            break;

                        case 7:

                            ThisText.text = KoreanShoot;
                            break;

                        case 8:

                            ThisText.text = RussianShoot;
                            break;

                        case 9:

                            ThisText.text = JapaneseShoot;
                            break;

                        default:

                            ThisText.text = EnglishShoot;
                            break;
                    }
                    break;

                // Key "Bomb": index 8 writes RussianBomb.
                case "Bomb":

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishBomb;
                            break;

                        case 1:

                            ThisText.text = SpanishBomb;

                            break;

                        case 2:

                            ThisText.text = FrenchBomb;

                            break;

                        case 3:

                            ThisText.text = GermanBomb;

                            break;

                        case 4:

                            ThisText.text = ItalianBomb;

                            break;

                        case 5:

                            ThisText.text = PortugueseBomb;

                            break;

                        case 6:

                            ThisText.text = MandarinBomb;

                            break;

                        case 7:

                            ThisText.text = KoreanBomb;

                            break;

                        case 8:

                            ThisText.text = RussianBomb;

                            break;

                        case 9:

                            ThisText.text = JapaneseBomb;

                            break;

                        default:

                            ThisText.text = EnglishBomb;
                            break;
                    }
                    break;

                // A type pattern with a guard, so it never matches a null key. Contains here is
                // ordinal and case-sensitive: "Punishments" or "Punish" matches, "punishments"
                // does not. None of the constant keys above contains "Punish", so their order does
                // not change the outcome.
                case string punishText when punishText.Contains("Punish"):

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishPunish;
                            break;

                        case 1:

                            ThisText.text = SpanishPunish;

                            break;

                        case 2:

                            ThisText.text = FrenchPunish;

                            break;

                        case 3:

                            ThisText.text = GermanPunish;

                            break;

                        case 4:

                            ThisText.text = ItalianPunish;

                            break;

                        case 5:

                            ThisText.text = PortuguesePunish;
                            break;

                        case 6:

                            ThisText.text = MandarinPunish;
                            break;

                        case 7:

                            ThisText.text = KoreanPunish;

                            break;

                        case 8:

                            ThisText.text = RussianPunish;

                            break;

                        case 9:

                            ThisText.text = JapanesePunish;

                            break;

                        default:

                            ThisText.text = EnglishPunish;

                            break;
                    }
                    break;

                // Matches only the exact key "Left Reward"; index 6 writes MandarinRewardLeft.
                case "Left Reward":

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishRewardLeft;
                            break;

                        case 1:

                            ThisText.text = SpanishRewardLeft;
                            break;

                        case 2:

                            ThisText.text = FrenchRewardLeft;
                            break;

                        case 3:

                            ThisText.text = GermanRewardLeft;

                            break;

                        case 4:

                            ThisText.text = ItalianRewardLeft;
                            break;

                        case 5:

                            ThisText.text = PortugueseRewardLeft;
                            break;

                        case 6:

                            ThisText.text = MandarinRewardLeft;
                            break;

                        case 7:

                            ThisText.text = KoreanRewardLeft;

                            break;

                        case 8:

                            ThisText.text = RussianRewardLeft;

                            break;

                        case 9:

                            ThisText.text = JapaneseRewardLeft;
                            break;

                        default:

                            ThisText.text = EnglishRewardLeft;
                            break;
                    }
                    break;

                // Exact key "Mid Reward"; index 2 writes FrenchRewardMid.
                case "Mid Reward":

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishRewardMid;
                            break;

                        case 1:

                            ThisText.text = SpanishRewardMid;
                            break;

                        case 2:

                            ThisText.text = FrenchRewardMid;
                            break;

                        case 3:

                            ThisText.text = GermanRewardMid;
                            break;

                        case 4:

                            ThisText.text = ItalianRewardMid;
                            break;

                        case 5:

                            ThisText.text = PortugueseRewardMid;
                            break;

                        case 6:

                            ThisText.text = MandarinRewardMid;
                            break;

                        case 7:

                            ThisText.text = KoreanRewardMid;

                            break;

                        case 8:

                            ThisText.text = RussianRewardMid;

                            break;

                        case 9:

                            ThisText.text = JapaneseRewardMid;
                            break;

                        default:

                            ThisText.text = EnglishRewardMid;
                            break;
                    }
                    break;

                // Exact key "Right Reward"; index 0 or any index outside 0 to 9 writes
                // EnglishRewardRight.
                case "Right Reward":

                    switch (TheBrain.control._dataToSave.LanguageType)
                    {
                        case 0:

                            ThisText.text = EnglishRewardRight;
                            break;

                        case 1:

                            ThisText.text = SpanishRewardRight;
                            break;

                        case 2:

                            ThisText.text = FrenchRewardRight;
                            break;

                        case 3:

                            ThisText.text = GermanRewardRight;

                            break;

                        case 4:

                            ThisText.text = ItalianRewardRight;
                            break;

                        case 5:

                            ThisText.text = PortugueseRewardRight;
                            break;

                        case 6:

                            ThisText.text = MandarinRewardRight;
                            break;

                        case 7:

                            ThisText.text = KoreanRewardRight;

                            break;

                        case 8:

                            ThisText.text = RussianRewardRight;

                            break;

                        case 9:

                            ThisText.text = JapaneseRewardRight;
                            break;

                        default:

                            ThisText.text = EnglishRewardRight;
                            break;
                    }
                    // This is the last key group. A language saved after this call reaches the
                    // label only when SetLanguage or SetCurrentText runs again.
                    break;
            }

        }

    }
}
