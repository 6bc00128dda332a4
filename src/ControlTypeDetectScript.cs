/*
 * Keeps one input hub alive across scenes that decides, each frame, which Rewired player and which
 * kind of device (keys, mouse or a joypad family) is driving the game. It also moves devices
 * between player index 0 and player index 1 when a second local player joins or leaves. Update
 * runs a fixed sequence: debounce the unplugged-controller pause, advance the subtitle and message
 * queues held on TheBrain.control, ease the loading bar, pick the active player and device, track
 * the co-op device, then set cursor sprites and visibility. The DS4 extension and joystick fields
 * for each side are shared state that the vibration methods read, so vibration goes to whichever
 * pad was last selected. Co-op starts when a player holds SpawnP2 long enough and ends through the
 * UnSet methods. A recharge counter of about two seconds blocks a new spawn straight after a spawn
 * or despawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Rewired;
using Rewired.ControllerExtensions;
using Rewired.Integration.UnityUI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using MoreMountains.Tools;

namespace TelraVan
{
    /// <summary>
    /// Input hub reached through controlDetectStatic; most of its display work writes into fields
    /// on TheBrain.control rather than holding its own UI references.
    /// </summary>
    public class ControlTypeDetectScript : MonoBehaviour
    {
        /// <summary>
        /// Singleton handle set by the first instance's Awake; later instances destroy themselves,
        /// so other scripts should go through this field rather than find the component.
        /// </summary>
        public static ControlTypeDetectScript controlDetectStatic;

        //-----------
        //Controls//-Controls
        //-----------
        public bool hasSetJoypadMovement;
        public bool DebugControllers;
        public bool HasSpawned2P;
        /// <summary>
        /// Rewired player index of CurrentActivePlayer; Start sets it to 0 and
        /// SetCurrentActivePlayer moves it to whichever player index last gave input.
        /// </summary>
        public int CurrenActivePlayerNumber;
        /// <summary>
        /// Player index of the co-op player, with -1 meaning none is spawned; spawning sets it to 1
        /// and the input scan skips that index so the co-op player cannot take over as the active
        /// player.
        /// </summary>
        public int CurrentActiveCoopPlayerNumber = -1;
        public bool KeysAreRedefined;
        public int P1JoypadReassigned;
        public float AxisSensitivity = 1f;
        /// <summary>
        /// Seconds of unscaled time SpawnP2 must be held before a co-op player spawns, so pausing
        /// with a zero time scale does not stop the hold from counting.
        /// </summary>
        public float CoopSpawnHoldButtonMaxTime = 2f;
        /// <summary>
        /// Joystick id given to the co-op player, with -100 as the "no remembered pad" marker that
        /// the despawn and respawn methods test against.
        /// </summary>
        public int CoopPlayersLastControllerID = -100;

        /// <summary>
        /// DS4 extension of player one's current pad, or null; the vibration methods try it first
        /// and fall back to _currentJoystick when it is null.
        /// </summary>
        public DualShock4Extension _currentDS4;
        public DualShock4Extension _coopPlayerDS4;
        /// <summary>
        /// Generic joystick of player one used for vibration when the pad is not a DS4.
        /// </summary>
        public Joystick _currentJoystick;
        public Joystick _coopJoystick;

        public Player CurrentActivePlayer;
        public Player CurrentActiveCoopPlayer;
        public Player Player1;
        public Player Player2;
        /// <summary>
        /// Start fetches player index 1 for this as well, the same index that
        /// CurrentActiveCoopPlayer gets, and the co-op methods park and look up the co-op pad
        /// through it.
        /// </summary>
        public Player PlayerExtra;

        /// <summary>
        /// The active player's last active controller at the moment it took over; used to pick
        /// which of that player's joysticks gets the DS4 or vibration reference and which joystick
        /// is left for a co-op player.
        /// </summary>
        public Controller LastUsedController;
        /// <summary>
        /// Joystick a co-op player would receive if one spawned now, refreshed by
        /// SetNextCoopController only while not in co-op; its button release can cancel a spawn
        /// hold.
        /// </summary>
        public Controller NextCoopPlayerController;

        public bool isCoop;
        /// <summary>
        /// Seconds SpawnP2 has been held so far; shared by every player index in the scan and reset
        /// to 0 on release, on spawn or on despawn.
        /// </summary>
        public float currentCoopSpawnHoldTimer;
        public RewiredStandaloneInputModule _rewiredStandaloneInputModule;

        //Player Transform Positions
        public Transform Player1SSTransform;
        public Transform Player2SSTransform;
        public Transform CoopCentralPlayer;
        public int _lastNumberOfRealJoypads;
        public Transform PlayerPool;
        /// <summary>
        /// Parent whose first child is the co-op player object that UnSpawnCoopPlayer hides and
        /// moves back to this transform's position.
        /// </summary>
        public Transform CoopPlayerPool;
        /// <summary>
        /// Cooldown counter: 0 means spawning is allowed; any positive value is advanced by
        /// SetCurrentActivePlayer each frame until it reaches 2 and resets to 0, so spawns need the
        /// counter at exactly 0.
        /// </summary>
        float SpawnRechargeCounter;
        /// <summary>
        /// Joystick count seen by ReInput the last time SetNextCoopController ran out of co-op; the
        /// spawn code uses it to decide where the co-op pad comes from.
        /// </summary>
        public int CurrentJoypadCount;

        //-----------//---------------
        //Audio Group//-Audio Group
        //-----------//---------------
        public AudioMixerGroup PS4DS4MessageSpeakerGroup;
        public AudioMixerGroup MessageSpeakerGroup;

        //------
        //Icons//-Icons
        //------
        [HideInInspector] public bool MouseBeenTriggered;

        //----------//----------
        //Loading Bar//-Loading Bar
        //----------//----------
        Image loadingProgressBar;

        /// <summary>
        /// Debounce timer for controller disconnects: 0 means idle, and once a disconnect starts it
        /// Update keeps adding frame time until it passes 0.2 seconds and drops back to 0.
        /// </summary>
        [HideInInspector] public float currentControllerUnpluggedTimer;
        public bool _coopMouseActiveLastFrame;

        /// <summary>
        /// Device family used to choose prompts and vibration paths; none is declared but not
        /// assigned in the code here.
        /// </summary>
        public enum CurrentControllerType { keys, mouse, ps4, xbox, otherJoypad, nintendoSwitch, none}
        /// <summary>
        /// Family of the active (non co-op) player's device, written by the input scan in
        /// SetCurrentActivePlayer and read by SetCorrectCursors.
        /// </summary>
        public CurrentControllerType _activeControllerType;
        public CurrentControllerType _coopPlayerContType;
        /// <summary>
        /// Family of NextCoopPlayerController; chooses which button index cancels a spawn hold.
        /// </summary>
        public CurrentControllerType _nextCoopPlayerContType;

        [HideInInspector] public bool hasActivatedOnScreenKeyboard;
        bool SelectedButtonControllerSet;

        /// <summary>
        /// True when the co-op player plays on keyboard and mouse; while set,
        /// SetCurrentActivePlayer keeps reassigning keyboard and mouse from the main player to the
        /// co-op player each frame.
        /// </summary>
        public bool CoopPlayerHadKeyboard;

        /// <summary>
        /// Singleton setup: the first instance survives scene loads and claims controlDetectStatic;
        /// any other instance destroys its own GameObject. The unplugged timer is cleared first so
        /// a fresh instance never starts mid-debounce.
        /// </summary>
        public void Awake()
        {
            currentControllerUnpluggedTimer = 0;
            if (controlDetectStatic == null)
            {
                DontDestroyOnLoad(gameObject);
                controlDetectStatic = this;
            }
            else if (controlDetectStatic != this)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Runs after every Awake, so TheBrain.control and LongTermMemory.longTermMemory are
        /// expected to be set up by then; it caches the two Rewired players, makes player one
        /// active and subscribes to disconnect events.
        /// </summary>
        public void Start()
        {
            // Debug path: five credits are added to the save data before ResetGameProgress runs,
            // in that order.
            if (TheBrain.control.ResetGameProgressDebug)
            {
                TheBrain.control._dataToSave.Credits += 5;
                TheBrain.control.ResetGameProgress();
            }

            // Rewired player indices 0 and 1 are the only two players this code assigns to fields;
            // the input scan still loops over every player ReInput reports.
            Player1 = ReInput.players.GetPlayer(0);
            Player2 = ReInput.players.GetPlayer(1);
            PlayerExtra = ReInput.players.GetPlayer(1);
            CurrentActivePlayer = Player1;
            CurrenActivePlayerNumber = 0;
            // Cached once here, so Update's loading bar code depends on Start having run and on
            // LongTermMemory providing the image.
            loadingProgressBar = LongTermMemory.longTermMemory.LoadingProgressBarImage;

            // The handler is attached for the lifetime of this persistent object, so it fires in
            // every scene.
            ReInput.ControllerDisconnectedEvent += OnControllerDisconnected;
        }

        /// <summary>
        /// Pauses the game when a controller is unplugged mid-level. It only acts when not paused,
        /// not in game over, a game manager exists and its level has started. PauseAndUnpauseGame
        /// is a toggle, so the unplugged timer guards against a second disconnect event in the same
        /// short window toggling the pause straight back off.
        /// </summary>
        void OnControllerDisconnected(ControllerStatusChangedEventArgs args)
        {
            Debug.Log("A controller was disconnected! Name = " + args.name + " Id = "
                + args.controllerId + " Type = " + args.controllerType);
            if (!TheBrain.control.IsPaused && !TheBrain.control.IsInGameOver)
            {
                if (TheBrain.control.CurrentGameManager != null)
                {
                    if (TheBrain.control.CurrentGameManager.LevelHasStarted)
                    {
                        // Only an idle timer (0) lets the pause happen; adding deltaTime makes it
                        // positive so Update starts counting. At 60 fps the timer passes 0.2 after
                        // about 12 frames, and during that time further disconnects are ignored.
                        if (currentControllerUnpluggedTimer == 0)
                        {
                            TheBrain.control.PauseAndUnpauseGame();
                            currentControllerUnpluggedTimer += Time.deltaTime;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Flips the redefined-keys flag and saves it under "RedefineKeys" as 1 or 0. It changes no
        /// Rewired map; SetKeysRedefined and SetKeysNotRedefined are the methods that also swap
        /// maps.
        /// </summary>
        public void ToggleKeyboardLayout()
        {
            if (KeysAreRedefined)
            {
                KeysAreRedefined = false;
                ZPlayerPrefs.SetInt("RedefineKeys", 0);
            }
            else
            {
                KeysAreRedefined = true;
                ZPlayerPrefs.SetInt("RedefineKeys", 1);
            }
        }

        /// <summary>
        /// Sets and saves the flag only, leaving the enabled keyboard maps as they are.
        /// </summary>
        public void SetBoolsKeysRedefined()
        {
            KeysAreRedefined = true;
            ZPlayerPrefs.SetInt("RedefineKeys", 1);
        }

        public void SetBoolsKeysNotRedefined()
        {
            KeysAreRedefined = false;
            ZPlayerPrefs.SetInt("RedefineKeys", 0);
        }

        /// <summary>
        /// Enables the keyboard map in category 2 and disables the one in category 0 (both layout
        /// 0) on CurrentActivePlayer, then saves the flag. Only the player active at call time is
        /// changed, so a player switch afterwards keeps the other player's maps as they were.
        /// </summary>
        public void SetKeysRedefined()
        {
            CurrentActivePlayer.controllers.maps.GetMap(ControllerType.Keyboard, 0, 0, 0).enabled = false;
            CurrentActivePlayer.controllers.maps.GetMap(ControllerType.Keyboard, 0, 2, 0).enabled = true;
            KeysAreRedefined = true;
            ZPlayerPrefs.SetInt("RedefineKeys", 1);
        }

        public void SetKeysNotRedefined()
        {
            CurrentActivePlayer.controllers.maps.GetMap(ControllerType.Keyboard, 0, 0, 0).enabled = true;
            CurrentActivePlayer.controllers.maps.GetMap(ControllerType.Keyboard, 0, 2, 0).enabled = false;
            KeysAreRedefined = false;
            ZPlayerPrefs.SetInt("RedefineKeys", 0);
        }

        /// <summary>
        /// Per-frame driver. The order matters: the active player and device are settled by
        /// SetCurrentActivePlayer before the co-op device type and cursors are set from them, and
        /// SetNextCoopController only runs outside co-op.
        /// </summary>
        private void Update()
        {
            {
                // Continues the disconnect debounce started in OnControllerDisconnected; once past
                // 0.2 seconds the timer returns to 0 and the next disconnect can pause again.
                if (currentControllerUnpluggedTimer > 0)
                {
                    currentControllerUnpluggedTimer += Time.deltaTime;
                    if (currentControllerUnpluggedTimer > .2f)
                    {
                        currentControllerUnpluggedTimer = 0;
                    }
                }
            }

            // Subtitles play as a queue: while a game manager exists and its CurrentSecond is not
            // 0, one line at a time is shown for SubTitleStayTime seconds. Outside co-op the
            // centre box is used; in co-op P1's lines go left and P2's lines go right, each with
            // its own timer.
            if (TheBrain.control.SubsOn)
            {
                if (TheBrain.control.CurrentGameManager != null)
                {
                    if (TheBrain.control.CurrentGameManager.CurrentSecond != 0)
                    {
                        if (!isCoop)
                        {
                            // A timer of 0 means nothing is showing. The first queued line is
                            // shown and removed, and the timer is nudged above 0 so the next
                            // frames take the counting branch. If the queue is empty, an open box
                            // is cleared and hidden.
                            if (TheBrain.control.CurrentSubsTimer == 0)
                            {
                                if (TheBrain.control.SubsList.Count > 0)
                                {
                                    TheBrain.control.SubsCentreTMP.text = TheBrain.control.SubsList[0];
                                    TheBrain.control.SubsList.RemoveAt(0);
                                    TheBrain.control.SubsCentreGO.SetActive(true);
                                    TheBrain.control.CurrentSubsTimer += Time.deltaTime;
                                }
                                else
                                {
                                    if (TheBrain.control.SubsCentreGO.activeSelf)
                                    {
                                        TheBrain.control.SubsCentreTMP.text = "";
                                        TheBrain.control.SubsCentreGO.SetActive(false);
                                    }
                                }
                            }
                            else
                            {
                                // Example: with SubTitleStayTime 3, a line stays up until the
                                // timer exceeds 3 seconds; then it is hidden and the timer goes
                                // back to 0, so the next queued line appears on the following
                                // frame.
                                TheBrain.control.CurrentSubsTimer += Time.deltaTime;
                                if (TheBrain.control.CurrentSubsTimer > TheBrain.control.SubTitleStayTime)
                                {
                                    TheBrain.control.SubsCentreTMP.text = "";
                                    TheBrain.control.SubsCentreGO.SetActive(false);
                                    TheBrain.control.CurrentSubsTimer = 0f;
                                }
                            }
                        }
                        else
                        {
                            //Player 1
                            if (TheBrain.control.CurrentSubsTimer == 0)
                            {
                                // Co-op P1 queue: same show, count and hide cycle as the
                                // single-player branch, but on the left box; it shares
                                // CurrentSubsTimer with the centre box, since only one of the two
                                // branches runs per frame.
                                if (TheBrain.control.SubsList.Count > 0)
                                {
                                    TheBrain.control.SubsLeftTMP.text = TheBrain.control.SubsList[0];
                                    TheBrain.control.SubsList.RemoveAt(0);
                                    TheBrain.control.SubsLeftGO.SetActive(true);
                                    TheBrain.control.CurrentSubsTimer += Time.deltaTime;
                                }
                                else
                                {
                                    if (TheBrain.control.SubsLeftGO.activeSelf)
                                    {
                                        TheBrain.control.SubsLeftTMP.text = "";
                                        TheBrain.control.SubsLeftGO.SetActive(false);
                                    }
                                }
                            }
                            else
                            {
                                TheBrain.control.CurrentSubsTimer += Time.deltaTime;
                                if (TheBrain.control.CurrentSubsTimer > TheBrain.control.SubTitleStayTime)
                                {
                                    TheBrain.control.SubsLeftTMP.text = "";
                                    TheBrain.control.SubsLeftGO.SetActive(false);
                                    TheBrain.control.CurrentSubsTimer = 0f;
                                }
                            }

                            //Player 2
                            if (TheBrain.control.CurrentSubsTimerP2 == 0)
                            {
                                // P2 queue runs independently on SubsP2List and
                                // CurrentSubsTimerP2, so both players' lines can be on screen at
                                // once.
                                if (TheBrain.control.SubsP2List.Count > 0)
                                {
                                    TheBrain.control.SubsRightTMP.text = TheBrain.control.SubsP2List[0];
                                    TheBrain.control.SubsP2List.RemoveAt(0);
                                    TheBrain.control.SubsRightGO.SetActive(true);
                                    TheBrain.control.CurrentSubsTimerP2 += Time.deltaTime;
                                }
                                else
                                {
                                    if (TheBrain.control.SubsRightGO.activeSelf)
                                    {
                                        TheBrain.control.SubsRightTMP.text = "";
                                        TheBrain.control.SubsRightGO.SetActive(false);
                                    }
                                }
                            }
                            else
                            {
                                TheBrain.control.CurrentSubsTimerP2 += Time.deltaTime;
                                if (TheBrain.control.CurrentSubsTimerP2 > TheBrain.control.SubTitleStayTime)
                                {
                                    TheBrain.control.SubsRightTMP.text = "";
                                    TheBrain.control.SubsRightGO.SetActive(false);
                                    TheBrain.control.CurrentSubsTimerP2 = 0f;
                                }
                            }
                        }
                    }
                }
            }

            // Message queue: when no message box is open, the first queued message is shown and
            // removed. MessageBoxActive then stays true until something else clears it, which
            // holds back the rest of the queue.
            if (!TheBrain.control.MessageBoxActive)
            {
                if (TheBrain.control.MessageHolderList.Count > 0)
                {
                    // A reward of 0 marks an achievement-style message shown in MessageAchTMP; its
                    // sprite is only replaced when AchNumber is 0 or more, so a negative AchNumber
                    // leaves the previous sprite in place. Any other reward uses the plain
                    // MessageTMP text.
                    if (TheBrain.control.MessageHolderList[0].Reward == 0)
                    {
                        if (TheBrain.control.MessageHolderList[0].AchNumber >= 0)
                        {
                            TheBrain.control.MessageAchImage.sprite = TheBrain.control.AchievementInfoList[TheBrain.control.MessageHolderList[0].AchNumber].AchievementSprite;
                        }

                        TheBrain.control.MessageAchTMP.text = TheBrain.control.MessageHolderList[0].Message;
                    }
                    else
                    {
                        TheBrain.control.MessageTMP.text = TheBrain.control.MessageHolderList[0].Message;
                    }

                    // The reward amount goes to the animator as CoinsNumber before the show
                    // trigger fires, so the animation can pick its state from it; for achievement
                    // messages this is 0.
                    TheBrain.control.MessageBoxAnimator.SetInteger("CoinsNumber", TheBrain.control.MessageHolderList[0].Reward);

                    TheBrain.control.MessageHolderList.RemoveAt(0);
                    TheBrain.control.MessageBoxAnimator.SetTrigger("ShowMessageTrig");
                    TheBrain.control.MessageBoxActive = true;
                }
            }

            // Eases the bar toward the target by at most deltaTime * ProgressBarSpeed per frame.
            // Example: speed 2 at 60 fps moves about 0.033 per frame, so going from 0 to 0.5 takes
            // about 15 frames. A target of 0 or less snaps the bar empty.
            if (LongTermMemory.longTermMemory.fillTargetLoadingBar > 0)
            {
                loadingProgressBar.fillAmount = MMMaths.Approach(loadingProgressBar.fillAmount,
                    LongTermMemory.longTermMemory.fillTargetLoadingBar, Time.deltaTime * LongTermMemory.longTermMemory.ProgressBarSpeed);
            }
            else
            {
                loadingProgressBar.fillAmount = 0;
            }

            // The active player and device must be chosen first, because the cursor code and the
            // next-co-op-pad choice read _activeControllerType, CurrentActivePlayer and
            // LastUsedController.
            SetCurrentActivePlayer();

            if (isCoop)
            {
                // In co-op the co-op player's device type and vibration references are refreshed
                // each frame; outside co-op the pad a joining player would get is picked instead.
                SetCoopPlayerContType();
            }
            else
            {
                SetNextCoopController();
            }

            SetCorrectCursors();

            // Debug-only logging of player one's last active controller name and of any
            // SecondaryVertical axis value beyond ±0.1.
            if (DebugControllers)
            {
                if (Player1.controllers.GetLastActiveController() != null)
                    Debug.Log(Player1.controllers.GetLastActiveController().name);

                if (Player1.GetAxis("SecondaryVertical") > .1 || Player1.GetAxis("SecondaryVertical") < -.1)
                {
                    Debug.Log("Sec Vert Axis = " + Player1.GetAxis("SecondaryVertical"));
                }
            }
        }

        /// <summary>
        /// Empties both subtitle queues, blanks and hides all three boxes and zeroes both timers,
        /// so the Update queue logic starts fresh on the next line added.
        /// </summary>
        public void ClearAllSubs()
        {
            TheBrain.control.SubsList.Clear();
            TheBrain.control.SubsP2List.Clear();

            TheBrain.control.SubsCentreTMP.text = "";
            TheBrain.control.SubsCentreGO.SetActive(false);
            TheBrain.control.SubsLeftTMP.text = "";
            TheBrain.control.SubsLeftGO.SetActive(false);
            TheBrain.control.SubsRightTMP.text = "";
            TheBrain.control.SubsRightGO.SetActive(false);

            TheBrain.control.CurrentSubsTimer = 0;
            TheBrain.control.CurrentSubsTimerP2 = 0;
        }

        /// <summary>
        /// Lines are only queued while the saved voice volume is above 0. The _isCoop argument
        /// alone picks the list: false goes to SubsList and true to SubsP2List; the isCoop field
        /// leads to SubsList on both paths.
        /// </summary>
        public void AddSubToList(bool _isCoop, string subToAdd)
        {
            if (TheBrain.control._dataToSave.VoiceVolume > 0)
            {
                if (!_isCoop)
                {
                    if (!isCoop)
                    {
                        TheBrain.control.SubsList.Add(subToAdd);
                    }
                    else
                    {
                        TheBrain.control.SubsList.Add(subToAdd);
                    }
                }
                else
                {
                    TheBrain.control.SubsP2List.Add(subToAdd);
                }
            }
        }

        /// <summary>
        /// Sets HasSpawned2P one real-time second after a spawn. It is started and stopped by its
        /// string name in the spawn code, so a new spawn stops the pending one before starting
        /// another.
        /// </summary>
        public IEnumerator P2HasSpawnedCheckCo()
        {
            yield return new WaitForSecondsRealtime(1);
            HasSpawned2P = true;
        }

        /// <summary>
        /// Maps player one's last active controller to a device family: first by controller type
        /// for keyboard and mouse, then by exact name, then by hardware name, with any other
        /// joystick falling to otherJoypad. The name tests run in order, so the first match wins.
        /// </summary>
        public CurrentControllerType SetPlayerControllerType(int _playerNumber)
        {
            CurrentControllerType currentControllerType;
            Player localPlayer;
            localPlayer = Player1;

            if (localPlayer.controllers.GetLastActiveController() != null)
            {
                if (localPlayer.controllers.GetLastActiveController().type == ControllerType.Keyboard)
                {
                    currentControllerType = CurrentControllerType.keys;
                }
                else if (localPlayer.controllers.GetLastActiveController().type == ControllerType.Mouse)
                {
                    currentControllerType = CurrentControllerType.mouse;
                }
                else if (localPlayer.controllers.GetLastActiveController().name == "Sony DualShock 4")
                {
                    currentControllerType = CurrentControllerType.ps4;
                }
                else if (localPlayer.controllers.GetLastActiveController().name == "Pro Controller")
                {
                    currentControllerType = CurrentControllerType.nintendoSwitch;
                }
                else if (localPlayer.controllers.GetLastActiveController().name == "Xbox One Controller" || localPlayer.controllers.GetLastActiveController().name == "Xbox One Controller (Win 10+)")
                {
                    currentControllerType = CurrentControllerType.xbox;
                }
                else if (localPlayer.controllers.GetLastActiveController().hardwareName == "XInput Gamepad" || localPlayer.controllers.GetLastActiveController().name == "Xbox 360 Controller")
                {
                    currentControllerType = CurrentControllerType.xbox;
                }
                else
                {
                    currentControllerType = CurrentControllerType.otherJoypad;
                }
            }
            else
            {
                // With no last active controller this returns xbox, whereas
                // GetCurrentControllerType returns keys for a null controller.
                currentControllerType = CurrentControllerType.xbox;
            }

            return currentControllerType;
        }

        /// <summary>
        /// Full co-op exit. It turns a co-op DS4 light black, gives the co-op player's last active
        /// controller back to the main player (the true argument removes it from every other
        /// player), moves keyboard and mouse back to the main player and forgets the remembered
        /// pad. It then starts UnSpawnCoopPlayer, so isCoop only becomes false after that
        /// coroutine's short real-time wait.
        /// </summary>
        public void UnSetCoopControllersUnSpawnCoopPlayerAndResetContsToP1()
        {
            if (_coopPlayerContType == CurrentControllerType.ps4)
            {
                if (_coopPlayerDS4 != null)
                {
                    _coopPlayerDS4.SetLightColor(Color.black);
                }
            }

            // A positive counter starts the spawn cooldown; SetCurrentActivePlayer then runs it up
            // to 2 and back to 0 before another spawn is accepted.
            SpawnRechargeCounter += Time.unscaledDeltaTime;
            //Move controller back to main 
            CurrentActivePlayer.controllers.AddController(CurrentActiveCoopPlayer.controllers.GetLastActiveController(), true);

            // Keyboard and mouse are taken from the co-op player before being given to the main
            // player, so both players never hold the keyboard at the same time.
            if (CurrentActiveCoopPlayer.controllers.hasKeyboard)
            {
                CurrentActiveCoopPlayer.controllers.hasKeyboard = false;
                CurrentActiveCoopPlayer.controllers.hasMouse = false;
            }
            if (CurrentActiveCoopPlayer.controllers.hasMouse)
            {
                CurrentActiveCoopPlayer.controllers.hasMouse = false;
            }

            if (CurrentActivePlayer.controllers.hasKeyboard == false)
            {
                CurrentActivePlayer.controllers.hasKeyboard = true;
            }
            if (CurrentActivePlayer.controllers.hasMouse == false)
            {
                CurrentActivePlayer.controllers.hasMouse = true;
            }

            // Clearing the remembered id and keyboard flag means SpawnCoopPlayerWhenAlreadyInCoop
            // will not restore this co-op player later.
            CoopPlayersLastControllerID = -100;
            CoopPlayerHadKeyboard = false;

            // The co-op player object is hidden by the coroutine, not here, and the cooldown
            // counter gets a second push when it runs.
            StopCoroutine(UnSpawnCoopPlayer());
            StartCoroutine(UnSpawnCoopPlayer());
        }

        /// <summary>
        /// Co-op exit that gives devices back to the main player and sets isCoop false at once,
        /// without hiding the co-op player object; it does nothing when not in co-op.
        /// </summary>
        public void UnSetCoopControllersAndResetContsToP1()
        {
            if (isCoop)
            {
                // Starts the spawn cooldown before the controller moves, so a SpawnP2 still held
                // from this frame cannot spawn again straight away.
                SpawnRechargeCounter += Time.unscaledDeltaTime;

                //Move controller back to main
                CurrentActivePlayer.controllers.AddController(CurrentActiveCoopPlayer.controllers.GetLastActiveController(), true);

                if (CurrentActiveCoopPlayer.controllers.hasKeyboard)
                {
                    CurrentActiveCoopPlayer.controllers.hasKeyboard = false;
                }
                if (CurrentActiveCoopPlayer.controllers.hasMouse)
                {
                    CurrentActiveCoopPlayer.controllers.hasMouse = false;
                }

                if (CurrentActivePlayer.controllers.hasKeyboard == false)
                {
                    CurrentActivePlayer.controllers.hasKeyboard = true;
                }
                if (CurrentActivePlayer.controllers.hasMouse == false)
                {
                    CurrentActivePlayer.controllers.hasMouse = true;
                }

                CoopPlayersLastControllerID = -100;
                CoopPlayerHadKeyboard = false;
                // isCoop is cleared last, after the devices have moved, so the next Update treats
                // this as single-player play.
                isCoop = false;
            }
        }

        /// <summary>
        /// Parks the co-op pad on PlayerExtra between levels. It looks up the remembered id among
        /// all joysticks known to ReInput and, if it is still connected, moves it. With
        /// keepForNextLevel true the id and keyboard flag survive for
        /// SpawnCoopPlayerWhenAlreadyInCoop; isCoop itself is left unchanged.
        /// </summary>
        public void UnSetCoopControllers(bool keepForNextLevel)
        {
            // -100 means no pad was remembered, so the search is skipped; a keyboard co-op player
            // has nothing to park here.
            if (CoopPlayersLastControllerID != -100)
            {
                Controller contToRemove = null;
                foreach (var cont in ReInput.controllers.Joysticks)
                {
                    if (cont.id == CoopPlayersLastControllerID)
                    {
                        contToRemove = cont;
                        break;
                    }
                }

                if (contToRemove != null)
                {
                    CurrentActiveCoopPlayer.controllers.RemoveController(contToRemove);
                    // The true argument removes the pad from every other Rewired player while
                    // adding it to PlayerExtra.
                    PlayerExtra.controllers.AddController(contToRemove, true);
                    Debug.Log("Removed Cont Id from coop player: " + CoopPlayersLastControllerID);
                }
            }

            if (!keepForNextLevel)
            {
                CoopPlayersLastControllerID = -100;
                CoopPlayerHadKeyboard = false;
            }

            // Marks that no player index is the co-op player, so the input scan no longer skips
            // index 1.
            CurrentActiveCoopPlayerNumber = -1;
        }

        public Transform PlayerTransform()
        {
            return Player1SSTransform;
        }

        public Transform CoopPlayerTransform()
        {
            return Player2SSTransform;
        }

        /// <summary>
        /// Despawns the co-op player after 0.01 real seconds, which lets the current frame finish
        /// with the object still active. The first child of CoopPlayerPool is hidden and moved back
        /// to the pool's position, and co-op state is reset.
        /// </summary>
        public IEnumerator UnSpawnCoopPlayer()
        {
            yield return new WaitForSecondsRealtime(.01f);
            CoopPlayerPool.GetChild(0).gameObject.SetActive(false);
            CoopPlayerPool.GetChild(0).position = CoopPlayerPool.position;
            CurrentActiveCoopPlayerNumber = -1;
            // Adds to the cooldown counter, so a spawn needs the counter to run back down to 0
            // first, even if the earlier push has already expired.
            SpawnRechargeCounter += Time.unscaledDeltaTime;
            currentCoopSpawnHoldTimer = 0;
            isCoop = false;
        }

        /// <summary>
        /// Restores a co-op player carried over from a previous level, but only when a pad id or
        /// the keyboard flag was remembered; otherwise isCoop is set false. The player object is
        /// placed on player one's position and activated before devices are reassigned.
        /// </summary>
        public void SpawnCoopPlayerWhenAlreadyInCoop(Transform coopPlayer)
        {
            // Either marker is enough; a remembered pad takes priority over the keyboard flag
            // further down.
            if (CoopPlayersLastControllerID != -100 || CoopPlayerHadKeyboard)
            {
                coopPlayer.position = PlayerTransform().position;
                coopPlayer.gameObject.SetActive(true);
                CurrentActiveCoopPlayer = ReInput.players.GetPlayer(1);

                if (CoopPlayersLastControllerID != -100)
                {
                    Controller contToAdd = null;
                    // The pad is looked up among PlayerExtra's joysticks, where
                    // UnSetCoopControllers parked it; if it is no longer there, nothing is added
                    // and co-op still starts.
                    foreach (var cont in PlayerExtra.controllers.Joysticks)
                    {
                        if (cont.id == CoopPlayersLastControllerID)
                        {
                            contToAdd = cont;
                            break;
                        }
                    }

                    if (contToAdd != null)
                    {
                        CurrentActiveCoopPlayer.controllers.AddController(contToAdd, true);
                        Debug.Log("Found Cont Id: " + CoopPlayersLastControllerID);
                    }
                }
                else
                {
                    // Keyboard co-op: the co-op player gets keyboard and mouse and the main player
                    // loses both, the same exclusive split that SetCurrentActivePlayer keeps up
                    // each frame while CoopPlayerHadKeyboard is true.
                    if (!CurrentActiveCoopPlayer.controllers.hasKeyboard)
                    {
                        CurrentActiveCoopPlayer.controllers.hasKeyboard = true;
                        CurrentActiveCoopPlayer.controllers.hasMouse = true;

                        CoopPlayerHadKeyboard = true;
                    }
                    if (!CurrentActiveCoopPlayer.controllers.hasMouse)
                    {
                        CurrentActiveCoopPlayer.controllers.hasMouse = true;
                    }

                    if (CurrentActivePlayer.controllers.hasKeyboard)
                    {
                        CurrentActivePlayer.controllers.hasKeyboard = false;
                    }
                    if (CurrentActivePlayer.controllers.hasMouse)
                    {
                        CurrentActivePlayer.controllers.hasMouse = false;
                    }
                }

                // Player one becomes the active player again, and every joystick no Rewired player
                // owns is handed to it, so pads that arrived while loading are not left unowned.
                CurrentActivePlayer = Player1;
                foreach (var cont in ReInput.controllers.Joysticks)
                {
                    if (ReInput.controllers.IsJoystickAssigned(cont) == false)
                    {
                        CurrentActivePlayer.controllers.AddController(cont, true);
                    }
                }

                // Same end state as a held-button spawn: co-op index 1, cooldown started, hold
                // timer cleared.
                CurrentActiveCoopPlayerNumber = 1;
                SpawnRechargeCounter += Time.deltaTime;
                currentCoopSpawnHoldTimer = 0;
                isCoop = true;
            }
            else
            {
                isCoop = false;
            }
        }

        public Transform CurrentCoopPlayer()
        {
            return Player2SSTransform;
        }

        /// <summary>
        /// Marks that a menu button was just pressed and starts ChangeMenuButtonCo to clear the
        /// flag after TheBrain.control.MenuButtonTimeGap real seconds, so menus can ignore repeated
        /// presses within that gap.
        /// </summary>
        public void JustPressedButton()
        {
            TheBrain.control.JustPressedButton = true;
            StopCoroutine(ChangeMenuButtonCo());
            StartCoroutine(ChangeMenuButtonCo());
        }

        /// <summary>
        /// Uses real time so the gap also runs out while the game is paused with a zero time scale.
        /// </summary>
        public IEnumerator ChangeMenuButtonCo()
        {
            yield return new WaitForSecondsRealtime(TheBrain.control.MenuButtonTimeGap);
            TheBrain.control.JustPressedButton = false;
        }

        /// <summary>
        /// Picks which cursor sprite set TheBrain.control uses and whether the system cursor is
        /// shown, from the co-op state and the current device families.
        /// </summary>
        public void SetCorrectCursors()
        {
            if (!isCoop)
            {
                // Outside co-op the PC sprite set is reassigned every frame while CursorsSetToP2
                // is true, since that flag is not cleared here.
                if (TheBrain.control.CursorsSetToP2)
                {
                    TheBrain.control.ArrowCursor = TheBrain.control.ArrowCursorPC;
                    TheBrain.control.HandCursor = TheBrain.control.HandCursorPC;
                    TheBrain.control.TargetCursor = TheBrain.control.TargetCursorPC;
                }


                // A hidden cursor is shown again only for keyboard or mouse play. Example: on the
                // mouse with no game manager (a menu scene) it is shown; in a level it is shown
                // only when P1Ship is above 1, or the game is paused, or in game over, and
                // otherwise stays hidden.
                if (!Cursor.visible)
                {
                    if (_activeControllerType == CurrentControllerType.mouse || _activeControllerType == CurrentControllerType.keys)
                    {
                        if (TheBrain.control.CurrentGameManager != null)
                        {
                            if (TheBrain.control.P1Ship > 1 || TheBrain.control.IsPaused == true || TheBrain.control.IsInGameOver == true)
                            {
                                Cursor.visible = true;
                            }
                            else
                            {
                                Cursor.visible = false;
                            }
                        }
                        else
                        {
                            Cursor.visible = true;
                        }
                    }
                }
                else
                {
                    // A visible cursor is hidden as soon as a joypad family becomes active; for
                    // keyboard or mouse a visible cursor is left as it is.
                    if (_activeControllerType != CurrentControllerType.mouse && _activeControllerType != CurrentControllerType.keys)
                    {
                        Cursor.visible = false;
                    }
                }
            }
            else
            {
                // In co-op the sprite set follows whoever has the mouse: the P2 set when player
                // index 1 owns the mouse or the co-op device is keys or mouse, and the P1 set when
                // player index 0 owns the mouse or the active device is keys or mouse.
                // CursorsSetToP2 records which set was last applied.
                if (!TheBrain.control.CursorsSetToP2)
                {
                    if (ReInput.players.GetPlayer(1).controllers.hasMouse || _coopPlayerContType == CurrentControllerType.mouse || _coopPlayerContType == CurrentControllerType.keys)
                    {
                        TheBrain.control.ArrowCursor = TheBrain.control.ArrowCursorPCP2;
                        TheBrain.control.HandCursor = TheBrain.control.HandCursorPCP2;
                        TheBrain.control.TargetCursor = TheBrain.control.TargetCursorPCP2;
                        TheBrain.control.CursorsSetToP2 = true;
                    }
                }
                else
                {
                    if (ReInput.players.GetPlayer(0).controllers.hasMouse || _activeControllerType == CurrentControllerType.mouse || _activeControllerType == CurrentControllerType.keys)
                    {
                        TheBrain.control.ArrowCursor = TheBrain.control.ArrowCursorPC;
                        TheBrain.control.HandCursor = TheBrain.control.HandCursorPC;
                        TheBrain.control.TargetCursor = TheBrain.control.TargetCursorPC;
                        TheBrain.control.CursorsSetToP2 = false;
                    }
                }

                // Co-op visibility: the cursor is hidden when neither player index 1 owns the
                // mouse nor the active device is keys or mouse, and a hidden cursor is shown under
                // the same level, pause and game-over rules as outside co-op.
                if (Cursor.visible)
                {
                    if (!ReInput.players.GetPlayer(1).controllers.hasMouse && _activeControllerType != CurrentControllerType.mouse && _activeControllerType != CurrentControllerType.keys)
                    {
                        Cursor.visible = false;
                    }
                }
                else
                {
                    if (ReInput.players.GetPlayer(1).controllers.hasMouse || _activeControllerType == CurrentControllerType.mouse || _activeControllerType == CurrentControllerType.keys)
                    {
                        if (TheBrain.control.CurrentGameManager != null)
                        {
                            if(TheBrain.control.P1Ship > 1 || TheBrain.control.IsPaused == true || TheBrain.control.IsInGameOver == true)
                            {
                                Cursor.visible = true;
                            }
                            else
                            {
                                Cursor.visible = false;
                            }
                        }
                        else
                        {
                            Cursor.visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame input arbitration. It keeps the co-op keyboard split, advances the spawn
        /// cooldown, drops the co-op DS4 outside co-op, handles the SpawnP2 hold, and makes
        /// whichever player gives input the active player. The device that produced the input then
        /// sets _activeControllerType and the DS4 or joystick reference used for vibration.
        /// </summary>
        public void SetCurrentActivePlayer()
        {
            #region Keyboard Check Coop
            // Rewired assignments can change elsewhere, so while the co-op player is on the
            // keyboard this reapplies the exclusive keyboard and mouse split every frame.
            if (isCoop)
            {
                if (CoopPlayerHadKeyboard)
                {
                    if(CurrentActiveCoopPlayer.controllers.hasKeyboard == false)
                    {
                        CurrentActiveCoopPlayer.controllers.hasKeyboard = true;
                        CurrentActiveCoopPlayer.controllers.hasMouse = true;
                    }
                    if (CurrentActiveCoopPlayer.controllers.hasMouse == false)
                    {
                        CurrentActiveCoopPlayer.controllers.hasMouse = true;
                    }

                    if (CurrentActivePlayer.controllers.hasKeyboard)
                    {
                        CurrentActivePlayer.controllers.hasKeyboard = false;
                    }
                    if (CurrentActivePlayer.controllers.hasMouse)
                    {
                        CurrentActivePlayer.controllers.hasMouse = false;
                    }
                }
            }
            #endregion

            // Advances with scaled time, so the cooldown stalls while Time.timeScale is 0.
            // Example: a counter started at 0.016 reaches 2 after about 2 seconds at normal speed
            // and resets to 0, and only then will SpawnP2 spawn again.
            if (SpawnRechargeCounter > 0)
            {
                SpawnRechargeCounter += Time.deltaTime;
                if (SpawnRechargeCounter >= 2)
                {
                    SpawnRechargeCounter = 0;
                }
            }

            // Outside co-op any leftover co-op DS4 has its vibration stopped and its light turned
            // off, then the reference is dropped so later vibration calls skip it.
            if (!isCoop)
            {
                //nullify _coopPlayerDS4
                if (_coopPlayerDS4 != null)
                {
                    _coopPlayerDS4.StopVibration();
                    _coopPlayerDS4.SetLightColor(0f, 0f, 0f, 0f);
                    _coopPlayerDS4 = null;
                }
            }

            // Each Rewired player is checked in index order, and the first player that passes the
            // input checks takes over as active. The loop can end early through the mouse return
            // or the SpawnP2 break.
            for (int i = 0; i < ReInput.players.playerCount; i++)
            {
                if (!isCoop)
                {
                    // Releasing SpawnP2 on any player, or releasing the cancel button on the pad
                    // reserved for the next co-op player, stops the hold. The cancel button only
                    // counts while the cooldown is 0.
                    if(currentCoopSpawnHoldTimer > 0)
                    {
                        if (ReInput.players.GetPlayer(i).GetButtonUp("SpawnP2"))
                        {
                            currentCoopSpawnHoldTimer = 0;
                        }
                        if (NextCoopPlayerController != null)
                        {
                            // Button index 0 is used for the ps4 family and index 2 for the
                            // nintendoSwitch, xbox and otherJoypad families; keys and mouse keep
                            // the default 0.
                            int spawnCancelButtonIndex = 0;
                            switch (_nextCoopPlayerContType)
                            {
                                case CurrentControllerType.ps4:
                                    spawnCancelButtonIndex = 0;
                                    break;
                                case CurrentControllerType.nintendoSwitch:
                                    spawnCancelButtonIndex = 2;
                                    break;
                                case CurrentControllerType.xbox:
                                    spawnCancelButtonIndex = 2;
                                    break;
                                case CurrentControllerType.otherJoypad:
                                    spawnCancelButtonIndex = 2;
                                    break;
                            }

                            if (NextCoopPlayerController.GetButtonUp(spawnCancelButtonIndex) && SpawnRechargeCounter == 0)
                            {
                                currentCoopSpawnHoldTimer = 0;
                            }
                        }
                    }
                }

                // Mouse movement read through Unity's own Input axes switches the active device to
                // mouse once, outside co-op, and resets the vibration state of both pad kinds.
                // After MouseBeenTriggered is set, this check is skipped until something else
                // clears it.
                if (!MouseBeenTriggered && !isCoop)
                {
                    // Axis values beyond ±0.2 count as movement, so small jitter does not switch
                    // the device.
                    if (Input.GetAxis("MouseAxis1") > .2f || Input.GetAxis("MouseAxis1") < -.2f || Input.GetAxis("MouseAxis2") > .2f || Input.GetAxis("MouseAxis2") < -.2f)
                    {
                        LastUsedController = CurrentActivePlayer.controllers.GetLastActiveController();
                        ResetJoypadVibrationAndLights(false, TheBrain.JoypadTypeToReset.both);
                        _currentDS4 = null;
                        _currentJoystick = null;

                        _activeControllerType = CurrentControllerType.mouse;

                        MouseBeenTriggered = true;
                        // Ends the whole method for this frame, so players with higher indices are
                        // not checked and the spawn hold does not advance on the frame the mouse
                        // takes over.
                        return;
                    }
                }

                // The spawn path runs only while SpawnP2 is held and the cooldown is 0; any other
                // frame for this player falls through to the input checks in the else branch.
                if (ReInput.players.GetPlayer(i).GetButton("SpawnP2") && SpawnRechargeCounter == 0)
                {
                    if (!isCoop)
                    {
                        if (ReInput.players.GetPlayer(i).GetButton("SpawnP2"))
                        {
                            // The hold builds up with unscaled time and is shared across players.
                            // Example: with CoopSpawnHoldButtonMaxTime 2 at 60 fps, a single
                            // player holding SpawnP2 spawns the co-op player after about 120
                            // frames.
                            currentCoopSpawnHoldTimer += Time.unscaledDeltaTime;
                            if (currentCoopSpawnHoldTimer >= CoopSpawnHoldButtonMaxTime)
                            {
                                Debug.Log("Spawn Coop player");
                                StopCoroutine("P2HasSpawnedCheckCo");
                                StartCoroutine("P2HasSpawnedCheckCo");
                                Player2SSTransform.position = new Vector3(TheBrain.control.PlayerTwoStartTrans.position.x,
                                    TheBrain.control.PlayerTwoStartTrans.position.y, 0f);
                                TheBrain.control.P2SpawningMessage = true;
                                CurrentActiveCoopPlayer = ReInput.players.GetPlayer(1);
                                // With one joypad, the co-op player takes player one's first
                                // joystick, which leaves the keyboard and mouse with the main
                                // player; with several, it takes the holding player's last active
                                // controller. The chosen id is remembered for despawn and respawn,
                                // and the true argument removes the controller from other players.
                                if (CurrentJoypadCount == 1)
                                {
                                    CoopPlayersLastControllerID = CurrentActivePlayer.controllers.Joysticks[0].id;
                                    CurrentActiveCoopPlayer.controllers.AddController(CurrentActivePlayer.controllers.Joysticks[0], true);
                                }
                                else if (CurrentJoypadCount > 1)
                                {
                                    CoopPlayersLastControllerID = ReInput.players.GetPlayer(i).controllers.GetLastActiveController().id;
                                    CurrentActiveCoopPlayer.controllers.AddController(ReInput.players.GetPlayer(i).controllers.GetLastActiveController(), true);
                                }

                                Debug.Log("Got Controller ID: " + CoopPlayersLastControllerID);

                                // With a single joystick connected, the UI selection is cleared,
                                // since that pad now belongs to the co-op player.
                                if(ReInput.controllers.joystickCount == 1)
                                {
                                    EventSystem.current.SetSelectedGameObject(null);
                                }

                                CurrentActiveCoopPlayerNumber = 1;
                                SpawnRechargeCounter += Time.deltaTime;
                                currentCoopSpawnHoldTimer = 0;
                                isCoop = true;
                                TheBrain.control.SetCoopOn = true;
                            }
                        }
                    }
                }
                else
                {
                    // The co-op player's own index is skipped, so its input never changes the main
                    // player or the main device references.
                    if (i != CurrentActiveCoopPlayerNumber)
                    {
                        // Any new button press, or a stick or UI axis beyond ±0.2, or a mouse axis
                        // beyond about ±0.1, counts as this player taking control.
                        if (ReInput.players.GetPlayer(i).GetAnyButtonDown() ||
                                ReInput.players.GetPlayer(i).GetAxis("Horizontal") > .2f || ReInput.players.GetPlayer(i).GetAxis("Horizontal") < -.2f ||
                                ReInput.players.GetPlayer(i).GetAxis("Vertical") > .2f || ReInput.players.GetPlayer(i).GetAxis("Vertical") < -.2f ||
                                ReInput.players.GetPlayer(i).GetAxis("RSHorizontal") > .2f || ReInput.players.GetPlayer(i).GetAxis("RSHorizontal") < -.2f ||
                                ReInput.players.GetPlayer(i).GetAxis("RSVertical") > .2f || ReInput.players.GetPlayer(i).GetAxis("RSVertical") < -.2f ||
                                ReInput.players.GetPlayer(i).GetAxis("UIHorizontal") > .2f || ReInput.players.GetPlayer(i).GetAxis("UIHorizontal") < -.2f ||
                                ReInput.players.GetPlayer(i).GetAxis("UIVertical") > .2f || ReInput.players.GetPlayer(i).GetAxis("UIVertical") < -.2f ||
                                ReInput.players.GetPlayer(i).GetAxis("MouseHorizontal") > .1f || ReInput.players.GetPlayer(i).GetAxis("MouseVertical") < -.1f ||
                                ReInput.players.GetPlayer(i).GetAxis("MouseVertical") > .1f || ReInput.players.GetPlayer(i).GetAxis("UIVertical") < -.1f)
                        {
                            // Input that is SpawnP2 itself stops the scan for this frame, so
                            // starting a spawn hold does not switch the active player.
                            if (ReInput.players.GetPlayer(i).GetButtonDown("SpawnP2") || ReInput.players.GetPlayer(i).GetButton("SpawnP2"))
                            {
                                break;
                            }

                            CurrentActivePlayer = ReInput.players.GetPlayer(i);
                            CurrenActivePlayerNumber = i;
                            LastUsedController = CurrentActivePlayer.controllers.GetLastActiveController();

                            // The device family is read from ReInput's last active controller
                            // across all players, not from this player's own list. pass is set
                            // when that device is the co-op player's first joystick, so co-op
                            // input cannot replace the main player's device type or vibration
                            // references.
                            bool pass = false;
                            // Keyboard or mouse: both pad references are reset (vibration stopped,
                            // DS4 light off) and cleared, so vibration calls do nothing until a
                            // pad is used again.
                            if (ReInput.controllers.GetLastActiveController().type == ControllerType.Keyboard)
                            {
                                ResetJoypadVibrationAndLights(false, TheBrain.JoypadTypeToReset.both);
                                _currentDS4 = null;
                                _currentJoystick = null;

                                _activeControllerType = CurrentControllerType.keys;
                            }
                            else if (ReInput.controllers.GetLastActiveController().type == ControllerType.Mouse)
                            {
                                ResetJoypadVibrationAndLights(false, TheBrain.JoypadTypeToReset.both);
                                _currentDS4 = null;
                                _currentJoystick = null;

                                _activeControllerType = CurrentControllerType.mouse;
                            }
                            else if (ReInput.controllers.GetLastActiveController().name == "Sony DualShock 4")
                            {
                                // Same co-op guard used by every joypad branch below.
                                if (isCoop && CurrentActiveCoopPlayer.controllers.Joysticks.Count > 0 && (ReInput.controllers.GetLastActiveController() == CurrentActiveCoopPlayer.controllers.Joysticks[0]))
                                {
                                    pass = true;
                                }

                                if (!pass)
                                {
                                    ResetJoypadVibrationAndLights(false, TheBrain.JoypadTypeToReset.XboxOne);
                                    _currentJoystick = null;

                                    // Stops vibration and turns off the light on every DS4 the
                                    // player owns. If no joystick matches LastUsedController
                                    // below, _currentDS4 is left as the extension of the last
                                    // joystick in the list, or null when that one is not a DS4.
                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        _currentDS4 = cont.GetExtension<DualShock4Extension>();
                                        if (_currentDS4 != null)
                                        {
                                            _currentDS4.StopVibration();
                                            _currentDS4.SetLightColor(0f, 0f, 0f, 0f);
                                        }
                                    }

                                    // Keeps the DS4 extension of the joystick that gave the input.
                                    // In the start menu that pad's light is set to
                                    // PlayerOneColour, and the loop stops at the first match that
                                    // has a DS4 extension.
                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        if (cont == LastUsedController)
                                        {
                                            _currentDS4 = cont.GetExtension<DualShock4Extension>();
                                            // The light colour is only set in the start menu;
                                            // elsewhere the light keeps what the earlier loop set.
                                            if (TheBrain.control.isInStartMenu && _currentDS4 != null)
                                            {
                                                _currentDS4.StopVibration();
                                                _currentDS4.SetLightColor(TheBrain.control.PlayerOneColour);
                                            }

                                            if (_currentDS4 != null)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    _activeControllerType = CurrentControllerType.ps4;
                                }
                            }
                            else if (ReInput.controllers.GetLastActiveController().name == "Pro Controller")
                            {
                                if (isCoop && CurrentActiveCoopPlayer.controllers.Joysticks.Count > 0 && (ReInput.controllers.GetLastActiveController() == CurrentActiveCoopPlayer.controllers.Joysticks[0]))
                                {
                                    pass = true;
                                }

                                if (!pass)
                                {
                                    // Joypad branches other than DS4 reset and drop the DS4
                                    // reference, then stop vibration on each of the player's
                                    // joysticks. The loop leaves _currentJoystick on the last one,
                                    // and the second loop replaces it with the joystick matching
                                    // LastUsedController when there is one.
                                    ResetJoypadVibrationAndLights(false, TheBrain.JoypadTypeToReset.DS4);
                                    _currentDS4 = null;

                                    // Each assignment overwrites the previous one, so after this
                                    // loop the reference points at the last joystick in the list,
                                    // or stays as it was when the list is empty.
                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        _currentJoystick = cont;

                                        if (_currentJoystick != null)
                                        {
                                            _currentJoystick.StopVibration();
                                        }
                                    }
                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        if (cont == LastUsedController)
                                        {
                                            _currentJoystick = cont;

                                            if (TheBrain.control.isInStartMenu)
                                            {
                                                if (_currentJoystick != null)
                                                {
                                                    _currentJoystick.StopVibration();
                                                }
                                            }

                                            if (_currentJoystick != null)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    _activeControllerType = CurrentControllerType.nintendoSwitch;
                                }
                            }
                            else if (ReInput.controllers.GetLastActiveController().name == "Xbox One Controller" || ReInput.controllers.GetLastActiveController().name == "Xbox One Controller (Win 10+)")
                            {
                                if (isCoop && CurrentActiveCoopPlayer.controllers.Joysticks.Count > 0 && (ReInput.controllers.GetLastActiveController() == CurrentActiveCoopPlayer.controllers.Joysticks[0]))
                                {
                                    pass = true;
                                }

                                if (!pass)
                                {
                                    ResetJoypadVibrationAndLights(false, TheBrain.JoypadTypeToReset.DS4);
                                    _currentDS4 = null;

                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        _currentJoystick = cont;

                                        if (_currentJoystick != null)
                                        {
                                            _currentJoystick.StopVibration();
                                        }
                                    }
                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        if (cont == LastUsedController)
                                        {
                                            _currentJoystick = cont;

                                            if (TheBrain.control.isInStartMenu)
                                            {
                                                if (_currentJoystick != null)
                                                {
                                                    _currentJoystick.StopVibration();
                                                }
                                            }

                                            if (_currentJoystick != null)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    _activeControllerType = CurrentControllerType.xbox;
                                }
                            }
                            else if (ReInput.controllers.GetLastActiveController().hardwareName == "XInput Gamepad" || ReInput.controllers.GetLastActiveController().name == "Xbox 360 Controller")
                            {
                                if (isCoop && CurrentActiveCoopPlayer.controllers.Joysticks.Count > 0 && (ReInput.controllers.GetLastActiveController() == CurrentActiveCoopPlayer.controllers.Joysticks[0]))
                                {
                                    pass = true;
                                }

                                if (!pass)
                                {
                                    ResetJoypadVibrationAndLights(false, TheBrain.JoypadTypeToReset.DS4);
                                    _currentDS4 = null;

                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        _currentJoystick = cont;
                                        if (_currentJoystick != null)
                                        {
                                            _currentJoystick.StopVibration();
                                        }
                                    }
                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        if (cont == LastUsedController)
                                        {
                                            _currentJoystick = cont;

                                            if (TheBrain.control.isInStartMenu)
                                            {
                                                if (_currentJoystick != null)
                                                {
                                                    _currentJoystick.StopVibration();
                                                }
                                            }

                                            if (_currentJoystick != null)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    _activeControllerType = CurrentControllerType.xbox;
                                }
                            }
                            else
                            {
                                if (isCoop && CurrentActiveCoopPlayer.controllers.Joysticks.Count > 0 && (ReInput.controllers.GetLastActiveController() == CurrentActiveCoopPlayer.controllers.Joysticks[0]))
                                {
                                    pass = true;
                                }

                                if (!pass)
                                {
                                    ResetJoypadVibrationAndLights(false, TheBrain.JoypadTypeToReset.DS4);
                                    _currentDS4 = null;

                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        _currentJoystick = cont;
                                        if (_currentJoystick != null)
                                        {
                                            _currentJoystick.StopVibration();
                                        }
                                    }
                                    foreach (var cont in CurrentActivePlayer.controllers.Joysticks)
                                    {
                                        if (cont == LastUsedController)
                                        {
                                            _currentJoystick = cont;

                                            if (TheBrain.control.isInStartMenu)
                                            {
                                                if (_currentJoystick != null)
                                                {
                                                    _currentJoystick.StopVibration();
                                                }
                                            }

                                            if (_currentJoystick != null)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    _activeControllerType = CurrentControllerType.otherJoypad;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called each frame in co-op to classify the co-op player's last active controller and set
        /// the co-op vibration reference. With several joysticks on the co-op player, the foreach
        /// loops keep the last one. A non-DS4 family resets and drops the co-op DS4, and a DS4
        /// drops the generic co-op joystick.
        /// </summary>
        public void SetCoopPlayerContType()
        {
            if (CurrentActiveCoopPlayer.controllers.GetLastActiveController() != null)
            {
                if (CurrentActiveCoopPlayer.controllers.GetLastActiveController().name == "Sony DualShock 4")
                {
                    ResetJoypadVibrationAndLights(true, TheBrain.JoypadTypeToReset.XboxOne);
                    // Rewired returns null from GetExtension when the joystick is not a DS4, so a
                    // later non-DS4 joystick in the list would leave this null.
                    foreach (var cont in CurrentActiveCoopPlayer.controllers.Joysticks)
                    {
                        _coopPlayerDS4 = cont.GetExtension<DualShock4Extension>();
                    }
                    _coopJoystick = null;
                    _coopPlayerContType = CurrentControllerType.ps4;
                }
                else if (CurrentActiveCoopPlayer.controllers.GetLastActiveController().name == "Pro Controller")
                {
                    ResetJoypadVibrationAndLights(true, TheBrain.JoypadTypeToReset.DS4);
                    foreach (var cont in CurrentActiveCoopPlayer.controllers.Joysticks)
                    {
                        _coopJoystick = cont;
                    }
                    _coopPlayerDS4 = null;
                    _coopPlayerContType = CurrentControllerType.nintendoSwitch;
                }
                else if (CurrentActiveCoopPlayer.controllers.GetLastActiveController().name == "Xbox One Controller" || CurrentActiveCoopPlayer.controllers.GetLastActiveController().name == "Xbox One Controller (Win 10+)")
                {
                    ResetJoypadVibrationAndLights(true, TheBrain.JoypadTypeToReset.DS4);
                    foreach (var cont in CurrentActiveCoopPlayer.controllers.Joysticks)
                    {
                        _coopJoystick = cont;
                    }
                    _coopPlayerDS4 = null;
                    _coopPlayerContType = CurrentControllerType.xbox;
                }
                else if (CurrentActiveCoopPlayer.controllers.GetLastActiveController().hardwareName == "XInput Gamepad" || CurrentActiveCoopPlayer.controllers.GetLastActiveController().name == "Xbox 360 Controller")
                {
                    ResetJoypadVibrationAndLights(true, TheBrain.JoypadTypeToReset.DS4);
                    foreach (var cont in CurrentActiveCoopPlayer.controllers.Joysticks)
                    {
                        _coopJoystick = cont;
                    }
                    _coopPlayerDS4 = null;
                    _coopPlayerContType = CurrentControllerType.xbox;
                }
                else
                {
                    ResetJoypadVibrationAndLights(true, TheBrain.JoypadTypeToReset.DS4);
                    foreach (var cont in CurrentActiveCoopPlayer.controllers.Joysticks)
                    {
                        _coopJoystick = cont;
                    }
                    _coopPlayerDS4 = null;
                    _coopPlayerContType = CurrentControllerType.otherJoypad;
                }
            }
            else
            {
                // No last active controller yet (for example just after spawning): any co-op DS4
                // is silenced and darkened, and the reference is dropped.
                if (_coopPlayerDS4 != null)
                {
                    _coopPlayerDS4.StopVibration();
                    _coopPlayerDS4.SetLightColor(0f, 0f, 0f, 0f);
                }
                _coopPlayerDS4 = null;
            }
        }

        /// <summary>
        /// The isCoop parameter hides the field of the same name, so the caller, not the co-op
        /// state, picks which pair of references is reset. both resets the joystick and the DS4,
        /// XboxOne only stops the joystick's vibration, and DS4 stops vibration and sets the light
        /// to all zeros; any other value does nothing.
        /// </summary>
        public void ResetJoypadVibrationAndLights(bool isCoop, TheBrain.JoypadTypeToReset joypadTypeToReset)
        {
            if (!isCoop)
            {
                switch (joypadTypeToReset)
                {
                    default:
                        break;
                    case TheBrain.JoypadTypeToReset.both:

                        if (_currentJoystick != null)
                        {
                            _currentJoystick.StopVibration();
                        }

                        if (_currentDS4 != null)
                        {
                            _currentDS4.StopVibration();
                            _currentDS4.SetLightColor(0f, 0f, 0f, 0f);
                        }

                        break;
                    case TheBrain.JoypadTypeToReset.XboxOne:

                        if (_currentJoystick != null)
                        {
                            _currentJoystick.StopVibration();
                        }

                        break;
                    case TheBrain.JoypadTypeToReset.DS4:

                        if (_currentDS4 != null)
                        {
                            _currentDS4.StopVibration();
                            _currentDS4.SetLightColor(0f, 0f, 0f, 0f);
                        }

                        break;
                }
            }
            else
            {
                switch (joypadTypeToReset)
                {
                    default:
                        break;
                    case TheBrain.JoypadTypeToReset.both:

                        if (_coopJoystick != null)
                        {
                            _coopJoystick.StopVibration();
                        }

                        if (_coopPlayerDS4 != null)
                        {
                            _coopPlayerDS4.StopVibration();
                            _coopPlayerDS4.SetLightColor(0f, 0f, 0f, 0f);
                        }

                        break;
                    case TheBrain.JoypadTypeToReset.XboxOne:

                        if (_coopJoystick != null)
                        {
                            _coopJoystick.StopVibration();
                        }

                        break;
                    case TheBrain.JoypadTypeToReset.DS4:

                        if (_coopPlayerDS4 != null)
                        {
                            _coopPlayerDS4.StopVibration();
                            _coopPlayerDS4.SetLightColor(0f, 0f, 0f, 0f);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Same classification rules as SetPlayerControllerType, applied to any given controller; a
        /// null controller is treated as keys.
        /// </summary>
        public CurrentControllerType GetCurrentControllerType(Controller controller)
        {
            CurrentControllerType currentControllerType;

            if (controller != null)
            {
                if (controller.type == ControllerType.Keyboard)
                {
                    currentControllerType = CurrentControllerType.keys;
                }
                else if (controller.type == ControllerType.Mouse)
                {
                    currentControllerType = CurrentControllerType.mouse;
                }
                else if (controller.name == "Sony DualShock 4")
                {
                    currentControllerType = CurrentControllerType.ps4;
                }
                else if (controller.name == "Pro Controller")
                {
                    currentControllerType = CurrentControllerType.nintendoSwitch;
                }
                else if (controller.name == "Xbox One Controller" || controller.name == "Xbox One Controller (Win 10+)")
                {
                    currentControllerType = CurrentControllerType.xbox;
                }
                else if (controller.hardwareName == "XInput Gamepad" || controller.name == "Xbox 360 Controller")
                {
                    currentControllerType = CurrentControllerType.xbox;
                }
                else
                {
                    currentControllerType = CurrentControllerType.otherJoypad;
                }
            }
            else
            {
                currentControllerType = CurrentControllerType.keys;
            }

            return currentControllerType;
        }

        /// <summary>
        /// Outside co-op, chooses the pad a joining player would get and its family. With one
        /// joystick in the system, it is the active player's first joystick; with more, it is the
        /// first of the active player's joysticks other than LastUsedController. If all of them
        /// match LastUsedController, the previous choice is kept.
        /// </summary>
        public void SetNextCoopController()
        {
            if (!isCoop)
            {
                // The count comes from every joystick ReInput knows, while the pick comes from the
                // active player's own list.
                CurrentJoypadCount = ReInput.controllers.joystickCount;

                if (CurrentJoypadCount > 0)
                {
                    if (CurrentJoypadCount == 1)
                    {
                        _nextCoopPlayerContType = GetCurrentControllerType(CurrentActivePlayer.controllers.Joysticks[0]);
                        NextCoopPlayerController = CurrentActivePlayer.controllers.Joysticks[0];
                    }
                    else
                    {
                        for (int i = 0; i < CurrentActivePlayer.controllers.Joysticks.Count; i++)
                        {
                            if (CurrentActivePlayer.controllers.Joysticks[i] != LastUsedController)
                            {
                                _nextCoopPlayerContType = GetCurrentControllerType(CurrentActivePlayer.controllers.Joysticks[i]);
                                NextCoopPlayerController = CurrentActivePlayer.controllers.Joysticks[i];
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // With no joysticks, the count is reset and the next co-op pad is cleared, so
                    // the cancel check in SetCurrentActivePlayer skips it.
                    CurrentJoypadCount = 0;
                    NextCoopPlayerController = null;
                }
            }
        }

        /// <summary>
        /// Starts vibration with no duration on the main or co-op pad, picked by the isCoop
        /// argument. It returns early when the saved "VibrationOn" preference is 0 or the game
        /// settings have vibration off. A DS4 is used when present, otherwise the generic joystick,
        /// which must support vibration and have more than one motor.
        /// </summary>
        public void SetJoypadVibration(bool isCoop, TheBrain.JoypadVibrationMotor motorType, float vibration)
        {
            if (PlayerPrefs.HasKey("VibrationOn"))
            {
                if (PlayerPrefs.GetInt("VibrationOn") == 0)
                {
                    return;
                }
            }

            if (TheBrain.control._gameSettings.VibrationOn == false)
            {
                return;
            }

            if (!isCoop)
            {
                if (_currentDS4 != null)
                {
                    switch (motorType)
                    {
                        default:
                            break;
                        case TheBrain.JoypadVibrationMotor.left:
                            // On a DS4, left maps to the weak motor and right to the strong motor;
                            // both sets the two motors to the same strength.
                            _currentDS4.SetVibration(DualShock4MotorType.WeakMotor, vibration);
                            break;
                        case TheBrain.JoypadVibrationMotor.right:
                            _currentDS4.SetVibration(DualShock4MotorType.StrongMotor, vibration);
                            break;
                        case TheBrain.JoypadVibrationMotor.both:
                            _currentDS4.SetVibration(vibration, vibration);
                            break;
                    }
                }
                else
                {
                    if (_currentJoystick != null)
                    {
                        if (_currentJoystick.supportsVibration)
                        {
                            // Generic joysticks with fewer than two motors get no vibration; motor
                            // index 0 is used for left and index 1 for right.
                            if (_currentJoystick.vibrationMotorCount > 1)
                            {
                                switch (motorType)
                                {
                                    default:
                                        break;
                                    case TheBrain.JoypadVibrationMotor.left:
                                        _currentJoystick.SetVibration(0, vibration);
                                        break;
                                    case TheBrain.JoypadVibrationMotor.right:
                                        _currentJoystick.SetVibration(1, vibration);
                                        break;
                                    case TheBrain.JoypadVibrationMotor.both:
                                        _currentJoystick.SetVibration(vibration, vibration);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (_coopPlayerDS4 != null)
                {
                    switch (motorType)
                    {
                        default:
                            break;
                        case TheBrain.JoypadVibrationMotor.left:
                            _coopPlayerDS4.SetVibration(DualShock4MotorType.WeakMotor, vibration);
                            break;
                        case TheBrain.JoypadVibrationMotor.right:
                            _coopPlayerDS4.SetVibration(DualShock4MotorType.StrongMotor, vibration);
                            break;
                        case TheBrain.JoypadVibrationMotor.both:
                            _coopPlayerDS4.SetVibration(vibration, vibration);
                            break;
                    }
                }
                else
                {
                    if (_coopJoystick != null)
                    {
                        if (_coopJoystick.supportsVibration)
                        {
                            if (_coopJoystick.vibrationMotorCount > 1)
                            {
                                switch (motorType)
                                {
                                    default:
                                        break;
                                    case TheBrain.JoypadVibrationMotor.left:
                                        _coopJoystick.SetVibration(0, vibration);
                                        break;
                                    case TheBrain.JoypadVibrationMotor.right:
                                        _coopJoystick.SetVibration(1, vibration);
                                        break;
                                    case TheBrain.JoypadVibrationMotor.both:
                                        _coopJoystick.SetVibration(vibration, vibration);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same routing and settings checks as the overload above, passing the duration so that
        /// Rewired stops each motor on its own afterwards.
        /// </summary>
        public void SetJoypadVibration(bool isCoop, TheBrain.JoypadVibrationMotor motorType, float vibration, float duration)
        {
            if (PlayerPrefs.HasKey("VibrationOn"))
            {
                if (PlayerPrefs.GetInt("VibrationOn") == 0)
                {
                    return;
                }
            }

            if (TheBrain.control._gameSettings.VibrationOn == false)
            {
                return;
            }

            if (!isCoop)
            {
                if (_currentDS4 != null)
                {
                    switch (motorType)
                    {
                        default:
                            break;
                        case TheBrain.JoypadVibrationMotor.left:
                            _currentDS4.SetVibration(DualShock4MotorType.WeakMotor, vibration, duration);
                            break;
                        case TheBrain.JoypadVibrationMotor.right:
                            _currentDS4.SetVibration(DualShock4MotorType.StrongMotor, vibration, duration);
                            break;
                        case TheBrain.JoypadVibrationMotor.both:
                            // For both, each motor gets the same strength and the same duration.
                            _currentDS4.SetVibration(vibration, vibration, duration, duration);
                            break;
                    }
                }
                else
                {
                    if (_currentJoystick != null)
                    {
                        if (_currentJoystick.supportsVibration)
                        {
                            if (_currentJoystick.vibrationMotorCount > 1)
                            {
                                switch (motorType)
                                {
                                    default:
                                        break;
                                    case TheBrain.JoypadVibrationMotor.left:
                                        _currentJoystick.SetVibration(0, vibration, duration);
                                        break;
                                    case TheBrain.JoypadVibrationMotor.right:
                                        _currentJoystick.SetVibration(1, vibration, duration);
                                        break;
                                    case TheBrain.JoypadVibrationMotor.both:
                                        _currentJoystick.SetVibration(vibration, vibration, duration, duration);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (_coopPlayerDS4 != null)
                {
                    switch (motorType)
                    {
                        default:
                            break;
                        case TheBrain.JoypadVibrationMotor.left:
                            _coopPlayerDS4.SetVibration(DualShock4MotorType.WeakMotor, vibration, duration);
                            break;
                        case TheBrain.JoypadVibrationMotor.right:
                            _coopPlayerDS4.SetVibration(DualShock4MotorType.StrongMotor, vibration, duration);
                            break;
                        case TheBrain.JoypadVibrationMotor.both:
                            _coopPlayerDS4.SetVibration(vibration, vibration, duration, duration);
                            break;
                    }
                }
                else
                {
                    if (_coopJoystick != null)
                    {
                        if (_coopJoystick.supportsVibration)
                        {
                            if (_coopJoystick.vibrationMotorCount > 1)
                            {
                                switch (motorType)
                                {
                                    default:
                                        break;
                                    case TheBrain.JoypadVibrationMotor.left:
                                        _coopJoystick.SetVibration(0, vibration, duration);
                                        break;
                                    case TheBrain.JoypadVibrationMotor.right:
                                        _coopJoystick.SetVibration(1, vibration, duration);
                                        break;
                                    case TheBrain.JoypadVibrationMotor.both:
                                        _coopJoystick.SetVibration(vibration, vibration, duration, duration);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Schedules a stop after the given real-time seconds, unaffected by the time scale.
        /// Several calls run side by side, so an earlier stop can cut short vibration started
        /// later.
        /// </summary>
        public void StopJoypadVibrationAfterTime(bool isCoop, float time)
        {
            StartCoroutine(StopJoypadVibrationAfterTimeCo(isCoop, time));
        }

        /// <summary>
        /// The pad is read when the wait ends, so if the device switched during the wait, the newly
        /// selected pad is stopped instead. Generic joysticks are only stopped when they support
        /// vibration with more than one motor.
        /// </summary>
        IEnumerator StopJoypadVibrationAfterTimeCo(bool isCoop, float time)
        {
            yield return new WaitForSecondsRealtime(time);
            if (!isCoop)
            {
                if (_currentDS4 != null)
                {
                    _currentDS4.StopVibration();
                }
                else
                {
                    if (_currentJoystick != null)
                    {
                        if (_currentJoystick.supportsVibration)
                        {
                            if (_currentJoystick.vibrationMotorCount > 1)
                            {
                                _currentJoystick.StopVibration();
                            }
                        }
                    }
                }
            }
            else
            {
                if (_coopPlayerDS4 != null)
                {
                    _coopPlayerDS4.StopVibration();
                }
                else
                {
                    if (_coopJoystick != null)
                    {
                        if (_coopJoystick.supportsVibration)
                        {
                            if (_coopJoystick.vibrationMotorCount > 1)
                            {
                                _coopJoystick.StopVibration();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each motor's strength and duration separately. Unlike the first two overloads, it
        /// does not check the vibration settings, so callers must do that themselves.
        /// </summary>
        public void SetJoypadVibration(bool isCoop, float leftVibration, float rightVibration, float leftDuration, float rightDuration)
        {
            if (!isCoop)
            {
                if (_currentDS4 != null)
                {
                    _currentDS4.SetVibration(leftVibration, rightVibration, leftDuration, rightDuration);
                }
                else
                {
                    if (_currentJoystick != null)
                    {
                        if (_currentJoystick.supportsVibration)
                        {
                            if (_currentJoystick.vibrationMotorCount > 1)
                            {
                                _currentJoystick.SetVibration(leftVibration, rightVibration, leftDuration, rightDuration);
                            }
                        }
                    }

                }
            }
            else
            {
                if (_coopPlayerDS4 != null)
                {
                    _coopPlayerDS4.SetVibration(leftVibration, rightVibration, leftDuration, rightDuration);
                }
                else
                {
                    if (_coopJoystick != null)
                    {
                        _coopJoystick.SetVibration(leftVibration, rightVibration, leftDuration, rightDuration);
                    }
                }
            }
        }

        /// <summary>
        /// Stops vibration at once on the selected side's DS4, or on its generic joystick when
        /// there is no DS4, without the motor-count check used elsewhere.
        /// </summary>
        public void StopJoypadVibration(bool isCoop)
        {
            if (!isCoop)
            {
                if (_currentDS4 != null)
                {
                    _currentDS4.StopVibration();
                }
                else
                {
                    if (_currentJoystick != null)
                    {
                        _currentJoystick.StopVibration();
                    }
                }
            }
            else
            {
                if (_coopPlayerDS4 != null)
                {
                    _coopPlayerDS4.StopVibration();
                }
                else
                {
                    if (_coopJoystick != null)
                    {
                        _coopJoystick.StopVibration();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same transform as PlayerTransform; GetCurrentPlayer2Transform,
        /// CoopPlayerTransform and CurrentCoopPlayer all return Player2SSTransform.
        /// </summary>
        public Transform GetCurrentPlayer1Transform()
        {
            return Player1SSTransform;
        }

        public Transform GetCurrentPlayer2Transform()
        {
            return Player2SSTransform;

        }
    }
}
