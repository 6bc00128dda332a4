/*
 * Shows the saved language by turning on one glow/dull pair, setting FlagImage to the matching
 * sprite and toggling the global hints panel. SetLanguage reads
 * TheBrain.control._dataToSave.LanguageType, from 0 to 9, and every case writes all twenty
 * objects, so exactly one pair ends up active whatever was shown before. It runs on each enable
 * and is public so other code can redraw after changing the saved value. A value outside 0 to 9
 * matches no case and leaves the objects, sprite and panel as they were.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{
    public class LanguageSelectionButtonScript : MonoBehaviour
    {
        /// <summary>
        /// Indexed directly by LanguageType, so it needs at least ten sprites in the same order as
        /// the cases; with fewer, the higher values throw ArgumentOutOfRangeException.
        /// </summary>
        public List<Sprite> FlagSpriteList = new List<Sprite>();

        /// <summary>
        /// Ten glow/dull pairs, one per case. Within a pair the two objects are always switched on
        /// or off together.
        /// </summary>
        public GameObject EnglishGlowGO;
        public GameObject EnglishDullGO;
        public GameObject SpanishGlowGO;
        public GameObject SpanishDullGO;
        public GameObject FrenchGlowGO;
        public GameObject FrenchDullGO;
        public GameObject GermanGlowGO;
        public GameObject GermanDullGO;
        public GameObject ItalianGlowGO;
        public GameObject ItalianDullGO;
        public GameObject PortugueseGlowGO;
        public GameObject PortugueseDullGO;
        public GameObject MandarinGlowGO;
        public GameObject MandarinDullGO;
        public GameObject KoreanGlowGO;
        public GameObject KoreanDullGO;
        public GameObject RussianGlowGO;
        public GameObject RussianDullGO;
        public GameObject JapaneseGlowGO;
        public GameObject JapaneseDullGO;
                
        /// <summary>
        /// Receives FlagSpriteList[LanguageType] for each value from 0 to 9.
        /// </summary>
        public Image FlagImage; 

        void OnEnable()
        {
            // Redraws from saved data each time the object is enabled, so the display is right
            // even if the value changed while it was hidden.
            SetLanguage();
        }

        public void SetLanguage()
        {
            // The cases are plain integers, so their order and the order of FlagSpriteList must be
            // kept in step by hand; for example, LanguageType 3 activates the German pair and
            // FlagSpriteList[3].
            switch (TheBrain.control._dataToSave.LanguageType)
            {
                case 0: //English
                    // Case 0 is the only case that turns on the English pair. The other nine pairs
                    // are switched off, so any earlier choice disappears.
                    EnglishGlowGO.SetActive(true);
                    EnglishDullGO.SetActive(true);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);
                    
                    // The sprite index equals the case value, here 0.
                    FlagImage.sprite = FlagSpriteList[0];
                    // Case 0 is the only case that shows TheBrain.control.HintsPanelGO, and cases
                    // 1 to 9 hide it. Moving away from 0 hides the hints; moving back to 0 shows
                    // them.
                    TheBrain.control.HintsPanelGO.SetActive(true);
                    break;
                case 1: //Spanish
                    // From case 1 on, the English pair is switched off along with every pair
                    // except the case's own.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(true);
                    SpanishDullGO.SetActive(true);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);

                    FlagImage.sprite = FlagSpriteList[1];
                    // The hints panel is hidden, as in every case other than 0.
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
                case 2: //French
                    // Case 2 follows the same pattern, leaving only FrenchGlowGO and FrenchDullGO
                    // active.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(true);
                    FrenchDullGO.SetActive(true);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);

                    // Index 2 must hold the sprite that matches the French pair.
                    FlagImage.sprite = FlagSpriteList[2];
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
                case 3: //German
                    // Case 3 sets every pair explicitly, so it does not matter which pair an
                    // earlier call left active.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(true);
                    GermanDullGO.SetActive(true);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);

                    // Index 3 matches the German pair; the panel is hidden on the next line as
                    // usual.
                    FlagImage.sprite = FlagSpriteList[3];
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
                case 4: //Italian
                    // Case 4 activates only the Italian pair; the nine others, including the
                    // English pair that case 0 shows, are turned off.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(true);
                    ItalianDullGO.SetActive(true);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);

                    // Sprite 4 goes with the Italian pair.
                    FlagImage.sprite = FlagSpriteList[4];
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
                case 5: //Portuguese
                    // Case 5: the Portuguese pair is the one left on. Every case calls SetActive
                    // twenty times even when the state would not change.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(true);
                    PortugueseDullGO.SetActive(true);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);

                    // Index 5 must match the Portuguese pair in FlagSpriteList.
                    FlagImage.sprite = FlagSpriteList[5];
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
                case 6: //Mandarin
                    // Case 6 turns on the Mandarin pair and nothing else among the pairs.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(true);
                    MandarinDullGO.SetActive(true);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);

                    // Sprite 6 goes with the Mandarin pair; the hints panel is hidden.
                    FlagImage.sprite = FlagSpriteList[6];
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
                case 7: //Korean
                    // Case 7 leaves only KoreanGlowGO and KoreanDullGO active.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(true);
                    KoreanDullGO.SetActive(true);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);

                    // Index 7 pairs the sprite with the Korean objects.
                    FlagImage.sprite = FlagSpriteList[7];
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
                case 8: //Russian
                    // Case 8 leaves only the Russian pair active.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(true);
                    RussianDullGO.SetActive(true);
                    JapaneseGlowGO.SetActive(false);
                    JapaneseDullGO.SetActive(false);

                    // Sprite 8 goes with the Russian pair.
                    FlagImage.sprite = FlagSpriteList[8];
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
                case 9: //Japanese
                    // Case 9 is the highest value handled, so FlagSpriteList needs at least ten
                    // entries. Adding a language means a new case, a new pair of fields, an extra
                    // SetActive(false) pair in every existing case and a new sprite entry.
                    EnglishGlowGO.SetActive(false);
                    EnglishDullGO.SetActive(false);
                    SpanishGlowGO.SetActive(false);
                    SpanishDullGO.SetActive(false);
                    FrenchGlowGO.SetActive(false);
                    FrenchDullGO.SetActive(false);
                    GermanGlowGO.SetActive(false);
                    GermanDullGO.SetActive(false);
                    ItalianGlowGO.SetActive(false);
                    ItalianDullGO.SetActive(false);
                    PortugueseGlowGO.SetActive(false);
                    PortugueseDullGO.SetActive(false);
                    MandarinGlowGO.SetActive(false);
                    MandarinDullGO.SetActive(false);
                    KoreanGlowGO.SetActive(false);
                    KoreanDullGO.SetActive(false);
                    RussianGlowGO.SetActive(false);
                    RussianDullGO.SetActive(false);
                    JapaneseGlowGO.SetActive(true);
                    JapaneseDullGO.SetActive(true);

                    // Index 9 is the last sprite read, and it matches the Japanese pair.
                    FlagImage.sprite = FlagSpriteList[9];
                    TheBrain.control.HintsPanelGO.SetActive(false);
                    break;
            }
        }
    }
}
