/*
 * Slider version of the cursor handling used for buttons. Start caches the sibling Slider, and the
 * hover methods show the hand cursor over an interactable or missing slider. They show the arrow
 * cursor over a disabled slider when SetCursorWhenNotInteractable allows it. On exit they restore
 * the arrow and clear the EventSystem selection. The class is not abstract, so it can be attached
 * directly. Its click and mouse-button hooks are empty until a subclass overrides them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan{
	public class AbstractUISlider : MonoBehaviour {
	    /// <summary>
	    /// Null when no Slider sits on the same object. In that case OnMouseOver and OnMouseExit
	    /// behave as for an interactable slider.
	    /// </summary>
	    [HideInInspector] public Slider ThisSlider;
	    public bool SetCursorWhenNotInteractable = true;
	
	    public virtual void Start () {
	        if (this.gameObject.GetComponent<Slider>() != null) {
	            this.ThisSlider = this.gameObject.GetComponent<Slider>();
	        }
	    }
	
	    // Existing slider clicked with mouse
	    public virtual void OnClick() {
	
	    }
	
	    /// <summary>
	    /// Guarded by TheBrain.control.isQuitting, so it is a no-op while quitting is already
	    /// flagged.
	    /// </summary>
	    public virtual void OnClickQuit() {
	        if (!TheBrain.control.isQuitting) {
	            TheBrain.control.SignOutAndQuit();
	        }
	    }
	
	    // Each frame where the mouse is on top of the slider
	    public virtual void OnMouseOver() {
	        // Example: with the slider's interactable set to false and
	        // SetCursorWhenNotInteractable true, hovering shows the arrow cursor rather than the
	        // hand.
	        if (this.ThisSlider != null) {
	            if (this.ThisSlider.interactable) {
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
	
	    // Called when the mouse leaves the top of the slider
	    public virtual void OnMouseExit() {
	        // A disabled slider leaves both the cursor and the current selection untouched on
	        // exit.
	        if (this.ThisSlider != null) {
	            if (this.ThisSlider.interactable) {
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
