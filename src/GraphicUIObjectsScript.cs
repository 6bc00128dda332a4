/*
 * Drives one settings-menu control: each instance is set to a UIObjectType and holds a toggle,
 * button or TMP dropdown plus a text label. On enable it fills or updates the control and its
 * label from TheBrain.control._gameSettings, and for V-Sync it also applies
 * QualitySettings.vSyncCount. On click it applies or cycles the setting, writes it to
 * _gameSettings, pushes it to Screen, QualitySettings or Application, and stores it with
 * ZPlayerPrefs. The V-Sync control uses LinkedUIObject to lock or unlock its partner frame-rate
 * button and to rewrite that button's label, and mouse over and exit swap the cursor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TelraVan
{
    public class GraphicUIObjectsScript : MonoBehaviour, IPointerEnterHandler
    {

        public Toggle thisToggle;
        public Button thisButton;
        public TMP_Dropdown thisDropDown;
        public TextMeshProUGUI InfoTMP;
        /// <summary>
        /// Partner control changed by the V-Sync cases of OnClick. On a VSyncButton it needs a
        /// thisButton and an InfoTMP, or clicking throws.
        /// </summary>
        public GraphicUIObjectsScript LinkedUIObject;
        /// <summary>
        /// Selects which branch OnEnable and OnClick run. Only resDD, fullScreenToggle,
        /// VSyncButton, AFToggle, FPSButton and AAButton have branches; none, displayDD and
        /// VibrationToggle do nothing.
        /// </summary>
        public UIObjectType uiObjectType;
        /// <summary>
        /// True only while OnEnable runs. OnClick returns at once during that time, so
        /// value-changed events raised by setting isOn or value there do not re-save or re-apply
        /// settings.
        /// </summary>
        bool dontAllowOnClick;
        /// <summary>
        /// Updated each frame in Update to show whether this object is the EventSystem's current
        /// selection.
        /// </summary>
        bool buttonSelected;


        public enum UIObjectType
        {
            none, displayDD, resDD, fullScreenToggle,  VSyncButton, AFToggle, FPSButton, AAButton, VibrationToggle
        }

		/// <summary>
		/// Syncs the control to the stored settings each time the object becomes active, without
		/// writing ZPlayerPrefs. Every branch except AFToggle does nothing when TheBrain.control is
		/// null.
		/// </summary>
		void OnEnable()
		{
            dontAllowOnClick = true;
            switch (uiObjectType)
            {
                case UIObjectType.resDD:
                    if (TheBrain.control != null)
                    {
                        // Rebuilds the options from LongTermMemory's resolution list and appends
                        // each new width and height to resolutionWidths and resolutionHeights,
                        // which OnClick reads by dropdown index. Only runs of identical adjacent
                        // sizes are collapsed: 1920x1080, 1920x1080, 1280x720 gives two options,
                        // while a size that reappears after a different one is added again.
                        thisDropDown.options.Clear();
                        // Starting from 0 x 0 means the first entry is always added, unless it is
                        // itself 0 x 0.
                        int tempHolderWidth = 0;
                        int tempHolderHeight = 0;
                        // Stays -1 when no option matches the saved DesiredScreenWidth and
                        // DesiredScreenHeight, and the dropdown then keeps its current value.
                        int valueIndexCounter = -1;
                       
                        for (int r = 0; r < LongTermMemory.longTermMemory.resolutionsList.Count; r++)
                        {
                            if (tempHolderWidth != LongTermMemory.longTermMemory.resolutionsList[r].width || tempHolderHeight != LongTermMemory.longTermMemory.resolutionsList[r].height)
                            {
                                thisDropDown.options.Insert(thisDropDown.options.Count, new TMP_Dropdown.OptionData { text = LongTermMemory.longTermMemory.resolutionsList[r].width.ToString() + " x " + LongTermMemory.longTermMemory.resolutionsList[r].height.ToString() });
                                LongTermMemory.longTermMemory.resolutionWidths.Insert(LongTermMemory.longTermMemory.resolutionWidths.Count, LongTermMemory.longTermMemory.resolutionsList[r].width);
                                LongTermMemory.longTermMemory.resolutionHeights.Insert(LongTermMemory.longTermMemory.resolutionHeights.Count, LongTermMemory.longTermMemory.resolutionsList[r].height);
                                if (LongTermMemory.longTermMemory.resolutionsList[r].width == TheBrain.control._gameSettings.DesiredScreenWidth)
                                {
                                    if (LongTermMemory.longTermMemory.resolutionsList[r].height == TheBrain.control._gameSettings.DesiredScreenHeight)
                                    {
                                        // Holds the index of the option just added; the third
                                        // option added gives 2.
                                        valueIndexCounter = (thisDropDown.options.Count - 1);
                                    }
                                }
                            }
                            tempHolderWidth = LongTermMemory.longTermMemory.resolutionsList[r].width;
                            tempHolderHeight = LongTermMemory.longTermMemory.resolutionsList[r].height;
                        }
                        if (valueIndexCounter != -1)
                        {
                            thisDropDown.value = valueIndexCounter;
                        }
                        // The caption is set directly from the selected option. With an empty
                        // resolution list there are no options, and this indexing throws.
                        thisDropDown.captionText.text = thisDropDown.options[thisDropDown.value].text;
                    }
                    break;
                case UIObjectType.fullScreenToggle:
                    if (TheBrain.control != null)
                    {
                        thisToggle.isOn = TheBrain.control._gameSettings.IsFullScreen;
                        if (thisToggle.isOn)
                        {
                            InfoTMP.text = "Full";
                        }
                        else if (thisToggle.isOn == false)
                        {
                            InfoTMP.text = "Windowed";
                        }
                    }
                    break;
                case UIObjectType.VSyncButton:
                    if (TheBrain.control != null)
                    {
                        // The stored level maps to vSyncCount as 0 for Off, 1 for Full and 2 for
                        // Half, and VSyncOn is derived from it. Any other level changes nothing
                        // here.
                        if (TheBrain.control._gameSettings.VSyncLevel == 0)
                        {
                            TheBrain.control._gameSettings.VSyncOn = false;
                            InfoTMP.text = "Off";
                            QualitySettings.vSyncCount = 0;
                        }
                        else if (TheBrain.control._gameSettings.VSyncLevel == 2)
                        {
                            TheBrain.control._gameSettings.VSyncOn = true;
                            InfoTMP.text = "Half";
                            QualitySettings.vSyncCount = 2;
                        }
                        else if (TheBrain.control._gameSettings.VSyncLevel == 1)
                        {
                            TheBrain.control._gameSettings.VSyncOn = true;
                            InfoTMP.text = "Full";
                            QualitySettings.vSyncCount = 1;
                        }
                    }
                    break;
                case UIObjectType.AFToggle:
                    if (TheBrain.control != null)
                    {
                        // When TheBrain.control is null the toggle keeps its scene state, and the
                        // label still follows it.
                        thisToggle.isOn = TheBrain.control._gameSettings.AFOn;
                    }
                    if (thisToggle.isOn)
                    {
                        InfoTMP.text = "Anisotropic filtering on";
                    }
                    else
                    {
                        InfoTMP.text = "Anisotropic filtering off";
                    }
                    break;
                case UIObjectType.FPSButton:
                    if (TheBrain.control != null)
                    {

                        // V-Sync takes precedence: while it is on, the button is disabled and
                        // shows a fixed label. Otherwise a FrameRate of 0 shows Free FPS and any
                        // other value shows a label such as 60FPS.
                        if (TheBrain.control._gameSettings.VSyncOn)
                        {
                            InfoTMP.text = "FPS V-Sync controlled";
                            thisButton.interactable = false;
                        }
                        else if (TheBrain.control._gameSettings.FrameRate == 0)
                        {
                            InfoTMP.text = "Free FPS";
                            thisButton.interactable = true;
                        }
                        else
                        {
                            InfoTMP.text = TheBrain.control._gameSettings.FrameRate.ToString() + "FPS";
                            thisButton.interactable = true;
                        }
                    }
                    break;
                case UIObjectType.AAButton:
                    if (TheBrain.control != null)
                    {
                        // Levels 0, 1 and 3, and unknown values, all show 0x; only 2, 4 and 8 show
                        // their multiplier. This only sets the label and does not touch
                        // QualitySettings.
                        switch (TheBrain.control._gameSettings.AALevel)
                        {
                            case 0:
                                InfoTMP.text = "0x";
                                break;
                            case 1:
                                InfoTMP.text = "0x";
                                break;
                            case 2:
                                InfoTMP.text = "2x";
                                break;
                            case 3:
                                InfoTMP.text = "0x";
                                break;
                            case 4:
                                InfoTMP.text = "4x";
                                break;
                            case 8:
                                InfoTMP.text = "8x";
                                break;

                            default:
                                InfoTMP.text = "0x";
                                break;
                        }
                    }
                    break;
                default:
                    break;
            }
            dontAllowOnClick = false;
        }

        public void OnPointerEnter(PointerEventData data)
        {
         
        }

		void Update()
		{
            // EventSystem.current must exist, or this throws every frame.
            if(EventSystem.current.currentSelectedGameObject == this.gameObject)
            {
                if (buttonSelected == false)
                {
                    buttonSelected = true;
                }
            }
            else
            {
                buttonSelected = false;
            }

            if(uiObjectType == UIObjectType.FPSButton)
            {
                // The V-Sync Off branch of OnClick writes FrameRate followed by FPS to the linked
                // label, which gives 0FPS when FrameRate is 0. This check turns that into Free FPS
                // on the next frame.
                if (InfoTMP.text == "0FPS")
                {
                    InfoTMP.text = "Free FPS";
                }
            }
		}


        /// <summary>
        /// Applies a user change for this control. Toggles and the dropdown are read as already
        /// holding the new state, while buttons cycle a stored level; the result then goes to
        /// settings, the engine and ZPlayerPrefs.
        /// </summary>
        public void OnClick()
        {
            if (dontAllowOnClick == true)
            {
                return;
            }
            switch (uiObjectType)
            {
                case UIObjectType.resDD:
                   
                    if (TheBrain.control != null)
                    {
                        // Runs the same adjacent-duplicate rebuild as OnEnable but does not
                        // reselect the saved size, so the dropdown keeps its current value.
                        thisDropDown.options.Clear();
                        int tempHolderWidth = 0;
                        int tempHolderHeight = 0;

                        for (int r = 0; r < LongTermMemory.longTermMemory.resolutionsList.Count; r++)
                        {
                            if (tempHolderWidth != LongTermMemory.longTermMemory.resolutionsList[r].width || tempHolderHeight != LongTermMemory.longTermMemory.resolutionsList[r].height)
                            {
                                thisDropDown.options.Insert(thisDropDown.options.Count, new TMP_Dropdown.OptionData { text = LongTermMemory.longTermMemory.resolutionsList[r].width.ToString() + " x " + LongTermMemory.longTermMemory.resolutionsList[r].height.ToString() });
                                LongTermMemory.longTermMemory.resolutionWidths.Insert(LongTermMemory.longTermMemory.resolutionWidths.Count, LongTermMemory.longTermMemory.resolutionsList[r].width);
                                LongTermMemory.longTermMemory.resolutionHeights.Insert(LongTermMemory.longTermMemory.resolutionHeights.Count, LongTermMemory.longTermMemory.resolutionsList[r].height);
                            }
                            tempHolderWidth = LongTermMemory.longTermMemory.resolutionsList[r].width;
                            tempHolderHeight = LongTermMemory.longTermMemory.resolutionsList[r].height;
                        }
                       
                        thisDropDown.captionText.text = thisDropDown.options[thisDropDown.value].text;

                        
                    }
                    // thisDropDown.value picks the width and height from the parallel lists filled
                    // by the rebuilds.
                    TheBrain.control._gameSettings.DesiredScreenWidth = LongTermMemory.longTermMemory.resolutionWidths[thisDropDown.value];
                    TheBrain.control._gameSettings.DesiredScreenHeight = LongTermMemory.longTermMemory.resolutionHeights[thisDropDown.value];
                    ZPlayerPrefs.SetInt("ScreenWidth", TheBrain.control._gameSettings.DesiredScreenWidth);
                    ZPlayerPrefs.SetInt("ScreenHeight", TheBrain.control._gameSettings.DesiredScreenHeight);
                    // The settings fields are set first because the coroutine started here reads
                    // them.
                    SetScreenResolution();
                    break;
                case UIObjectType.fullScreenToggle:

                    if (!thisToggle.isOn)
                    {
                        Debug.Log("Windowed");
                        TheBrain.control._gameSettings.IsFullScreen = false;
                        InfoTMP.text = "Windowed";
                        // Reapplies the current desired size so that Screen.SetResolution receives
                        // the new full-screen flag; the flag is then stored as 0 or 1.
                        SetScreenResolution();
                        ZPlayerPrefs.SetInt("IsFullScreen", 0);
                    }
                    else
                    {
                        Debug.Log("Fullscreen");
                        TheBrain.control._gameSettings.IsFullScreen = true;
                        InfoTMP.text = "Full";
                        SetScreenResolution();
                        ZPlayerPrefs.SetInt("IsFullScreen", 1);
                    }
                
                    break;
                case UIObjectType.VSyncButton:
                    // Cycles 0 (Off) to 2 (Half) to 1 (Full) and back to 0, and any other stored
                    // level goes to Off. Turning V-Sync on disables the linked frame-rate button,
                    // and turning it off re-enables the button and shows the stored FrameRate.
                    switch (TheBrain.control._gameSettings.VSyncLevel)
                    {
                        case 0:
                            TheBrain.control._gameSettings.VSyncOn = true;
                            TheBrain.control._gameSettings.VSyncLevel = 2;
                            InfoTMP.text = "Half";
                            ZPlayerPrefs.SetInt("VSyncOn", 1);
                            ZPlayerPrefs.SetInt("VSyncLevel", 2);
                            LinkedUIObject.thisButton.interactable = false;
                            LinkedUIObject.InfoTMP.text = "FPS V-Sync controlled";
                            QualitySettings.vSyncCount = 2;
                            break;
                        case 2:
                            TheBrain.control._gameSettings.VSyncOn = true;
                            TheBrain.control._gameSettings.VSyncLevel = 1;
                            InfoTMP.text = "Full";
                            ZPlayerPrefs.SetInt("VSyncOn", 1);
                            ZPlayerPrefs.SetInt("VSyncLevel", 1);
                            LinkedUIObject.thisButton.interactable = false;
                            LinkedUIObject.InfoTMP.text = "FPS V-Sync controlled";
                            QualitySettings.vSyncCount = 1;
                            break;
                        case 1:
                            TheBrain.control._gameSettings.VSyncOn = false;
                            TheBrain.control._gameSettings.VSyncLevel = 0;
                            InfoTMP.text = "Off";
                            ZPlayerPrefs.SetInt("VSyncOn", 0);
                            ZPlayerPrefs.SetInt("VSyncLevel", 0);
                            LinkedUIObject.thisButton.interactable = true;
                            LinkedUIObject.InfoTMP.text = TheBrain.control._gameSettings.FrameRate.ToString() + "FPS";
                            QualitySettings.vSyncCount = 0;
                            break;
                        default:
                            TheBrain.control._gameSettings.VSyncOn = false;
                            TheBrain.control._gameSettings.VSyncLevel = 0;
                            InfoTMP.text = "Off";
                            ZPlayerPrefs.SetInt("VSyncOn", 0);
                            ZPlayerPrefs.SetInt("VSyncLevel", 0);
                            LinkedUIObject.thisButton.interactable = true;
                            LinkedUIObject.InfoTMP.text = TheBrain.control._gameSettings.FrameRate.ToString() + "FPS";
                            QualitySettings.vSyncCount = 0;
                            break;
                    }
                    break;
                case UIObjectType.AFToggle:
                    // The toggle state selects Enable or Disable for anisotropic filtering, stored
                    // as 1 or 0.
                    if (thisToggle.isOn)
                    {
                        Debug.Log("AF on");
                        TheBrain.control._gameSettings.AFOn = true;
                        InfoTMP.text = "Anisotropic filtering on";
                        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;
                        ZPlayerPrefs.SetInt("AFOn", 1);
                    }
                    else
                    {
                        Debug.Log("AF off");
                        TheBrain.control._gameSettings.AFOn = false;
                        InfoTMP.text = "Anisotropic filtering off";
                        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
                        ZPlayerPrefs.SetInt("AFOn", 0);
                    }
                    break;
                case UIObjectType.FPSButton:
                    // Frame-rate cycling runs only while V-Sync is off; otherwise clicks change
                    // nothing.
                    if (TheBrain.control._gameSettings.VSyncOn == false)
                    {
                        // Makes 0, the Free FPS entry, the first item and inserts it only once.
                        // FrameRatesSupportedList must be non-empty, or this index throws.
                        if (LongTermMemory.longTermMemory.FrameRatesSupportedList[0] != 0)
                        {

                            LongTermMemory.longTermMemory.FrameRatesSupportedList.Insert(0, 0);
                        }
                        // Finds the stored FrameRate and moves to the next entry, wrapping from
                        // the last one to index 0. With [0, 30, 60], 30 becomes 60, 60 becomes 0
                        // (Free FPS) and 0 becomes 30; if the stored rate is not in the list,
                        // nothing changes.
                        for (int r = 0; r < LongTermMemory.longTermMemory.FrameRatesSupportedList.Count; r++)
                        {
                            if (LongTermMemory.longTermMemory.FrameRatesSupportedList[r] == TheBrain.control._gameSettings.FrameRate)
                            {
                                if (r == (LongTermMemory.longTermMemory.FrameRatesSupportedList.Count - 1))
                                {
                                    TheBrain.control._gameSettings.FrameRate = LongTermMemory.longTermMemory.FrameRatesSupportedList[0];
                                    if (TheBrain.control._gameSettings.FrameRate == 0)
                                    {
                                        InfoTMP.text = "Free FPS";
                                        ZPlayerPrefs.SetInt("FrameRate", 0);
                                        // vSyncCount is cleared because Unity ignores
                                        // targetFrameRate while vSyncCount is non-zero.
                                        QualitySettings.vSyncCount = 0;
                                        Application.targetFrameRate = 0;
                                    }
                                    else
                                    {
                                        InfoTMP.text = (TheBrain.control._gameSettings.FrameRate).ToString() + "FPS";
                                        ZPlayerPrefs.SetInt("FrameRate", TheBrain.control._gameSettings.FrameRate);
                                        QualitySettings.vSyncCount = 0;
                                        Application.targetFrameRate = TheBrain.control._gameSettings.FrameRate;
                                    }
                                }
                                else
                                {
                                    TheBrain.control._gameSettings.FrameRate = LongTermMemory.longTermMemory.FrameRatesSupportedList[(r + 1)];
                                    if (TheBrain.control._gameSettings.FrameRate == 0)
                                    {
                                        InfoTMP.text = "Free FPS";
                                        ZPlayerPrefs.SetInt("FrameRate", 0);
                                        QualitySettings.vSyncCount = 0;
                                        Application.targetFrameRate = 0;
                                    }
                                    else
                                    {
                                        InfoTMP.text = (TheBrain.control._gameSettings.FrameRate).ToString() + "FPS";
                                        ZPlayerPrefs.SetInt("FrameRate", TheBrain.control._gameSettings.FrameRate);
                                        QualitySettings.vSyncCount = 0;
                                        Application.targetFrameRate = TheBrain.control._gameSettings.FrameRate;
                                    }
                                }
                                // Stops at the first match, so each click advances the rate by
                                // exactly one step.
                                break;
                            }
                        }
                    }

                    break;
                case UIObjectType.AAButton:
                    // Cycles the anti-aliasing sample count through 0, 2, 4 and 8 and back to 0. A
                    // stored 1, 3 or any other value restarts at 2.
                    switch (TheBrain.control._gameSettings.AALevel)
                    {
                        case 0:
                            TheBrain.control._gameSettings.AALevel = 2;
                            QualitySettings.antiAliasing = 2;
                            InfoTMP.text = "2x";
                            ZPlayerPrefs.SetInt("AALevel", 2);
                            break;
                        case 2:
                            TheBrain.control._gameSettings.AALevel = 4;
                            QualitySettings.antiAliasing = 4;
                            InfoTMP.text = "4x";
                            ZPlayerPrefs.SetInt("AALevel", 4);
                            break;
                        case 4:
                            TheBrain.control._gameSettings.AALevel = 8;
                            QualitySettings.antiAliasing = 8;
                            InfoTMP.text = "8x";
                            ZPlayerPrefs.SetInt("AALevel", 8);
                            break;
                        case 8:
                            TheBrain.control._gameSettings.AALevel = 0;
                            QualitySettings.antiAliasing = 0;
                            InfoTMP.text = "0x";
                            ZPlayerPrefs.SetInt("AALevel", 0);
                            break;
                        case 1:
                            TheBrain.control._gameSettings.AALevel = 2;
                            QualitySettings.antiAliasing = 2;
                            InfoTMP.text = "2x";
                            ZPlayerPrefs.SetInt("AALevel", 2);
                            break;
                        case 3:
                            TheBrain.control._gameSettings.AALevel = 2;
                            QualitySettings.antiAliasing = 2;
                            InfoTMP.text = "2x";
                            ZPlayerPrefs.SetInt("AALevel", 2);
                            break;
                        default:
                            TheBrain.control._gameSettings.AALevel = 2;
                            QualitySettings.antiAliasing = 2;
                            InfoTMP.text = "2x";
                            ZPlayerPrefs.SetInt("AALevel", 2);
                            break;

                    }
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// Starts the coroutine that calls Screen.SetResolution with the current _gameSettings
        /// width, height and full-screen flag.
        /// </summary>
        public void SetScreenResolution()
        {
            StopCoroutine(SetScreenResolutionCo());
            StartCoroutine(SetScreenResolutionCo());
        }
        /// <summary>
        /// Applies the resolution immediately, then yields for one frame before finishing.
        /// </summary>
        IEnumerator SetScreenResolutionCo()
        {
            Screen.SetResolution(TheBrain.control._gameSettings.DesiredScreenWidth, TheBrain.control._gameSettings.DesiredScreenHeight, TheBrain.control._gameSettings.IsFullScreen);
            yield return null;
        }

        /// <summary>
        /// Sets TheBrain.control's hand cursor with its hotspot at the texture's top-left corner;
        /// OnMouseExit restores the arrow cursor the same way.
        /// </summary>
        public void OnMouseOver()
        {
            Cursor.SetCursor(TheBrain.control.HandCursor, Vector2.zero, CursorMode.Auto);
        }

        public void OnMouseExit()
        {
            Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
        }
    }
}
