// Typed commands, one a line, that play the game as a player would: frames, buttons, keys, the
// mouse, pads, and `screen` to read what a player would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Rewired;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Commands
    {
        static Joystick lastPad;
        static int soundsShown, urlsShown; // how many of the sounds started and addresses opened `screen` has printed

        /// <summary>A fresh program: no pad plugged in, nothing heard or opened yet.</summary>
        public static void Reset()
        {
            lastPad = null;
            soundsShown = AudioSource.Played.Count;
            urlsShown = Application.OpenedURLs.Count;
        }

        /// <summary>Runs one command; false when the command ends the session.</summary>
        public static bool Run(string line, TextWriter output)
        {
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            int Player(int i) => w.Length > i ? int.Parse(w[i]) - 1 : 0;
            Controller From(int i) => w.Length > i && w[i] == "pad" ? lastPad : null; // a trailing "pad": from the last pad plugged in
            switch (w[0])
            {
                case "frames": Engine.Frames(int.Parse(w[1])); break;
                case "seconds": Engine.Frames((int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Time.frameStep)); break;
                case "press": ReInput.Host.Press(w[1], Player(2), From(3)); Engine.Frames(2); break;
                case "hold": ReInput.Host.Hold(w[1], Player(2), From(3)); break;
                case "release": ReInput.Host.Release(w[1], Player(2), From(3)); break;
                case "axis": ReInput.Host.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), Player(3), From(4)); break;
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(w[1], true);
                    Input.PressKey(key);
                    Engine.Frame();
                    Input.ReleaseKey(key);
                    break;
                case "mouse": MouseTo(new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0)); break;
                case "click": Click(w[1], output); break;
                case "drag": Drag(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), output); break;
                case "pad":
                    if (w[1] == "plug") lastPad = Plug(w.Length > 2 ? w[2] : "other");
                    else if (lastPad != null) { ReInput.Host.UnplugPad(lastPad); lastPad = null; }
                    Engine.Frame();
                    break;
                case "screen": Screen(output); break;
                case "quit": return false;
                default: output.WriteLine("unknown command: " + w[0]); break;
            }
            return !Engine.QuitRequested;
        }

        static Joystick Plug(string kind)
        {
            switch (kind)
            {
                case "ds4": return ReInput.Host.PlugPad("Sony DualShock 4", "Sony DualShock 4");
                case "xbox": return ReInput.Host.PlugPad("Xbox One Controller", "XInput Gamepad");
                default: return ReInput.Host.PlugPad("Generic Gamepad", "Generic Gamepad");
            }
        }

        /// <summary>
        /// Moves the pointer: for one frame the mouse axes hold the move, as a real mouse's do, both
        /// the engine's and Rewired's (player 0's MouseHorizontal/MouseVertical, from the mouse).
        /// </summary>
        static void MouseTo(Vector3 to)
        {
            Vector3 move = to - Input.mousePosition;
            Input.SetAxis("MouseAxis1", move.x);
            Input.SetAxis("MouseAxis2", move.y);
            ReInput.Host.SetAxis("MouseHorizontal", move.x, 0, ReInput.Host.Mouse);
            ReInput.Host.SetAxis("MouseVertical", move.y, 0, ReInput.Host.Mouse);
            Input.mousePosition = to;
            Engine.Frame();
            Input.SetAxis("MouseAxis1", 0f);
            Input.SetAxis("MouseAxis2", 0f);
            ReInput.Host.SetAxis("MouseHorizontal", 0f);
            ReInput.Host.SetAxis("MouseVertical", 0f);
        }

        /// <summary>
        /// Clicks the active object of that name: the pointer moves onto it (its place on the main
        /// camera's screen), rests, presses and lets go; the click goes to the button on it or up
        /// its parents, as the engine's does.
        /// </summary>
        static void Click(string name, TextWriter output)
        {
            GameObject go = Engine.AllObjects().LastOrDefault(o => o.name == name && o.activeInHierarchy);
            if (go == null) { output.WriteLine("no active object named " + name); return; }
            MouseTo(Camera.main != null ? Camera.main.WorldToScreenPoint(go.transform.position) : go.transform.position);
            Engine.SendToObject(go, "OnMouseOver");
            Engine.Frames(10); // the pointer rests on it a moment before the press, as a player's does
            Engine.SendToObject(go, "OnMouseDown");
            Engine.SendToObject(go, "OnMouseUp");
            Button button = go.transform.GetComponentInParent<Button>();
            if (button != null && button.interactable && button.enabled) button.onClick.Invoke();
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
            Engine.Frames(2);
        }

        /// <summary>The pointer drags the active slider of that name to the value.</summary>
        static void Drag(string name, float value, TextWriter output)
        {
            Slider slider = Engine.AllObjects().LastOrDefault(o => o.name == name && o.activeInHierarchy)?.GetComponent<Slider>();
            if (slider == null) { output.WriteLine("no active slider named " + name); return; }
            Engine.SendToObject(slider.gameObject, "OnMouseOver");
            if (slider.interactable) slider.value = value;
            Engine.Frames(2);
        }

        /// <summary>
        /// Prints the active scene, its visible texts, images that fill, active panels and the
        /// selection; then what a player hears and sees besides: sounds started and addresses
        /// opened since the last `screen`, music playing, the cursor, pads' light bars, toggles,
        /// achievements held and images not fully opaque.
        /// </summary>
        public static void Screen(TextWriter output)
        {
            output.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
            foreach (GameObject go in Engine.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (go.name.EndsWith("Panel") || go.name.EndsWith("Screen") || go.name.EndsWith("PanelGO") || go.name.EndsWith("ScreenGO") || go.name.EndsWith("UIScreen"))
                    output.WriteLine("panel " + go.name);
                TMP_Text tmp = go.GetComponent<TMP_Text>();
                if (tmp != null && tmp.enabled && !string.IsNullOrEmpty(tmp.text)) output.WriteLine("text " + go.name + ": " + tmp.text);
                Text text = go.GetComponent<Text>();
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) output.WriteLine("text " + go.name + ": " + text.text);
                Image image = go.GetComponent<Image>();
                if (image != null && image.enabled && image.fillAmount < 1f) output.WriteLine("fill " + go.name + ": " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            output.WriteLine("selected " + (selected != null ? selected.name : "none"));

            for (; soundsShown < AudioSource.Played.Count; soundsShown++) output.WriteLine("sound " + AudioSource.Played[soundsShown].clip);
            foreach (AudioSource track in Engine.AllObjects().SelectMany(o => o.GetComponents<AudioSource>()))
                if (track.isPlaying && track.clip.length >= 60f) output.WriteLine("music " + track.clip.name + " " + Number(track.volume)); // a track lasts minutes
            for (; urlsShown < Application.OpenedURLs.Count; urlsShown++) output.WriteLine("url " + Application.OpenedURLs[urlsShown]);
            output.WriteLine("cursor " + (Cursor.visible ? "shown" : "hidden") + (Cursor.texture != null ? " " + Cursor.texture.name : ""));
            foreach (Joystick pad in ReInput.controllers.Joysticks)
            {
                Color light = pad.GetExtension<Rewired.ControllerExtensions.DualShock4Extension>()?.GetLightColor() ?? default;
                if (light != default) output.WriteLine("light " + Number(light.r) + " " + Number(light.g) + " " + Number(light.b));
            }
            foreach (GameObject go in Engine.AllObjects().Where(o => o.activeInHierarchy))
            {
                Toggle toggle = go.GetComponent<Toggle>();
                if (toggle != null) output.WriteLine("toggle " + go.name + (toggle.isOn ? " on" : " off"));
            }
            foreach (string achievement in Steamworks.SteamUserStats.Achieved) output.WriteLine("achievement " + achievement);
            foreach (GameObject go in Engine.AllObjects().Where(o => o.activeInHierarchy))
            {
                Image image = go.GetComponent<Image>();
                if (image != null && image.enabled && image.color.a < 1f) output.WriteLine("image " + go.name + " " + Number(image.color.a));
            }
        }

        static string Number(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
