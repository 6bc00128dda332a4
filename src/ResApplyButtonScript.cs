/*
 * Apply button for the resolution panel. A click plays the press sound and asks
 * mainMenuController.ResScript to apply the pending resolution. Hovering selects the button
 * through the EventSystem, which makes OnSelect play the select sound. A 0.1-second real-time lock
 * shared by all three handlers ignores repeated triggers in that window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

namespace TelraVan{
	public class ResApplyButtonScript : AbstractUIButton, ISelectHandler {
	    bool selectLocked;
	    public BasicMenuScript mainMenuController;
	
	    void OnEnable() {
	        selectLocked = false;
	    }
	
	    /// <summary>
	    /// Ignored while locked. For example, a click within 0.1 s of the hover that selected the
	    /// button does nothing.
	    /// </summary>
	    public override void OnClick() {
	        if (!selectLocked) {
	            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonPressedAudioClip, this.transform, 1, TheBrain.control.MidVol);
	            mainMenuController.ResScript.SetScreenResolution();
	            selectLocked = true;
	            StopCoroutine(UnlockSelectCo());
	            StartCoroutine(UnlockSelectCo());
	        }
	    }
	
	    public override void OnMouseOver() {
	        if (!selectLocked) {
	            base.OnMouseOver();
	            // Clearing first forces a fresh selection of this object. OnSelect then plays the
	            // sound before the lock below is set.
	            EventSystem.current.SetSelectedGameObject(null);
	            EventSystem.current.SetSelectedGameObject(this.gameObject);
	            selectLocked = true;
	            StopCoroutine(UnlockSelectCo());
	            StartCoroutine(UnlockSelectCo());
	        }
	    }
	
	    public void OnSelect(BaseEventData eventData) {
	        if (!selectLocked) {
	            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1, TheBrain.control.MidVol);
	            selectLocked = true;
	            StopCoroutine(UnlockSelectCo());
	            StartCoroutine(UnlockSelectCo());
	        }
	    }
	
	    /// <summary>
	    /// Adds nothing to the base behaviour.
	    /// </summary>
	    public override void OnMouseExit() {
	        base.OnMouseExit();
	    }
	
	    IEnumerator UnlockSelectCo() {
	        yield return new WaitForSecondsRealtime(0.1f);
	        selectLocked = false;
	    }
	}
}
