/*
 * Holds a pending screen resolution that the player steps through from
 * LongTermMemory.longTermMemory.resolutionsList, and writes it as "WxH" into the menu's two
 * resolution labels. OnEnable loads the saved size and finds its list index. ChangeResUp and
 * ChangeResDown move the index with wraparound. SetScreenResolution applies the pending size only
 * if it differs from _gameSettings. Applying turns the cameras off, saves the size to ZPlayerPrefs
 * and _gameSettings, calls Screen.SetResolution with the saved fullscreen flag, and turns the
 * cameras back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TelraVan{
	public class ResPanelScript : MonoBehaviour {
	
	    public int WantedWidth; // Set in OnEnable from the game settings
	    public int WantedHeight; // Set in OnEnable from the game settings
	    /// <summary>
	    /// Index into resolutionsList of the pending resolution. It is 0 when the saved size is not
	    /// in the list.
	    /// </summary>
	    public int CurrentResListIndex;
	    public BasicMenuScript mainMenuController;
	
	    void OnEnable() {
	        WantedWidth = TheBrain.control._gameSettings.DesiredScreenWidth;
	        WantedHeight = TheBrain.control._gameSettings.DesiredScreenHeight;
	        // Must run after WantedWidth and WantedHeight are loaded, because the search compares
	        // against them.
	        CurrentResListIndex = SetCurrentResListIndex();
	    }
	
	    public void ChangeResUp() {
	        // Wraps past the end. Example: with three entries and index 2, the next step goes to
	        // index 0.
	        if (CurrentResListIndex < LongTermMemory.longTermMemory.resolutionsList.Count - 1) {
	            CurrentResListIndex += 1;
	            WantedWidth = LongTermMemory.longTermMemory.resolutionsList[CurrentResListIndex].width;
	            WantedHeight = LongTermMemory.longTermMemory.resolutionsList[CurrentResListIndex].height;
	            // Both labels get the same text, for example "1920x1080".
	            mainMenuController.ResDullTMP.text = WantedWidth.ToString() + "x" + WantedHeight.ToString();
	            mainMenuController.ResGlowTMP.text = WantedWidth.ToString() + "x" + WantedHeight.ToString();
	        } else {
	            CurrentResListIndex = 0;
	            WantedWidth = LongTermMemory.longTermMemory.resolutionsList[CurrentResListIndex].width;
	            WantedHeight = LongTermMemory.longTermMemory.resolutionsList[CurrentResListIndex].height;
	            mainMenuController.ResDullTMP.text = WantedWidth.ToString() + "x" + WantedHeight.ToString();
	            mainMenuController.ResGlowTMP.text = WantedWidth.ToString() + "x" + WantedHeight.ToString();
	        }
	        
	        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1.2f, TheBrain.control.MidVol);
	    }
	
	    public void ChangeResDown() {
	        // Wraps below zero to the last entry. Both step methods need a non-empty list, since
	        // an empty one makes them read index 0 or -1 out of range.
	        if (CurrentResListIndex > 0) {
	            CurrentResListIndex -= 1;
	            WantedWidth = LongTermMemory.longTermMemory.resolutionsList[CurrentResListIndex].width;
	            WantedHeight = LongTermMemory.longTermMemory.resolutionsList[CurrentResListIndex].height;
	            mainMenuController.ResDullTMP.text = WantedWidth.ToString() + "x" + WantedHeight.ToString();
	            mainMenuController.ResGlowTMP.text = WantedWidth.ToString() + "x" + WantedHeight.ToString();
	        } else {
	            CurrentResListIndex = LongTermMemory.longTermMemory.resolutionsList.Count - 1;
	            WantedWidth = LongTermMemory.longTermMemory.resolutionsList[CurrentResListIndex].width;
	            WantedHeight = LongTermMemory.longTermMemory.resolutionsList[CurrentResListIndex].height;
	            mainMenuController.ResDullTMP.text = WantedWidth.ToString() + "x" + WantedHeight.ToString();
	            mainMenuController.ResGlowTMP.text = WantedWidth.ToString() + "x" + WantedHeight.ToString();
	        }
	        
	        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1.2f, TheBrain.control.MidVol);
	    }
	
	    /// <summary>
	    /// Returns the first entry whose width and height both match the wanted size. Example: a
	    /// saved 1366x768 missing from the list gives 0, so the next ChangeResUp moves to index 1.
	    /// </summary>
	    public int SetCurrentResListIndex() {
	        int IndextoReturn = 0;
	        for (int i = 0; i < LongTermMemory.longTermMemory.resolutionsList.Count; i++) {
	            if (LongTermMemory.longTermMemory.resolutionsList[i].width == WantedWidth) {
	                if (LongTermMemory.longTermMemory.resolutionsList[i].height == WantedHeight) {
	                    IndextoReturn = i;
	                    break;
	                }
	            } 
	        }
	        return IndextoReturn;
	    }
	
	    public void SetScreenResolution() {
	        // Starts the apply coroutine.
	        StopCoroutine(SetScreenResolutionCo());
	        StartCoroutine(SetScreenResolutionCo());
	    }
	
	    IEnumerator SetScreenResolutionCo() {
	        // Applying an unchanged resolution skips everything, so the cameras do not flicker.
	        if (WantedWidth != TheBrain.control._gameSettings.DesiredScreenWidth || WantedHeight != TheBrain.control._gameSettings.DesiredScreenHeight) {
	            // The persistent UI camera and both menu cameras are switched off during the
	            // change and back on right after.
	            TheBrain.control.PersistentMainUICamera.gameObject.SetActive(false);
	            mainMenuController.MainMenuUICamera.gameObject.SetActive(false);
	            mainMenuController.MainMenuCamera.gameObject.SetActive(false);
	            
	            // Saved under the keys "ScreenWidth" and "ScreenHeight", as well as in the
	            // in-memory settings.
	            ZPlayerPrefs.SetInt("ScreenWidth", WantedWidth);
	            ZPlayerPrefs.SetInt("ScreenHeight", WantedHeight);
	            TheBrain.control._gameSettings.DesiredScreenWidth = WantedWidth;
	            TheBrain.control._gameSettings.DesiredScreenHeight = WantedHeight;
	            // The fullscreen flag is taken from the settings unchanged; only the size is
	            // altered.
	            Screen.SetResolution(TheBrain.control._gameSettings.DesiredScreenWidth, TheBrain.control._gameSettings.DesiredScreenHeight, TheBrain.control._gameSettings.IsFullScreen);
	            
	            TheBrain.control.PersistentMainUICamera.gameObject.SetActive(true);
	            mainMenuController.MainMenuUICamera.gameObject.SetActive(true);
	            mainMenuController.MainMenuCamera.gameObject.SetActive(true);
	        }
	
	        // All work happens before this single yield, in the same frame as the call.
	        yield return null;
	    }
	}
}
