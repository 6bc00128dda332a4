/*
 * Swaps a label's text to match the active input device, so prompts show keyboard, Xbox, PS4 or
 * Switch wording. The device comes from the static ControlTypeDetectScript instance, reading
 * either the main player's type or the co-op player's type. The text is set once in OnEnable and,
 * while UseUpdate is true, again every frame, so it follows device changes as they happen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using MoreMountains.Tools;
using Rewired;

namespace TelraVan
{
    public class ChangeTextOnControlType : MonoBehaviour
    {
        public bool UseUpdate = true;
        /// <summary>
        /// Selects which player's controller type drives the text: false reads
        /// _activeControllerType, true reads _coopPlayerContType.
        /// </summary>
        public bool CoopControls;
        public string KeysText;
        public string XboxText;
        public string PS4Text;
        public string SwitchText;
        public TextMeshProUGUI TMPTextToChange;


        private void Awake()
        {
            if (TMPTextToChange == null) //can be serialized or just anny TMPro on thid obj
            {
                if (this.gameObject.GetComponent<TextMeshProUGUI>())
                {
                    TMPTextToChange = this.gameObject.GetComponent<TextMeshProUGUI>();
                }
                else
                {
                    // Only logs; TMPTextToChange stays null, and the first text write afterwards
                    // would throw.
                    Debug.LogError("No TextMeshProUGUI attached to " + this.gameObject.name);
                }
            }
        }

        private void OnEnable()
        {
            SetTextType();
        }

        void Update()
        {
            if (UseUpdate)
            {
                SetTextType();
            }
        }

        private void SetTextType()
        {
            if (CoopControls == false)
            {
                SwitchContType(ControlTypeDetectScript.controlDetectStatic._activeControllerType);
            }
            else
            {
                SwitchContType(ControlTypeDetectScript.controlDetectStatic._coopPlayerContType);
            }
        }

        /// <summary>
        /// Maps each controller type to one of the four strings; mouse shares the keyboard text and
        /// otherJoypad shares the Xbox text.
        /// </summary>
        private void SwitchContType(ControlTypeDetectScript.CurrentControllerType controlType)
        {
            switch (controlType)
            {
                case ControlTypeDetectScript.CurrentControllerType.keys:
                    TMPTextToChange.text = KeysText;
                    break;
                case ControlTypeDetectScript.CurrentControllerType.mouse:
                    TMPTextToChange.text = KeysText;
                    break;
                case ControlTypeDetectScript.CurrentControllerType.ps4:
                    TMPTextToChange.text = PS4Text;
                    break;
                case ControlTypeDetectScript.CurrentControllerType.nintendoSwitch:
                    TMPTextToChange.text = SwitchText;
                    break;
                case ControlTypeDetectScript.CurrentControllerType.xbox:
                    TMPTextToChange.text = XboxText;
                    break;
                case ControlTypeDetectScript.CurrentControllerType.otherJoypad:
                    TMPTextToChange.text = XboxText;
                    break;
                // Any other controller type leaves the label's current text untouched.
                default:
                    break;
            }
        }

    }
}
