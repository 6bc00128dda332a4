/*
 * Each frame, shows or hides a menu arrow image depending on whether the selection it steps
 * through is already at that arrow's end. The selection is the player-one game mode, the
 * player-one ship index or the player-two ship index. While the arrow is visible, a hover check
 * compares the mouse's world position with the arrow's collider. It records the result in the
 * shared ShipSelectorButtons flags MouseIsOverlappingRight and MouseIsOverlappingLeft. It also
 * sets the image alpha to 0.7 when the mouse is in use but off the arrow, and to 1.0 otherwise.
 */
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

namespace TelraVan
{
    //////////////////////////////////////////////////////////////////////////
    // This is the script for when you need to turn an arrow or whatever
    // into a working accessory of whatever menu it's a part of
    //////////////////////////////////////////////////////////////////////////
    public class ArrowOnOffScript : MonoBehaviour
    {
        /// <summary>
        /// When true, the arrow follows P2Ship and uses the co-op controller type for hover, and
        /// IsGameMode is never read.
        /// </summary>
        public bool IsCoop;
        /// <summary>
        /// Picks which end of the range hides this arrow and which of the two overlap flags it
        /// writes.
        /// </summary>
        public bool IsRight;
        /// <summary>
        /// Only consulted when IsCoop is false, switching the arrow from the ship index to the game
        /// mode.
        /// </summary>
        public bool IsGameMode;

        /// <summary>
        /// Filled in Awake from the same GameObject; every branch of Update writes to it, so an
        /// Image must be present.
        /// </summary>
        private Image ThisImage;
        public BasicMenuScript mainMenuScript;
        /// <summary>
        /// Both this and ThisShipSelectrorButton must be assigned, or the hover checks leave the
        /// color and the overlap flags untouched.
        /// </summary>
        public Collider2D ThisColl2D;
        public ShipSelectorButtons ThisShipSelectrorButton;
        
        private void Awake()
        {
            ThisImage = gameObject.GetComponent<Image>();
        }

        void Update()
        {
            if (!IsCoop)
            {
                if (IsGameMode)
                {
                    if (IsRight)
                    {
                        // The right game-mode arrow hides on ToTheDeath, the opposite end from the
                        // ProtectMother case below.
                        if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath)
                        {
                            ThisImage.enabled = false;
                            return;
                        }

                        ThisImage.enabled = true;
                        CheckForMouseOver();
                        return;
                    }

                    // The left game mode arrow hides on ProtectMother, as that mode is the
                    // first entry.
                    if (TheBrain.control.CurrentGameMode == TheBrain.GameMode.ProtectMother)
                    {
                        ThisImage.enabled = false;
                        return;
                    }

                    ThisImage.enabled = true;
                    CheckForMouseOver();
                    return;
                }

                ////////////////////////////////////////////////////////////////////
                // Else we're just looking at the ship selector and not the game mode
                if (IsRight)
                {
                    // Player one's right arrow hides at ship index 9 and the left at index 0, the
                    // two bounds this code uses for the ship list.
                    if (TheBrain.control.P1Ship == 9)
                    {
                        ThisImage.enabled = false;
                        return;
                    }

                    ThisImage.enabled = true;
                    CheckForMouseOver();
                    return;
                }
                if (TheBrain.control.P1Ship == 0)
                {
                    ThisImage.enabled = false;
                    return;
                }

                ThisImage.enabled = true;
                CheckForMouseOver();
                return;
            }

            // Co-op branch: the same 0 and 9 bounds are applied to player two's ship, and hover
            // uses the player-two check.
            if (IsRight)
            {
                if (TheBrain.control.P2Ship == 9)
                {
                    ThisImage.enabled = false;
                    return;
                }

                ThisImage.enabled = true;
                CheckForMouseOverP2();
                return;
            }
            if (TheBrain.control.P2Ship == 0)
            {
                ThisImage.enabled = false;
                return;
            }

