/*
 * Keeps a UI Image showing the button sprite that matches a controller type read from the shared
 * ControlTypeDetectScript instance. PreCoop selects the next co-op player's controller type.
 * Otherwise IsCoop selects the co-op player's type, and with neither flag the active controller
 * type is used. The sprite is refreshed on enable and again every frame in Update. Mouse input
 * reuses the keys sprite unless UseSpecialMouseSprite is set and a MouseSprite is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TelraVan
{
    public class MultiButtonImageChangerScript : MonoBehaviour
    {
        public bool SetOnUpdate =true;
        /// <summary>
        /// When true, this takes precedence over IsCoop and makes SetButtonImage read
        /// _nextCoopPlayerContType.
        /// </summary>
        public bool PreCoop;
        /// <summary>
        /// Consulted only when PreCoop is false, and switches the source from the active controller
        /// type to _coopPlayerContType.
        /// </summary>
        public bool IsCoop;
        /// <summary>
        /// Affects only the mouse case; without it, or with MouseSprite unassigned, mouse input
        /// shows KeysSprite.
        /// </summary>
        public bool UseSpecialMouseSprite;

        public Sprite PS4Sprite;
        public Sprite XBoxSprite;
        public Sprite KeysSprite;
        public Sprite OtherJoypadSprite;
        public Sprite SwitchSprite;
        public Sprite MouseSprite;

        /// <summary>
        /// The Image whose sprite is swapped; Awake fills it from this object when it is left
        /// unassigned.
        /// </summary>
        public Image ButtonImage;

        /// <summary>
        /// Awake runs before OnEnable, so ButtonImage is resolved before the first SetButtonImage
        /// call reads it.
        /// </summary>
        void Awake()
        {
            if (ButtonImage == null)
            {
                ButtonImage = this.gameObject.GetComponent<Image>();
            }
        }

        /// <summary>
        /// Refreshing here shows the correct icon on the first enabled frame rather than waiting
        /// for Update.
        /// </summary>
        private void OnEnable()
        {
            SetButtonImage();
        }

        /// <summary>
        /// Chooses one of three controller-type fields on the detector, then maps it to a sprite
        /// through an if/else chain. A value matching none of the six listed types leaves the
        /// current sprite unchanged.
        /// </summary>
        public void SetButtonImage()
        {
            // With no detector instance there is nothing to read, so the sprite is left as it is.
            if (ControlTypeDetectScript.controlDetectStatic == null)
            {
                return;
            }

            if (!PreCoop)
            {
                // Single-player path: the mapping follows the controller type currently in use.
                if (!IsCoop)
                {
                    // Keyboard always maps to KeysSprite, and mouse maps to it too unless the
                    // special mouse sprite applies below.
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.keys)
                    {
                        ButtonImage.sprite = KeysSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        if (UseSpecialMouseSprite)
                        {
                            // An unassigned MouseSprite falls back to KeysSprite, so mouse users
                            // still see the keyboard prompt.
                            if (!(MouseSprite == null))
                            {
                                ButtonImage.sprite = MouseSprite;
                            }
                            else
                            {
                                ButtonImage.sprite = KeysSprite;
                            }
                        }
                        else
                        {
                            ButtonImage.sprite = KeysSprite;
                        }
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.ps4)
                    {
                        ButtonImage.sprite = PS4Sprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.nintendoSwitch)
                    {
                        ButtonImage.sprite = SwitchSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.xbox)
                    {
                        ButtonImage.sprite = XBoxSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.otherJoypad)
                    {
                        ButtonImage.sprite = OtherJoypadSprite;
                    }
                }
                else
                {
                    // Co-op path: the same mapping, driven by the co-op player's controller type.
                    if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.keys)
                    {
                        ButtonImage.sprite = KeysSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        if (UseSpecialMouseSprite)
                        {
                            if (!(MouseSprite == null))
                            {
                                ButtonImage.sprite = MouseSprite;
                            }
                            else
                            {
                                ButtonImage.sprite = KeysSprite;
                            }
                        }
                        else
                        {
                            ButtonImage.sprite = KeysSprite;
                        }
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4)
                    {
                        ButtonImage.sprite = PS4Sprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.nintendoSwitch)
                    {
                        ButtonImage.sprite = SwitchSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.xbox)
                    {
                        ButtonImage.sprite = XBoxSprite;
                    }
                    else if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.otherJoypad)
                    {
                        ButtonImage.sprite = OtherJoypadSprite;
                    }
                }
            }
            else
            {
                // PreCoop path: the same mapping, driven by _nextCoopPlayerContType.
                if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.keys)
                {
                    ButtonImage.sprite = KeysSprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    if (UseSpecialMouseSprite)
                    {
                        if (!(MouseSprite == null))
                        {
                            ButtonImage.sprite = MouseSprite;
                        }
                        else
                        {
                            ButtonImage.sprite = KeysSprite;
                        }
                    }
                    else
                    {
                        ButtonImage.sprite = KeysSprite;
                    }
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4)
                {
                    ButtonImage.sprite = PS4Sprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.nintendoSwitch)
                {
                    ButtonImage.sprite = SwitchSprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.xbox)
                {
                    ButtonImage.sprite = XBoxSprite;
                }
                else if (ControlTypeDetectScript.controlDetectStatic._nextCoopPlayerContType == ControlTypeDetectScript.CurrentControllerType.otherJoypad)
                {
                    ButtonImage.sprite = OtherJoypadSprite;
                }
            }
        }

        /// <summary>
        /// Re-evaluating every frame makes the icon follow a controller switch without any event,
        /// at the cost of a few enum comparisons per frame.
        /// </summary>
        public void Update()
        {
            SetButtonImage();
        }
    }
}
