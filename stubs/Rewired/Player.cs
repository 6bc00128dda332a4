// Stand-in for the Rewired input library: a player reads the button and axis states the host set
// for its action names, and owns controllers and controller maps.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// A button as frame numbers: it goes down in frame `down`, is held from then until frame `up`
    /// and goes up in frame `up`, so "down" and "up" each last exactly one frame. The host sets it
    /// between frames, for the next frame.
    /// </summary>
    internal sealed class ButtonState
    {
        int down = -1, up = -1, taken = -1;

        static int Next => Time.frameCount + 1;
        public bool Held => down <= Time.frameCount && Time.frameCount < up;
        public bool Down => down == Time.frameCount;
        public bool Up => up == Time.frameCount;

        /// <summary>Whether a script read this frame's "down" (GetButtonDown): the UI input module leaves that press to it.</summary>
        public bool Taken => taken == Time.frameCount;

        public bool Take()
        {
            if (Down) taken = Time.frameCount;
            return Down;
        }

        public void Hold()
        {
            if (up == int.MaxValue) return;
            down = Next;
            up = int.MaxValue;
        }

        public void Release()
        {
            if (up == int.MaxValue) up = System.Math.Max(Next, down + 1);
        }

        public void Press()
        {
            down = Next;
            up = Next + 1;
        }
    }

    public sealed class Player
    {
        readonly Dictionary<string, ButtonState> buttons = new Dictionary<string, ButtonState>();
        internal readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal Controller lastActive;
        public readonly ControllerHelper controllers;

        internal Player(int id)
        {
            this.id = id;
            controllers = new ControllerHelper(this);
        }

        public int id { get; }

        public bool GetButton(string actionName) => buttons.TryGetValue(actionName, out ButtonState b) && b.Held;
        public bool GetButtonDown(string actionName) => buttons.TryGetValue(actionName, out ButtonState b) && b.Take();
        public bool GetButtonUp(string actionName) => buttons.TryGetValue(actionName, out ButtonState b) && b.Up;

        public bool GetAnyButtonDown()
        {
            foreach (ButtonState b in buttons.Values)
            {
                if (b.Down) return true;
            }
            return false;
        }

        public float GetAxis(string actionName) => axes.TryGetValue(actionName, out float v) ? v : 0f;
        public float GetAxisRaw(string actionName) => GetAxis(actionName);

        internal ButtonState Button(string actionName)
        {
            if (!buttons.TryGetValue(actionName, out ButtonState b)) buttons[actionName] = b = new ButtonState();
            return b;
        }

        public sealed class ControllerHelper
        {
            readonly Player owner;
            internal readonly List<Joystick> joysticks = new List<Joystick>();
            public readonly MapHelper maps = new MapHelper();

            internal ControllerHelper(Player owner) { this.owner = owner; }

            /// <summary>The keyboard may belong to several players at once; so may the mouse.</summary>
            public bool hasKeyboard { get; set; }
            public bool hasMouse { get; set; }

            /// <summary>A copy: the scripts may move pads between players while going through it.</summary>
            public IList<Joystick> Joysticks => joysticks.ToArray();

            internal bool Owns(Controller c) =>
                c is Keyboard ? hasKeyboard : c is Mouse ? hasMouse : c is Joystick j && joysticks.Contains(j);

            /// <summary>The controller this player last had input from, if it still has it; else its keyboard.</summary>
            public Controller GetLastActiveController()
            {
                Controller c = owner.lastActive;
                if (c != null && Owns(c)) return c;
                return hasKeyboard ? ReInput.keyboard : null;
            }

            public void AddController(Controller controller, bool removeFromOtherPlayers)
            {
                if (controller == null) return;
                if (removeFromOtherPlayers)
                {
                    foreach (Player p in ReInput.playerList)
                    {
                        if (p.controllers != this) p.controllers.RemoveController(controller);
                    }
                }
                if (controller is Keyboard) hasKeyboard = true;
                else if (controller is Mouse) hasMouse = true;
                else if (controller is Joystick j && !joysticks.Contains(j)) joysticks.Add(j);
            }

            public void RemoveController(Controller controller)
            {
                if (controller is Keyboard) hasKeyboard = false;
                else if (controller is Mouse) hasMouse = false;
                else if (controller is Joystick j) joysticks.Remove(j);
            }

            public sealed class MapHelper
            {
                readonly Dictionary<(ControllerType, int, int, int), ControllerMap> mapList =
                    new Dictionary<(ControllerType, int, int, int), ControllerMap>();

                internal MapHelper() { }

                /// <summary>The player's map for that controller, category and layout (enabled until turned off).</summary>
                public ControllerMap GetMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
                {
                    var key = (controllerType, controllerId, categoryId, layoutId);
                    if (!mapList.TryGetValue(key, out ControllerMap map)) mapList[key] = map = new ControllerMap();
                    return map;
                }
            }
        }
    }

    public sealed class ControllerMap
    {
        internal ControllerMap() { }

        public bool enabled { get; set; } = true;
    }
}
