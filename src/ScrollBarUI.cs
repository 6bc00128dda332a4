using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TelraVan
{
    /// <summary>
    /// Scroll rect ui.
    /// </summary>
    public class ScrollBarUI : MonoBehaviour, ISelectHandler
    {
        #region Inspector Variables
        #endregion

        #region Public Variables

        /// <summary>
        /// Null if this object has no Scrollbar; hovering then always shows the hand cursor.
        /// </summary>
        [HideInInspector]
        public Scrollbar ThisScrollbar;

        public bool SetCursorWhenNotInteractable = true;

        private bool selectLocked;

        private bool mouseHovering;
        #endregion

        #region Private Variables
        #endregion

        public void Start()
        {
            if(gameObject.GetComponent<Scrollbar>() != null)
                ThisScrollbar = gameObject.GetComponent<Scrollbar>();
        }


        public void OnClick()
        {
        }

        /// <summary>
        /// Hover sets a cursor by interactable state and plays the mid note once on entering, then locks
        /// OnSelect for 0.1 seconds.
        /// </summary>
        public void OnMouseOver()
        {
            if (ThisScrollbar != null)
            {
                if (ThisScrollbar.interactable == true)
                {
                    Cursor.SetCursor(TheBrain.control.HandCursor, Vector2.zero, CursorMode.Auto);
                }
                else
                {
                    // With SetCursorWhenNotInteractable off, hovering a disabled scrollbar keeps
                    // whatever cursor is showing.
                    if (SetCursorWhenNotInteractable == true)
                        Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                }
            }
            else
            {
                Cursor.SetCursor(TheBrain.control.HandCursor, Vector2.zero, CursorMode.Auto);
            }
            
            if (mouseHovering == true)
                return;
            mouseHovering = true;

            // Play Mid note because it's not actually selected, just coming near that way - so the sound isn't as confident!
            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

            selectLocked = true;
            // A new enumerator stops nothing, so earlier unlock coroutines keep running.
            StopCoroutine(UnlockSelectCo());
            StartCoroutine(UnlockSelectCo());
        }


        /// <summary>
        /// Leaving an interactable scrollbar, or an object with none, clears the UI selection so it
        /// no longer reacts to navigation input. Leaving a disabled one changes nothing.
        /// </summary>
        public void OnMouseExit()
        {
            mouseHovering = false;
            if (ThisScrollbar != null)
            {
                if (ThisScrollbar.interactable == true)
                {
                    Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                    EventSystem.current.SetSelectedGameObject(null);
                    EventSystem.current.SetSelectedGameObject(null); // Needs calling twice
                }
            }
            else
            {
                Cursor.SetCursor(TheBrain.control.ArrowCursor, Vector2.zero, CursorMode.Auto);
                EventSystem.current.SetSelectedGameObject(null);
                EventSystem.current.SetSelectedGameObject(null); // Needs calling twice
            }
        }


        /// <summary>
        /// Raises the select event.
        /// </summary>
        /// <param name="eventData">Event data.</param>
        public void OnSelect(BaseEventData eventData)
        {
            // Play Mid note because it's not actually selected, just coming near that way - so the sound isn't as confident!
            // But also don't play it if the button was already accessed with the mouse and is currently active
            if (selectLocked == false)
            {
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1f, TheBrain.control.MidVol);

                selectLocked = true;
                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
        }


        IEnumerator UnlockSelectCo()
        {
            // Real time, so the lock clears when timeScale is 0.
            yield return new WaitForSecondsRealtime(0.1f);
            selectLocked = false;
        }

        public void OnMouseDown()
        {
        }

        public void OnMouseUp()
        {
        }
    }
}
