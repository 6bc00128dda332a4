/*
 * Toggle version of the hover cursor behaviour. Start caches the sibling Toggle. OnMouseOver picks
 * the hand or arrow cursor from its interactable state, and OnMouseExit restores the arrow and
 * clears the EventSystem selection. OnChange, OnMouseDown and OnMouseUp are empty hooks for
 * subclasses.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan{
	public class AbstractUIToggle : MonoBehaviour {
	    /// <summary>
	    /// Filled in Start only if a Toggle is present. Null means the hover code treats the object
	    /// as clickable.
	    /// </summary>
	    [HideInInspector] public Toggle ThisToggle;
	    /// <summary>
	    /// When false, hovering a non-interactable toggle leaves whatever cursor is already
	    /// showing.
	    /// </summary>
	    public bool SetCursorWhenNotInteractable = true;
	
	    public virtual void Start () {
	        if (this.gameObject.GetComponent<Toggle>() != null) {
	            this.ThisToggle = this.gameObject.GetComponent<Toggle>();
	        }
	    }
	
	    // Toggle value changed
	    public virtual void OnChange() {
	
	    }
    	// Each frame where the mouse is on top of the toggle
	    public virtual void OnMouseOver() {
	        if (this.ThisToggle != null) {
	            // Interactable shows the hand cursor. A disabled toggle shows the arrow only when
	            // SetCursorWhenNotInteractable is true.
	            if (this.ThisToggle.interactable) {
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
	
	    // Called when the mouse leaves the top of the toggle
	    public virtual void OnMouseExit() {
	        // Exit does nothing for a disabled toggle, so no selection is cleared there.
	        if (this.ThisToggle != null) {
	            if (this.ThisToggle.interactable) {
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
