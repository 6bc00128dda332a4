/*
 * Applies the same controller-to-sprite mapping as MultiButtonImageChangerScript, but sets the
 * sprite on a SpriteRenderer instead of a UI Image. PreCoop and IsCoop choose which
 * controller-type field on the shared ControlTypeDetectScript instance is read, with PreCoop
 * taking precedence. The sprite is set on enable and again every frame in Update. Mouse input
 * always shows KeysSprite because this class has no mouse sprite option.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{
    public class MultiButtonSpriteChangerScript : MonoBehaviour
    {
        public bool SetOnUpdate = true;
        /// <summary>
        /// When true, this overrides IsCoop and makes the mapping read _nextCoopPlayerContType.
        /// </summary>
        public bool PreCoop;
        /// <summary>
        /// Used only when PreCoop is false, and switches from the active controller type to
        /// _coopPlayerContType.
        /// </summary>
        public bool IsCoop;

        public Sprite PS4Sprite;
        public Sprite XBoxSprite;
        public Sprite KeysSprite;
        public Sprite OtherJoypadSprite;
        public Sprite SwitchSprite;

        /// <summary>
        /// The renderer whose sprite is swapped; Awake falls back to the SpriteRenderer on this
        /// object when it is unassigned.
        /// </summary>
        public SpriteRenderer ButtonSR;

        /// <summary>
        /// Awake runs before OnEnable, so ButtonSR exists before the first SetButtonImage call.
        /// </summary>
        void Awake()
        {
            if (ButtonSR == null)
            {
                ButtonSR = this.gameObject.GetComponent<SpriteRenderer>();
            }
        }

        /// <summary>
        /// Refreshing on enable shows the correct icon immediately rather than after the next
        /// Update.
        /// </summary>
        private void OnEnable()
        {
            SetButtonImage();
        }

        /// <summary>
        /// Reads one controller-type field from the detector and assigns the matching sprite. Any
        /// type outside the six compared values keeps the previous sprite.
        /// </summary>
        public void SetButtonImage()
        {
            // Returns without change while no detector instance is available.
            if (ControlTypeDetectScript.controlDetectStatic == null)
            {
                return;
            }

            if (!PreCoop)
            {
                if (!IsCoop)
                {
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.keys)
                    {
                        ButtonSR.sprite = KeysSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        // Mouse shares the keyboard sprite on every path in this class.
                        ButtonSR.sprite = KeysSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.ps4)
                    {
                        ButtonSR.sprite = PS4Sprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.nintendoSwitch)
                    {
                        ButtonSR.sprite = SwitchSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.xbox)
                    {
                        ButtonSR.sprite = XBoxSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.otherJoypad)
                    {
                        ButtonSR.sprite = OtherJoypadSprite;
                    }
                }
                else
                {
                    // Co-op path, mapped the same way from _coopPlayerContType.
                    if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.keys)
                    {
                        ButtonSR.sprite = KeysSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        ButtonSR.sprite = KeysSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4)
                    {
                        ButtonSR.sprite = PS4Sprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.nintendoSwitch)
                    {
                        ButtonSR.sprite = SwitchSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.xbox)
                    {
                        ButtonSR.sprite = XBoxSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.otherJoypad)
                    {
                        ButtonSR.sprite = OtherJoypadSprite;
                    }
                }
            }
            else
            {
                // PreCoop path, mapped the same way from _nextCoopPlayerContType.
                if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.keys)
                {
                    ButtonSR.sprite = KeysSprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    ButtonSR.sprite = KeysSprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4)
                {
                    ButtonSR.sprite = PS4Sprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.nintendoSwitch)
                {
                    ButtonSR.sprite = SwitchSprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.xbox)
                {
                    ButtonSR.sprite = XBoxSprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.otherJoypad)
                {
                    ButtonSR.sprite = OtherJoypadSprite;
                }
            }
        }

        /// <summary>
        /// Per-frame polling lets the icon track controller changes without any notification from
        /// the detector.
        /// </summary>
        public void Update()
        {
            SetButtonImage();
        }
    }
}
