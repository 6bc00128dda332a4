// Stand-in for the Rewired input library: players 0 and 1, the keyboard and mouse (player 0's at
// the start) and the pads the host plugs in. The host sets the input through ReInput.Host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        internal static Player[] playerList;
        internal static Keyboard keyboard;
        internal static Mouse mouse;
        static List<Joystick> joystickList;
        static Controller lastActive;
        static int nextJoystickId;

        static ReInput() { Host.Reset(); }

        public static PlayerHelper players { get; } = new PlayerHelper();
        public static ControllerHelper controllers { get; } = new ControllerHelper();
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        public sealed class PlayerHelper
        {
            internal PlayerHelper() { }

            public int playerCount => playerList.Length;
            public Player GetPlayer(int playerId) => playerId >= 0 && playerId < playerList.Length ? playerList[playerId] : null;
        }

        public sealed class ControllerHelper
        {
            internal ControllerHelper() { }

            /// <summary>A copy of the pads plugged in, in the order they came.</summary>
            public IList<Joystick> Joysticks => joystickList.ToArray();
            public int joystickCount => joystickList.Count;
            public bool IsJoystickAssigned(Joystick joystick) => Array.Exists(playerList, p => p.controllers.Owns(joystick));

            /// <summary>The controller any player last had input from (the keyboard at the start).</summary>
            public Controller GetLastActiveController() => lastActive;
        }

        /// <summary>What the host drives: input per action and player, and pads plugged in and out.</summary>
        public static class Host
        {
            public static Keyboard Keyboard => keyboard;
            public static Mouse Mouse => mouse;

            /// <summary>
            /// One press: the action is down (and held) in the next frame and up in the one after.
            /// `from` is the controller it comes from (null: the player's keyboard, else its first
            /// pad); `button`, if not -1, is the raw button of that controller pressed with it.
            /// </summary>
            public static void Press(string action, int player = 0, Controller from = null, int button = -1)
            {
                Controller c = Source(player, from);
                playerList[player].Button(action).Press();
                if (button >= 0) c.Button(button).Press();
                Active(player, c);
            }

            /// <summary>The action goes down in the next frame and stays held until released.</summary>
            public static void Hold(string action, int player = 0, Controller from = null, int button = -1)
            {
                Controller c = Source(player, from);
                playerList[player].Button(action).Hold();
                if (button >= 0) c.Button(button).Hold();
                Active(player, c);
            }

            /// <summary>A held action goes up in the next frame.</summary>
            public static void Release(string action, int player = 0, Controller from = null, int button = -1)
            {
                playerList[player].Button(action).Release();
                if (button >= 0) Source(player, from).Button(button).Release();
            }

            /// <summary>The axis keeps the value until set again; a value other than 0 counts as input from the controller.</summary>
            public static void SetAxis(string action, float value, int player = 0, Controller from = null)
            {
                Controller c = Source(player, from);
                playerList[player].axes[action] = value;
                if (value != 0f) Active(player, c);
            }

            /// <summary>A new pad; it goes to the first player without one, as Rewired assigns pads.</summary>
            public static Joystick PlugPad(string name, string hardwareName)
            {
                Joystick pad = new Joystick(nextJoystickId++, name, hardwareName);
                joystickList.Add(pad);
                foreach (Player p in playerList)
                {
                    if (p.controllers.joysticks.Count > 0) continue;
                    p.controllers.AddController(pad, false);
                    break;
                }
                return pad;
            }

            /// <summary>Takes the pad from every player and raises ControllerDisconnectedEvent.</summary>
            public static void UnplugPad(Joystick pad)
            {
                if (pad == null || !joystickList.Remove(pad)) return;
                foreach (Player p in playerList) p.controllers.RemoveController(pad);
                if (lastActive == pad) lastActive = keyboard;
                ControllerStatusChangedEventArgs args = new ControllerStatusChangedEventArgs(pad.name, pad.id, pad.type);
                foreach (Delegate handler in ControllerDisconnectedEvent?.GetInvocationList() ?? Array.Empty<Delegate>())
                {
                    try
                    {
                        ((Action<ControllerStatusChangedEventArgs>)handler)(args);
                    }
                    catch (Exception e)
                    {
                        Engine.Exceptions.Add(e);
                        Debug.LogError(e.GetType().Name + " in ControllerDisconnectedEvent: " + e.Message + "\n" + e.StackTrace);
                    }
                }
            }

            /// <summary>A fresh program start: two players, no pads, keyboard and mouse with player 0, no listeners.</summary>
            public static void Reset()
            {
                keyboard = new Keyboard();
                mouse = new Mouse();
                playerList = new[] { new Player(0), new Player(1) };
                playerList[0].controllers.hasKeyboard = true;
                playerList[0].controllers.hasMouse = true;
                joystickList = new List<Joystick>();
                nextJoystickId = 0;
                lastActive = keyboard;
                ControllerDisconnectedEvent = null;
            }

            static Controller Source(int player, Controller from)
            {
                if (from != null) return from;
                Player.ControllerHelper owned = playerList[player].controllers;
                return !owned.hasKeyboard && owned.joysticks.Count > 0 ? owned.joysticks[0] : keyboard;
            }

            static void Active(int player, Controller c)
            {
                lastActive = c;
                playerList[player].lastActive = c;
            }
        }
    }

    public sealed class ControllerStatusChangedEventArgs
    {
        internal ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType)
        {
            this.name = name;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
        }

        public string name { get; }
        public int controllerId { get; }
        public ControllerType controllerType { get; }
    }
}
