using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TelraVan
{
    /// <summary>
    /// Yes and No buttons on the quit prompt: Yes pauses the music and quits, No restores the
    /// unpaused audio snapshot and closes the prompt.
    /// </summary>
    public class QuitYesNoButtonScript : AbstractUIButton,ISelectHandler
    {
    	#region Inspector Variables
        #endregion

        #region Public Variables

            // Attach to a UI button to become clickable
            public enum MenuButtonType
            {
                QuitYes,
                QuitNo
            }

            /// <summary>
            /// Set in Awake but not read anywhere in this class.
            /// </summary>
            Button thisButton;

    		private bool selectLocked;

    		[HideInInspector]
    		public int ButtonNumber; // get from button type

            public MenuButtonType menuButtonType;
            public BasicMenuScript mainMenuController;

        #endregion

        #region Private Variables
        #endregion

        /// <summary>
        /// Awake is called when the script instance is being loaded.
        /// </summary>
        void Awake()
        {
            thisButton = gameObject.GetComponent<Button>();
		
    		// Set variables according to what type of menu button this is
            switch(menuButtonType)
            {
                case MenuButtonType.QuitYes:
                    // Yes is 0 and No is 1.
                    ButtonNumber = 0;
    			break;		
    			
                case MenuButtonType.QuitNo:
    				ButtonNumber = 1;
    			break;	
            }
        }

    	void OnEnable()
    	{
    		selectLocked = false;
    	}


        /// <summary>
        /// Use this method to detect if you should perform a menu action
        /// </summary>
        public override void OnClick()
        {
            // Call the Menu controller to perform the reaction
            // for the menu butto being clicked on
            switch(menuButtonType)
            {
                case MenuButtonType.QuitYes:

                    // Music is paused before DoQuit so it does not keep playing while the quit
                    // runs.
                    MusicControllerScript.musicControl.PauseMusic = true;

                    mainMenuController.DoQuit();
                break;




                case MenuButtonType.QuitNo:

                    // The 0.02 second blend gives an almost instant return to the unpaused mix
                    // before the prompt closes.
                    TheBrain.control.UnpausedSnapshot.TransitionTo(0.02f); // For ducking music and reverb when entering/exiting the quit yes/no screen

                    mainMenuController.DontQuit();
    			break;
            }
        }

        /// <summary>
        /// Unlike the progress tabs, this always plays on hover, at pitch 1.2 and low volume.
        /// </summary>
        public override void OnMouseOver()
        {
            base.OnMouseOver();

            // Play Low note because it's the default option
            TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);


            // This is so OnSelect() won't happen too quickly after just having been accessed with the mouse
            selectLocked = true;
            StopCoroutine(UnlockSelectCo());
            StartCoroutine(UnlockSelectCo());
        }

    	/// <summary>
    	/// Raises the select event.
    	/// </summary>
    	/// <param name="eventData">Event data.</param>
    	public void OnSelect(BaseEventData eventData)
    	{
    		// Play Low note because it's the default option
            // But also don't play it if the button was already accessed with the mouse and is currently active
            if (selectLocked == false && mainMenuController.LastSelectedMenuButton != mainMenuController.CurrentSelectedMenuButton)
            {
                // Skipped within 0.1 seconds of a hover sound, or when the selection is unchanged.
                TheBrain.control.ReleaseReusableAudioSourceInStartMenu(TheBrain.control.ButtonSelectedAudioClip, transform, 1.2f, TheBrain.control.LowVol);

                selectLocked = true;
                StopCoroutine(UnlockSelectCo());
                StartCoroutine(UnlockSelectCo());
            }
    	}


    	IEnumerator UnlockSelectCo()
    	{
    		// Real time, so the lock clears even when timeScale is 0.
    		yield return new WaitForSecondsRealtime(0.1f);
    		selectLocked = false;
    	}

    }
}
