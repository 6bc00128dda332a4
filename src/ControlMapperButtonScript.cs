/*
 * Button that opens a Rewired ControlMapper from the menu. Each frame it is made interactable only
 * when the detected controller type is mouse and the mapper's first child is inactive, which this
 * code treats as the mapper being closed. Hovering or selecting plays the select sound and sets a
 * lock. The lock is cleared 0.1 real seconds later, so a selection arriving inside that window
 * stays silent. Enabling the button closes the mapper and resets its flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using Rewired;
using Rewired.UI;
using Rewired.UI.ControlMapper;

namespace TelraVan{
	public class ControlMapperButtonScript : AbstractUIButton, ISelectHandler {
	
	    public bool isCoopButton;
	    /// <summary>
	    /// Fetched in Awake, separate from the base class's ThisButton. Update and the hover
	    /// overrides rely on it being non-null.
	    /// </summary>
	    Button thisButton;
	    /// <summary>
	    /// True for 0.1 s after a sound plays. OnSelect checks it; OnMouseOver sets it but does not
	    /// check it.
	    /// </summary>
	    bool selectLocked;
	    public ControlMapper thisCM;
	    public BasicMenuScript mainMenuController;
	    bool JustChangedMenuButton;
	
	    void Awake() {
	        thisButton = this.gameObject.GetComponent<Button>();
	    }
	
	    void OnEnable() {
	        // Runs whenever the button is enabled, so the menu reappears with the mapper closed.
	        thisCM.Close(false);
	        selectLocked = false;
	        JustChangedMenuButton = false;
	    }
	
	    // Update is called once per frame
	    void Update () {
	        // Evaluated every frame, so switching to any non-mouse controller disables the button
	        // on the next frame.
	        if (ControlTypeDetectScript.controlDetectStatic._activeControllerType != ControlTypeDetectScript.CurrentControllerType.mouse) {
	            thisButton.interactable = false;
	        } else {
	            // Requires thisCM to have at least one child. The active state of child 0 is the
	            // open or closed test.
	            if (thisCM.transform.GetChild(0).gameObject.activeSelf) { // don't activate the CM button If the CM is open already
	                thisButton.interactable = false;
	            } else {
	                thisButton.interactable = true;
	            }
	        }
	    }
	
	    public override void OnClick() {
	        // The arrow cursor is applied on both sides of Open, replacing the hand shown while
	        // hovering.
	        Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
	        thisCM.Open();
	        Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
	    }
	
	    public override void OnMouseOver() {
	        // The early return skips the base cursor logic, the sound and the lock for a disabled
	        // button, so SetCursorWhenNotInteractable has no effect here.
	        if (!thisButton.interactable) {
	            return;
	        }
	
	        base.OnMouseOver();
	        TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1, TheBrain.control.MidVol);
	        selectLocked = true;
	        // Starts the 0.1 s unlock timer after the sound.
	        StopCoroutine(UnlockSelectCo());
	        StartCoroutine(UnlockSelectCo());
	    }
	
	    public void OnSelect(BaseEventData eventData) {
	        if (!selectLocked) {
	            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, this.transform, 1, TheBrain.control.MidVol);
	            selectLocked = true;
	            StopCoroutine(UnlockSelectCo());
	            StartCoroutine(UnlockSelectCo());
	        }
	    }
	
	    public override void OnMouseExit() {
	        if (!thisButton.interactable) {
	            return;
	        }
	        
	        base.OnMouseExit();
	    }
	
	    IEnumerator UnlockSelectCo() {
	        // Real-time wait, so the unlock still happens when Time.timeScale is 0.
	        yield return new WaitForSecondsRealtime(0.1f);
	        selectLocked = false;
	    }
	
	    /// <summary>
	    /// Public so another script can start it with StartCoroutine; it clears
	    /// JustChangedMenuButton after 0.2 real seconds.
	    /// </summary>
	    public IEnumerator ChangeMenuButtonCo() {
	        yield return new WaitForSecondsRealtime(0.2f);
	        JustChangedMenuButton = false;
	    }
	}
}
