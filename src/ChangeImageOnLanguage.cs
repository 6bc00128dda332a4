/*
 * Swaps an Image's sprite to the one assigned for the saved language code, on enable and
 * optionally from Update. With UseEnglishForEuros set, codes 0 to 5 and any unknown code share
 * EnglishImage, and only codes 6 to 9 use their own sprites. With it cleared, each code from 0 to
 * 9 has its own field. Update either reapplies every frame or only when the language name differs
 * from the last one applied.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{   
    public class ChangeImageOnLanguage : MonoBehaviour
    {
        public Image ThisImage;
        public Sprite EnglishImage;
        public Sprite SpanishImage;
        public Sprite FrenchImage;
        public Sprite GermanImage;
        public Sprite ItalianImage;
        public Sprite PortugueseImage;
        public Sprite MandarinImage;
        public Sprite KoreanImage;
        public Sprite RussianImage;
        public Sprite JapaneseImage;
        /// <summary>
        /// When true, the Spanish, French, German, Italian and Portuguese sprite fields are never
        /// read.
        /// </summary>
        public bool UseEnglishForEuros = true;
        public bool PerformInUpdate;
        public bool PerformInOnEnable = true;
        /// <summary>
        /// Read only when PerformInUpdate is also set.
        /// </summary>
        public bool AlwaysPeformInUpdate;
        /// <summary>
        /// Starts as "English" and OnEnable never updates it, so the first Update after enabling
        /// reapplies the sprite whenever the current language name differs from that text.
        /// </summary>
        private string ThisLanguage = "English";

        private void Awake()
        {
            if(ThisImage == null)
            {
                // Falls back to an Image on the same object, because ChangeLangaugeImage uses
                // ThisImage without a null check.
                ThisImage = gameObject.GetComponent<Image>();
            }
        }
        private void OnEnable()
        {
            if(PerformInOnEnable)
            {
                ChangeLangaugeImage();
            }
        }
        private void Update()
        {
            if(PerformInUpdate)
            {
                if(AlwaysPeformInUpdate)
                {
                    ChangeLangaugeImage();
                    // Kept current even in always mode, so turning AlwaysPeformInUpdate off at
                    // runtime does not trigger an extra reapply.
                    ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                }
                else if(ThisLanguage != TheBrain.control.ConvertIntToLanguageStringEnglish(TheBrain.control._dataToSave.LanguageType))
                {
                    // This branch runs when the name built from the saved code differs from the
                    // stored one, which comes from CurrentLanguageEnglish; the two must match in
                    // text, or it reapplies every frame.
                    ChangeLangaugeImage();
                    ThisLanguage = TheBrain.control.CurrentLanguageEnglish.ToString();
                }
            }
        }
        public void ChangeLangaugeImage() //Called if text language changes
        {
            if(UseEnglishForEuros == true)
            {
                // Here codes 0 to 5 all map to EnglishImage.
                switch(TheBrain.control._dataToSave.LanguageType)
                {
                    case 0:
                        ThisImage.sprite = EnglishImage;
                        break;
                    case 1:
                        ThisImage.sprite = EnglishImage;
                        break;
                    case 2:
                        ThisImage.sprite = EnglishImage;
                        break;
                    case 3:
                        ThisImage.sprite = EnglishImage;
                        break;
                    case 4:
                        ThisImage.sprite = EnglishImage;
                        break;
                    case 5:
                        ThisImage.sprite = EnglishImage;
                        break;
                    case 6:
                        ThisImage.sprite = MandarinImage;
                        break;
                    case 7:
                        ThisImage.sprite = KoreanImage;
                        break;
                    case 8:
                        ThisImage.sprite = RussianImage;
                        break;
                    case 9:
                        ThisImage.sprite = JapaneseImage;
                        break;
                    default:
                        // Unknown codes fall back to EnglishImage in both branches.
                        ThisImage.sprite = EnglishImage;
                        break;
                }
            }
            else
            {
                // Any sprite field left unassigned sets ThisImage.sprite to null for that
                // language.
                switch(TheBrain.control._dataToSave.LanguageType)
                {
                    case 0:
                        ThisImage.sprite = EnglishImage;
                        break;
                    case 1:
                        ThisImage.sprite = SpanishImage;
                        break;
                    case 2:
                        ThisImage.sprite = FrenchImage;
                        break;
                    case 3:
                        ThisImage.sprite = GermanImage;
                        break;
                    case 4:
                        ThisImage.sprite = ItalianImage;
                        break;
                    case 5:
                        ThisImage.sprite = PortugueseImage;
                        break;
                    case 6:
                        ThisImage.sprite = MandarinImage;
                        break;
                    case 7:
                        ThisImage.sprite = KoreanImage;
                        break;
                    case 8:
                       ThisImage.sprite = RussianImage;
                        break;
                    case 9:
                        ThisImage.sprite = JapaneseImage;
                        break;
                    default:
                        ThisImage.sprite = EnglishImage;
                        break;
                }
            }
        }
    }
}
