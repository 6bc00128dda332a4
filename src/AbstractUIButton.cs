/*
 * Base behaviour for clickable buttons. It switches the mouse cursor between TheBrain.control's
 * hand and arrow images as the pointer enters and leaves, and clears the EventSystem selection
 * when the pointer leaves. Start caches the sibling Button, and the hover methods use it to decide
 * what to show. Subclasses override the empty OnClick, OnMouseDown and OnMouseUp hooks and can
 * call these base methods. OnClickQuit starts sign-out only while TheBrain.control.isQuitting is
 * false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan{
	public abstract class AbstractUIButton : MonoBehaviour {
	    /// <summary>
	    /// Stays null when the object has no Button component, and it is not filled until Start
	    /// runs. While it is null, the hover methods treat the object as always clickable.
	    /// </summary>
	    [HideInInspector] public Button ThisButton;
	    /// <summary>
	    /// Read only by OnMouseOver for a non-interactable button. When false, the cursor is left
	    /// as it was.
	    /// </summary>
	    public bool SetCursorWhenNotInteractable = true;
	
	    public virtual void Start () {
	        if (this.gameObject.GetComponent<Button>() != null) {
	            this.ThisButton = this.gameObject.GetComponent<Button>();
	        }
	    }
	
	    // Existing button clicked with mouse
	    public virtual void OnClick() {
	
	    }
	
	    /// <summary>
	    /// Does nothing once TheBrain.control.isQuitting is true, so a click during quitting does
	    /// not call SignOutAndQuit again.
	    /// </summary>
	    public virtual void OnClickQuit() {
	        if (!TheBrain.control.isQuitting) {
	            TheBrain.control.SignOutAndQuit();
	        }
	    }
	
	    // Each frame where the mouse is on top of the button
	    public virtual void OnMouseOver() {
	        // A disabled button shows the arrow cursor, or leaves the cursor alone if
	        // SetCursorWhenNotInteractable is false. A missing Button falls through to the hand
	        // cursor.
	        if (this.ThisButton != null) {
	            if (this.ThisButton.interactable) {
	                Cursor.SetCursor(TheBrain.control.HandCursor, Vector2.zero, CursorMode.Auto);
	            } else {
	                if (SetCursorWhenNotInteractable) {
	                    Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
	                }
	            }
	        } else {
	            Cursor.SetCursor(TheBrain.control.HandCursor, Vector2.zero, CursorMode.Auto);
	        }
	    }
	
	    // Called when the mouse leaves the top of the button
	    public virtual void OnMouseExit() {
	        // Leaving a non-interactable button changes nothing, so the cursor chosen in
	        // OnMouseOver stays. The other paths restore the arrow cursor and drop any keyboard or
	        // gamepad highlight.
	        if (this.ThisButton != null) {
	            if (this.ThisButton.interactable) {
	                Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
	                EventSystem.current.SetSelectedGameObject(null);
	                EventSystem.current.SetSelectedGameObject(null);
	            }
	        } else {
	            Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
	            EventSystem.current.SetSelectedGameObject(null);
	            EventSystem.current.SetSelectedGameObject(null);
	        }
	    }
	
	    // Mouse Down (mouse pressed)
	    public virtual void OnMouseDown() {
	
	    }
	
	    // Mouse Up (mouse released)
	    public virtual void OnMouseUp() {
	
	    }
	}
}
