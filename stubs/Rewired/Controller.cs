// Stand-in for the Rewired input library: controllers (keyboard, mouse, pads the host plugs in),
// their raw buttons, vibration motors and the DualShock 4 light bar.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick, Custom }

    public abstract class Controller
    {
        public int id;
        readonly Dictionary<int, ButtonState> buttons = new Dictionary<int, ButtonState>();
        internal object extension;

        internal Controller(int id, ControllerType type, string name, string hardwareName)
        {
            this.id = id;
            this.type = type;
            this.name = name;
            this.hardwareName = hardwareName;
        }

        public ControllerType type { get; }
        public string name { get; }
        public string hardwareName { get; }

        /// <summary>True during the frame the raw button at that index was released.</summary>
        public bool GetButtonUp(int index) => buttons.TryGetValue(index, out ButtonState b) && b.Up;

        public T GetExtension<T>() where T : class => extension as T;

        internal ButtonState Button(int index)
        {
            if (!buttons.TryGetValue(index, out ButtonState b)) buttons[index] = b = new ButtonState();
            return b;
        }
    }

    public sealed class Keyboard : Controller
    {
        internal Keyboard() : base(0, ControllerType.Keyboard, "Keyboard", "Keyboard") { }
    }

    public sealed class Mouse : Controller
    {
        internal Mouse() : base(0, ControllerType.Mouse, "Mouse", "Mouse") { }
    }

    /// <summary>A pad. Every pad has two vibration motors: 0 (left, weak) and 1 (right, strong).</summary>
    public sealed class Joystick : Controller
    {
        readonly float[] levels = new float[2];
        readonly double[] until = new double[2];

        internal Joystick(int id, string name, string hardwareName)
            : base(id, ControllerType.Joystick, name, hardwareName)
        {
            if (name == "Sony DualShock 4") extension = new ControllerExtensions.DualShock4Extension(this);
        }

        public bool supportsVibration => true;
        public int vibrationMotorCount => levels.Length;

        public void SetVibration(int motorIndex, float motorLevel) => SetVibration(motorIndex, motorLevel, 0f);

        /// <summary>Runs the motor at the level for duration seconds of real time (0: until changed).</summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration)
        {
            if (motorIndex < 0 || motorIndex >= levels.Length) return;
            levels[motorIndex] = Mathf.Clamp01(motorLevel);
            until[motorIndex] = duration > 0f ? Time.unscaledTimeAsDouble + duration : double.MaxValue;
        }

        public void SetVibration(float leftMotorLevel, float rightMotorLevel)
        {
            SetVibration(0, leftMotorLevel);
            SetVibration(1, rightMotorLevel);
        }

        public void SetVibration(float leftMotorLevel, float rightMotorLevel, float leftMotorDuration, float rightMotorDuration)
        {
            SetVibration(0, leftMotorLevel, leftMotorDuration);
            SetVibration(1, rightMotorLevel, rightMotorDuration);
        }

        public void StopVibration() => SetVibration(0f, 0f);

        /// <summary>The level the motor runs at now (0 once its duration has run out).</summary>
        public float GetVibration(int motorIndex) =>
            motorIndex >= 0 && motorIndex < levels.Length && Time.unscaledTimeAsDouble < until[motorIndex] ? levels[motorIndex] : 0f;
    }
}

namespace Rewired.ControllerExtensions
{
    public enum DualShock4MotorType { WeakMotor = 0, StrongMotor = 1 }

    /// <summary>The DualShock 4 part of a pad: its light bar colour and its two motors (the pad's own).</summary>
    public sealed class DualShock4Extension
    {
        readonly Joystick pad;
        Color light = new Color(0f, 0f, 0f, 0f);

        internal DualShock4Extension(Joystick pad) { this.pad = pad; }

        public Color GetLightColor() => light;
        public void SetLightColor(Color color) => light = color;
        public void SetLightColor(float red, float green, float blue, float alpha) => light = new Color(red, green, blue, alpha);

        public void SetVibration(DualShock4MotorType motor, float motorLevel) => pad.SetVibration((int)motor, motorLevel);
        public void SetVibration(DualShock4MotorType motor, float motorLevel, float duration) => pad.SetVibration((int)motor, motorLevel, duration);
        public void SetVibration(float weakMotorLevel, float strongMotorLevel) => pad.SetVibration(weakMotorLevel, strongMotorLevel);

        public void SetVibration(float weakMotorLevel, float strongMotorLevel, float weakMotorDuration, float strongMotorDuration) =>
            pad.SetVibration(weakMotorLevel, strongMotorLevel, weakMotorDuration, strongMotorDuration);

        public void StopVibration() => pad.StopVibration();
        public float GetVibration(DualShock4MotorType motor) => pad.GetVibration((int)motor);
    }
}