            ThisImage.enabled = true;
            CheckForMouseOverP2();
        }

        public void CheckForMouseOver()
        {
            // Skips all hover handling, including the alpha change, when either reference is
            // missing.
            if (ThisColl2D != null && ThisShipSelectrorButton != null)
            {
                ////////////////////////////////////////////////////////////////  
                // Check to see if the player is using the mouse
                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    // Needs a camera tagged MainCamera; the conversion to Vector2 drops z, so only
                    // the x and y position is tested against the 2D collider.
                    Vector2 MouseWorldCoord = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    if (ThisColl2D.OverlapPoint(MouseWorldCoord))
                    {
                        if (IsRight)
                        {
                            // Setting one side and clearing the other leaves at most one overlap
                            // flag true after this arrow is hovered.
                            ThisShipSelectrorButton.MouseIsOverlappingRight = true;
                            ThisShipSelectrorButton.MouseIsOverlappingLeft = false;
                        }
                        else
                        {
                            ThisShipSelectrorButton.MouseIsOverlappingLeft = true;
                            ThisShipSelectrorButton.MouseIsOverlappingRight = false;
                        }

                        ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b, 1.0f);
                        return;
                    }

                    // Only this arrow's own flag is cleared, so a hover recorded by the opposite
                    // arrow is kept.
                    if (IsRight)
                    {
                        ThisShipSelectrorButton.MouseIsOverlappingRight = false;
                    }
                    else
                    {
                        ThisShipSelectrorButton.MouseIsOverlappingLeft = false;
                    }

                    // The alpha is dimmed to 0.7 to show that the mouse is active but not over
                    // this arrow.
                    ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b, 0.7f);
                    return;
                }

                // When the active controller is not the mouse, this arrow's hover flag is cleared
                // and the arrow stays fully opaque.
                if (IsRight)
                {
                    ThisShipSelectrorButton.MouseIsOverlappingRight = false;
                }
                else
                {
                    ThisShipSelectrorButton.MouseIsOverlappingLeft = false;
                }

                ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b, 1.0f);
            }
        }

        /// <summary>
        /// Mirrors CheckForMouseOver, but reads the co-op player's controller type instead of the
        /// active one.
        /// </summary>
        public void CheckForMouseOverP2()
        {
            if (ThisColl2D != null && ThisShipSelectrorButton != null)
            {
                ////////////////////////////////////////////////////////////////  
                // Check to see if the player is using the mouse
                if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    Vector2 MouseWorldCoord = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // Set on every frame that the co-op controller is the mouse and the references
                    // exist, whether or not the cursor is over the arrow.
                    ControlTypeDetectScript.controlDetectStatic._coopMouseActiveLastFrame = true;
                    if (ThisColl2D.OverlapPoint(MouseWorldCoord))
                    {
                        if (IsRight)
                        {
                            ThisShipSelectrorButton.MouseIsOverlappingRight = true;
                            ThisShipSelectrorButton.MouseIsOverlappingLeft = false;
                        }
                        else
                        {
                            ThisShipSelectrorButton.MouseIsOverlappingLeft = true;
                            ThisShipSelectrorButton.MouseIsOverlappingRight = false;
                        }

                        ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b, 1.0f);
                        return;
                    }

                    if (IsRight)
                    {
                        ThisShipSelectrorButton.MouseIsOverlappingRight = false;
                    }
                    else
                    {
                        ThisShipSelectrorButton.MouseIsOverlappingLeft = false;
                    }

                    ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b, 0.7f);
                    return;
                }

                if (IsRight)
                {
                    ThisShipSelectrorButton.MouseIsOverlappingRight = false;
                }
                else
                {
                    ThisShipSelectrorButton.MouseIsOverlappingLeft = false;
                }

                ThisImage.color = new Color(ThisImage.color.r, ThisImage.color.g, ThisImage.color.b, 1.0f);
            }
        }
    }
}
