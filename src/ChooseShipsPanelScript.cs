/*
 * Runs the main menu's ship-selection panel while it is open. OnEnable snapshots both players'
 * saved AI voices, shows their pilot names, sets up both ships and restores the last played game
 * mode. OnDisable hands any voice change back to TheBrain through SetVoicesNow. Each frame, Update
 * colours and vibrates a newly joined co-op pad and keeps player one's PS4 light in their colour.
 * It also lets each player cycle their AI voice with LeftUse under a half-second lockout, and in
 * co-op ToTheDeath mode lets player one change the match length. Controller state comes from
 * ControlTypeDetectScript.controlDetectStatic and game state from TheBrain.control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Rewired;
using UnityEngine.UI;

namespace TelraVan {
    public class ChooseShipsPanelScript : MonoBehaviour {
    public BasicMenuScript mainMenuController;

    /// <summary>
    /// True once the current co-op join has been handled, which stops Update from recolouring and
    /// vibrating the second pad every frame. It is cleared whenever co-op ends.
    /// </summary>
    private bool WasCoopLastFrame;
    /// <summary>
    /// True once player one's PS4 light has been recoloured. It is cleared whenever the active
    /// controller stops being PS4, so switching back recolours it.
    /// </summary>
    private bool SetP1ControllerLight;

    /// <summary>
    /// Saved voice indices captured in OnEnable and compared with save data in SetVoicesNow.
    /// </summary>
    public int P1VoiceNumber;
    public int P2VoiceNumber;
    /// <summary>
    /// 0 means a press is accepted. Any positive value is a running lockout that HandleTimers
    /// counts up.
    /// </summary>
    private float buttonJustPressedTimer = 0.0f;
    private float buttonJustPressedP2Timer = 0.0f;

    /// <summary>
    /// Ensures only one StopVibesCo is started per enabling of the panel.
    /// </summary>
    public bool HasVibratedP2Joypad = false;

	// Use this for initialization
	void Start () {
        // OnEnable sets the same mode each time the panel opens, and Start repeats it after the
        // first opening.
        TheBrain.control.CurrentGameMode = TheBrain.control.GameModeFromIndex(TheBrain.control._dataToSave.LastPlayedMode); // Set this in controlscript also
	}

	private void OnEnable() {
        // Set Panel for important logo overlay
        if( ControlTypeDetectScript.controlDetectStatic.KeysAreRedefined ) {
            ControlTypeDetectScript.controlDetectStatic.SetKeysRedefined();
            mainMenuController.RedefinedKeysOverlayPanelGO.SetActive( true );
        } else {
            ControlTypeDetectScript.controlDetectStatic.SetKeysNotRedefined();
            mainMenuController.RedefinedKeysOverlayPanelGO.SetActive( false );
        }

        HasVibratedP2Joypad = false;

        P1VoiceNumber = TheBrain.control._dataToSave.P1Voice;
        P2VoiceNumber = TheBrain.control._dataToSave.P2Voice;
        // AIPilotNameList is indexed by the saved voice, so every stored voice must be a valid
        // index.
        mainMenuController.AIPilotP1TMP.text = " AI: " + TheBrain.control.AIPilotNameList[TheBrain.control._dataToSave.P1Voice];
        mainMenuController.AIPilotP2TMP.text = " AI: " + TheBrain.control.AIPilotNameList[TheBrain.control._dataToSave.P2Voice];

        buttonJustPressedTimer = 0.0f;
        buttonJustPressedP2Timer = 0.0f;
        WasCoopLastFrame = false;
        SetP1ControllerLight = false;
        mainMenuController.SetUpShip(false);
        mainMenuController.SetUpShip(true);

        if(TheBrain.control != null) {
            TheBrain.control.CurrentGameMode = TheBrain.control.GameModeFromIndex(TheBrain.control._dataToSave.LastPlayedMode); // Set this in controlscript also
            mainMenuController.SetGameMode();
        }
	}

	private void OnDisable() {
        SetVoicesNow();
    }

    public void SetVoicesNow() {
        // TheBrain is called only for a player whose saved voice no longer equals the value
        // captured in OnEnable.
        if(P1VoiceNumber != TheBrain.control._dataToSave.P1Voice) {
            TheBrain.control.SetVoices(false);
        }
        if(P2VoiceNumber != TheBrain.control._dataToSave.P2Voice) {
            TheBrain.control.SetVoices(true);
        }
    }

    /// <summary>
    /// Does the same work as SetVoicesNow, then yields one frame.
    /// </summary>
    IEnumerator SetVoicesNowCo() {
        if(P1VoiceNumber != TheBrain.control._dataToSave.P1Voice) {
            TheBrain.control.SetVoices(false);
        }
        if(P2VoiceNumber != TheBrain.control._dataToSave.P2Voice) {
            TheBrain.control.SetVoices(true);
        }
        yield return null;
    }

    /// <summary>
    /// Example: a press adds deltaTime, say 0.016, making the timer positive. Each later frame adds
    /// deltaTime until the timer passes 0.5 and returns to 0, so at most about two presses a second
    /// are accepted. With a deltaTime of 0, the press leaves the timer at 0 and no lockout starts.
    /// </summary>
    public void HandleTimers() {
        if( buttonJustPressedTimer > 0.0f ) {
            buttonJustPressedTimer += Time.deltaTime;
            if( buttonJustPressedTimer > 0.5f ) {
                buttonJustPressedTimer = 0.0f;
            }
        }
        if( buttonJustPressedP2Timer > 0.0f ) {
            buttonJustPressedP2Timer += Time.deltaTime;
            if( buttonJustPressedP2Timer > 0.5f ) {
                buttonJustPressedP2Timer = 0.0f;
            }
        }
    }

    private IEnumerator StopVibesCo() {
        // A realtime wait, so the 0.6 s is not stretched by the time scale. Afterwards,
        // WasCoopLastFrame stops the per-frame vibration request in Update.
        yield return new WaitForSecondsRealtime(0.6f);

            WasCoopLastFrame = true;
    }

    // Update is called once per frame
    void Update () {

        HandleTimers();

        if(ControlTypeDetectScript.controlDetectStatic.isCoop && !WasCoopLastFrame) {
            // A PS4 co-op pad is coloured once and ends the join handling at once. For other pads,
            // WasCoopLastFrame is set by StopVibesCo instead.
            if(ControlTypeDetectScript.controlDetectStatic._coopPlayerContType == ControlTypeDetectScript.CurrentControllerType.ps4 && ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4 != null) {
                ControlTypeDetectScript.controlDetectStatic._coopPlayerDS4.SetLightColor(TheBrain.control.PlayerTwoColour);
                WasCoopLastFrame = true;
            }
            if(TheBrain.control._gameSettings.VibrationOn) {
                // While vibration is on, this is requested every frame until WasCoopLastFrame
                // becomes true.
                ControlTypeDetectScript.controlDetectStatic.SetJoypadVibration(true, TheBrain.JoypadVibrationMotor.both, 0.8f, 0.8f);
                if( !HasVibratedP2Joypad ) {
                    StartCoroutine ( StopVibesCo() );
                    HasVibratedP2Joypad = true;
                }
            }
        } else if(!ControlTypeDetectScript.controlDetectStatic.isCoop) {
            WasCoopLastFrame = false;
        }

        if(ControlTypeDetectScript.controlDetectStatic._activeControllerType == ControlTypeDetectScript.CurrentControllerType.ps4) {
            if(!SetP1ControllerLight) {
                // The light is written only when it differs, and the flag is set only after a
                // write.
                if(ControlTypeDetectScript.controlDetectStatic._currentDS4.GetLightColor() != TheBrain.control.PlayerOneColour) {
                    ControlTypeDetectScript.controlDetectStatic._currentDS4.SetLightColor(TheBrain.control.PlayerOneColour);
                    SetP1ControllerLight = true;
                }
            }
        }
        else {
            SetP1ControllerLight = false;
        }

        // Player one cycles on button release and player two on button press, each with its own
        // lockout timer.
        if( buttonJustPressedTimer == 0.0f && ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonUp("LeftUse") ) {
            mainMenuController.CycleAIPilotVoices( false );
            buttonJustPressedTimer += Time.deltaTime;
        }
        if(ControlTypeDetectScript.controlDetectStatic.isCoop) {
            // Player two's voice changes only after HasSpawned2P is set, and that flag is cleared
            // at the end of Update whenever co-op is off.
            if( buttonJustPressedP2Timer == 0.0f && ControlTypeDetectScript.controlDetectStatic.CurrentActiveCoopPlayer.GetButtonDown("LeftUse") && ControlTypeDetectScript.controlDetectStatic.HasSpawned2P ) {
                mainMenuController.CycleAIPilotVoices(true);
                buttonJustPressedP2Timer += Time.deltaTime;
            }
            
            if(TheBrain.control.CurrentGameMode == TheBrain.GameMode.ToTheDeath) {
                if(mainMenuController.MatchLengthTMP.gameObject.activeSelf == false) {
                    mainMenuController.MatchLengthTMP.gameObject.SetActive(true);
                }
                if(ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Accelerate")) {
                    TheBrain.control.MatchLengthUp();
                } else if(ControlTypeDetectScript.controlDetectStatic.CurrentActivePlayer.GetButtonDown("Brake")) {
                    TheBrain.control.MatchLengthDown();
                }
                // Example: a length of 5 shows the MatchLength label followed by ": 5m". At or
                // above MaxMatchLength, "--" replaces the number.
                if(TheBrain.control.CurrentMatchLength < TheBrain.MaxMatchLength) {
                    mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": " + TheBrain.control.CurrentMatchLength.ToString() + "m";
                } else {
                    mainMenuController.MatchLengthTMP.text = TheBrain.control.CurrentLanguageStringHolder.MatchLength + ": --";
                }

                
            }else {
                if(mainMenuController.MatchLengthTMP.gameObject.activeSelf == true) {
                    mainMenuController.MatchLengthTMP.gameObject.SetActive(false);
                }
            }
        } else {
            // The match length text is shown only in co-op ToTheDeath mode and hidden in every
            // other case.
            if(mainMenuController.MatchLengthTMP.gameObject.activeSelf == true) {
                mainMenuController.MatchLengthTMP.gameObject.SetActive(false);
            }
        }
        // After co-op ends, player two must spawn again before its voice button works.
        if(!ControlTypeDetectScript.controlDetectStatic.isCoop) {
            ControlTypeDetectScript.controlDetectStatic.HasSpawned2P = false;
        }

    }

}
}
