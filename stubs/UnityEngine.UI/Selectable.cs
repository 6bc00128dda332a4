// Stand-in for the Unity engine: selectable UI controls (Selectable, Button, Toggle, Slider,
// Scrollbar) and their navigation links. Changing a value raises the control's change event,
// as the engine does, so listeners the host wires (as the scene would) run.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct Navigation
    {
        public Selectable selectOnUp { get; set; }
        public Selectable selectOnDown { get; set; }
        public Selectable selectOnLeft { get; set; }
        public Selectable selectOnRight { get; set; }
    }

    public class Selectable : Behaviour
    {
        bool isInteractable = true;

        /// <summary>Turning it off while this object is selected clears the selection, as the engine does.</summary>
        public bool interactable
        {
            get => isInteractable;
            set
            {
                if (isInteractable == value) return;
                isInteractable = value;
                EventSystem system = EventSystem.current;
                if (!value && system != null && system.currentSelectedGameObject == gameObject) system.SetSelectedGameObject(null);
            }
        }

        public Navigation navigation { get; set; }
        public Animator animator => GetComponent<Animator>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        /// <summary>The click listeners; Invoke() is a click.</summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        /// <summary>Raised when isOn changes; listeners read isOn.</summary>
        public class ToggleEvent : UnityEvent { }

        bool on;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke();
            }
        }
    }

    public class Slider : Selectable
    {
        /// <summary>Raised when value changes; listeners read value.</summary>
        public class SliderEvent : UnityEvent { }

        float current;
        float min;
        float max = 1f;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue
        {
            get => min;
            set { min = value; Set(current); }
        }

        public float maxValue
        {
            get => max;
            set { max = value; Set(current); }
        }

        public float value
        {
            get => current;
            set => Set(value);
        }

        void Set(float input)
        {
            float clamped = input < min ? min : (input > max ? max : input);
            if (current == clamped) return;
            current = clamped;
            onValueChanged.Invoke();
        }
    }

    public class Scrollbar : Selectable
    {
        float current;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp01(value);
        }
    }
}
