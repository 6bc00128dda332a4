/*
 * Menu button for the ship-select screen that, depending on its MenuButtonType, changes a player's
 * ship or the game mode, or marks a player ready, through BasicMenuScript. Player-two types are
 * flagged as co-op in Awake, and in a co-op menu each button reacts to the mouse only when the
 * mouse belongs to its side: the co-op player's buttons if that player has the mouse, otherwise
 * player one's. Mouse clicks act on which half of the button is hovered, while other controllers
 * just cycle. Hover and select set a short realtime lock that a coroutine clears after 0.1
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TelraVan
{
    public class ShipSelectorButtons : AbstractUIButton, ISelectHandler
    {
        private Button thisButton;
        /// <summary>
        /// Set by a hover or a select and cleared in OnEnable and by UnlockSelectCo 0.1 seconds
        /// later; OnSelect does nothing while it is set.
        /// </summary>
        private bool selectLocked;
        /// <summary>
        /// Replaced in Awake by this object's own Animator, so a value assigned in the inspector is
        /// discarded.
        /// </summary>
        public Animator ThisAnimator;

        /// <summary>
        /// Fixed per type in Awake, 0 to 4 in the enum's order; OnMouseExit treats 0 and 3 as ship
        /// buttons and 1 as the mode button.
        /// </summary>
        [HideInInspector]
        public int ButtonNumber;

        public enum MenuButtonType
        {
            P1ShipSelect, P1ModeSelect, P1Ready, P2ShipSelect, P2Ready

        }

        public MenuButtonType menuButtonType;

        /// <summary>
        /// Receives every ship, mode and ready action these buttons trigger.
        /// </summary>
        public BasicMenuScript mainMenuController;

        /// <summary>
        /// Awake sets this true for P2ShipSelect and P2Ready but never sets it false, so the other
        /// types keep their inspector value.
        /// </summary>
        public bool isCoop;

        public bool MouseIsOverlappingRight = false;
        public bool MouseIsOverlappingLeft = false;

        void Awake()
        {
            MouseIsOverlappingRight = false;
            MouseIsOverlappingLeft = false;

            thisButton = gameObject.GetComponent<Button>();

            switch (menuButtonType)
            {
                case MenuButtonType.P1ShipSelect:
                    ButtonNumber = 0;
                    break;
                case MenuButtonType.P1ModeSelect:
                    ButtonNumber = 1;
                    break;
                case MenuButtonType.P1Ready:
                    ButtonNumber = 2;
                    break;

                case MenuButtonType.P2ShipSelect:
                    isCoop = true;
                    ButtonNumber = 3;
                    break;
                case MenuButtonType.P2Ready:
                    isCoop = true;
                    ButtonNumber = 4;
                    break;
            }

            ThisAnimator = gameObject.GetComponent<Animator>();
        }

        /// <summary>
        /// Clears a lock left over if the object was disabled during the wait, since Unity stops a
        /// disabled object's coroutines.
        /// </summary>
        private void OnEnable()
        {
            selectLocked = false;

        }


        // Update is called once per frame
        void Update()
        {
            // Sets the SemiMouseHighlighted animator flag on the ship-select button: true while
            // the mouse is the active input but neither half is hovered, false otherwise.
            if(isCoop == false)
            {
                if(menuButtonType == MenuButtonType.P1ShipSelect)
                {
                    if(ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        if (MouseIsOverlappingLeft == true || MouseIsOverlappingRight == true)
                        {
                            ThisAnimator.SetBool("SemiMouseHighlighted", false);

                        }
                        else
                        {
                            ThisAnimator.SetBool("SemiMouseHighlighted", true);

                        }
                    }
                    else
                    {
                        ThisAnimator.SetBool("SemiMouseHighlighted", false);
                    }

                    
                }
            }
            else
            {
                // In co-op the flag is driven for P2ShipSelect when the co-op player owns a mouse
                // and is using it, and for P1ShipSelect only when the co-op player has no mouse;
                // other buttons are left alone.
                if(ControlTypeDetectScript.controlDetectStatic != null)
                {
                    if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer != null)
                    {
                        if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasMouse == true)
                        {
                            if (menuButtonType == MenuButtonType.P2ShipSelect)
                            {
                                if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                                {
                                    if (MouseIsOverlappingLeft == true || MouseIsOverlappingRight == true)
                                    {
                                        ThisAnimator.SetBool("SemiMouseHighlighted", false);

                                    }
                                    else
                                    {
                                        ThisAnimator.SetBool("SemiMouseHighlighted", true);

                                    }
                                }
                                else
                                {
                                    ThisAnimator.SetBool("SemiMouseHighlighted", false);
                                }
                            }
                        }
                        else
                        {
                            if (menuButtonType == MenuButtonType.P1ShipSelect)
                            {
                                if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                                {
                                    if (MouseIsOverlappingLeft == true || MouseIsOverlappingRight == true)
                                    {
                                        ThisAnimator.SetBool("SemiMouseHighlighted", false);

                                    }
                                    else
                                    {
                                        ThisAnimator.SetBool("SemiMouseHighlighted", true);

                                    }


                                }
                                else
                                {
                                    ThisAnimator.SetBool("SemiMouseHighlighted", false);
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// With a mouse, the hovered half picks the direction, and if neither half is hovered the
        /// click does nothing. Other input ignores the halves and cycles.
        /// </summary>
        public override void OnClick()
        {
            switch (menuButtonType)
            {
                case MenuButtonType.P1ShipSelect:
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        if (MouseIsOverlappingRight == true)
                        {
                            mainMenuController.NextShipUp(isCoop);
                            // Player one steps up at pitch 1 and down at pitch 1.2, so the two
                            // directions sound different.
                            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1, TheBrain.control.MidVol);
                        }
                        else if (MouseIsOverlappingLeft == true)
                        {
                            mainMenuController.NextShipDown(isCoop);
                            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.MidVol);
                        }
                            
                    }
                    else
                    {
                        // false cycles player one's ship; the P2 case passes true.
                        mainMenuController.CycleShips(false);
                    }
                    

                    break;
                case MenuButtonType.P1ModeSelect:
                    if (ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        if (MouseIsOverlappingRight == true)
                        {
                            // The game mode has only a player-one button, so no side is passed.
                            mainMenuController.NextGameModeUp();
                        }
                        else if (MouseIsOverlappingLeft == true)
                        {
                            mainMenuController.NextGameModeDown();
                        }
                    }
                    else
                    {
                        mainMenuController.CycleGameMode();
                    }
                    break;
                case MenuButtonType.P1Ready:
                    // Acts only once: after Player1Ready this check fails, so later clicks are
                    // silent, and player one's ship-select buttons become non-interactable.
                    if (mainMenuController.P1Ready == false)
                    {
                        mainMenuController.Player1Ready();
                        mainMenuController.MakeP1ShipSelectorCoopButtonsNotInteractable();

                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1, TheBrain.control.HighVol);
                    }

                    break;

                case MenuButtonType.P2ShipSelect:

                    // Player two is tested against the co-op player's controller type, not the
                    // active controller type used for player one.
                    if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        ControlTypeDetectScript.controlDetectStatic._coopMouseActiveLastFrame = true; // just to make sure this is true
                        if (MouseIsOverlappingRight == true)
                        {
                            mainMenuController.NextShipUp(isCoop);
                            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.MidVol);
                        }
                        else if (MouseIsOverlappingLeft == true)
                        {
                            mainMenuController.NextShipDown(isCoop);
                            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.MidVol);
                        }
                        ControlTypeDetectScript.controlDetectStatic._coopMouseActiveLastFrame = true;
                    }
                    else
                    {
                        mainMenuController.CycleShips(true);
                    }
                    break;
                case MenuButtonType.P2Ready:
                    if (mainMenuController.P2Ready == false)
                    {
                        mainMenuController.Player2Ready();
                        mainMenuController.MakeP2ShipSelectorCoopButtonsNotInteractable();

                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, transform, 1, TheBrain.control.HighVol);
                    }

                    break;
            }

        }

        /// <summary>
        /// Reacts to a hover only on the side that owns the mouse. In a co-op menu, if the co-op
        /// player holds and uses the mouse only co-op buttons react, otherwise only player one's
        /// do; outside co-op only player one's buttons react.
        /// </summary>
        public override void OnMouseOver()
        {
            if(ControlTypeDetectScript.controlDetectStatic.isCoop == true)
            {
                if (ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.controllers.hasMouse == true && ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    if (isCoop == true)
                    {
                        base.OnMouseOver();

                        // Clears the UI selection only when it is a ship-select button on the same
                        // side, so the other player's controller selection survives the hover.
                        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<ShipSelectorButtons>() != null)
                        {
                            if (EventSystem.current.currentSelectedGameObject.GetComponent<ShipSelectorButtons>().isCoop == true)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                            }
                        }


                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1, TheBrain.control.MidVol);
                        // Starts the 0.1 second realtime lock during which OnSelect returns early.
                        selectLocked = true;
                        StopCoroutine(UnlockSelectCo());
                        StartCoroutine(UnlockSelectCo());
                    }
                }
                else
                {
                    if (isCoop == false)
                    {
                        base.OnMouseOver();

                        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<ShipSelectorButtons>() != null)
                        {
                            if (EventSystem.current.currentSelectedGameObject.GetComponent<ShipSelectorButtons>().isCoop == false)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                            }
                        }

                        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1, TheBrain.control.MidVol);
                        selectLocked = true;
                        StopCoroutine(UnlockSelectCo());
                        StartCoroutine(UnlockSelectCo());
                    }
                }
            }
            else
            {
                if (isCoop == false)
                {
                    base.OnMouseOver();
                    // Outside co-op the selection is cleared without checking which button holds
                    // it.
                    EventSystem.current.SetSelectedGameObject(null);
                    TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1, TheBrain.control.MidVol);
                    selectLocked = true;
                    StopCoroutine(UnlockSelectCo());
                    StartCoroutine(UnlockSelectCo());
                }
            }
            
        }

        /// <summary>
        /// On leaving, the ship buttons (0 and 3) ask the menu to recheck whether that side's
        /// current ship is unlocked, and the mode button (1) rechecks whether the mode is
        /// available; the ready buttons skip this.
        /// </summary>
        public override void OnMouseExit()
        {
            if (ButtonNumber == 0 || ButtonNumber == 3)
            {
                if (isCoop == true)
                {
                    mainMenuController.CheckIfCurrentShipUnlocked(true);
                }
                else
                {
                    mainMenuController.CheckIfCurrentShipUnlocked(false);
                }
            }
            else if (ButtonNumber == 1)
            {
                mainMenuController.CheckIfGameModeAvailable();
            }

            // In co-op, the cursor is reset to the arrow and a same-side selection cleared, but
            // only for buttons on the side using the mouse; the base exit handler runs only
            // outside co-op and only for player one's buttons.
            if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
            {
                if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                {
                    if (isCoop == true)
                    {
                        Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<ShipSelectorButtons>() != null)
                        {
                            if (EventSystem.current.currentSelectedGameObject.GetComponent<ShipSelectorButtons>().isCoop == true)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(null);
                            }
                        }
                    }

                }
                else
                {

                    if (isCoop == false)
                    {
                        Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                        if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<ShipSelectorButtons>() != null)
                        {
                            if (EventSystem.current.currentSelectedGameObject.GetComponent<ShipSelectorButtons>().isCoop == false)
                            {
                                EventSystem.current.SetSelectedGameObject(null);
                                EventSystem.current.SetSelectedGameObject(null);
                            }
                        }
                    }


                }

            }
            else
            {
                if (isCoop == false)
                {
                    base.OnMouseExit();
                }

            }

        }

        /// <summary>
        /// Called when the button becomes selected. Unless already locked, it starts the lock for
        /// buttons on the side chosen by the co-op player's controller type, or for player one's
        /// buttons outside co-op; other buttons leave it alone.
        /// </summary>
        public void OnSelect(BaseEventData eventData)
        {
            if (!selectLocked)
            {



                if (ControlTypeDetectScript.controlDetectStatic.isCoop == true)
                {
                    if (ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.mouse)
                    {
                        if (isCoop == true)
                        {
                            selectLocked = true;
                            StopCoroutine(UnlockSelectCo());
                            StartCoroutine(UnlockSelectCo());
                        }

                    }
                    else
                    {
                        if (isCoop == false)
                        {
                            selectLocked = true;
                            StopCoroutine(UnlockSelectCo());
                            StartCoroutine(UnlockSelectCo());
                        }
                    }

                }
                else
                {
                    if (isCoop == false)
                    {
                        selectLocked = true;
                        StopCoroutine(UnlockSelectCo());
                        StartCoroutine(UnlockSelectCo());
                    }
                }


            }
        }

        /// <summary>
        /// Waits in unscaled time, so the unlock still happens when Time.timeScale is zero.
        /// </summary>
        IEnumerator UnlockSelectCo()
        {
            yield return new WaitForSecondsRealtime(0.1f);
            selectLocked = false;
        }
    }
}
