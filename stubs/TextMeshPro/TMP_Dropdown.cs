// Stand-in for TextMeshPro: a dropdown's options, chosen index and caption. Changing the value
// shows the chosen option's text in the caption and raises onValueChanged, as TextMeshPro does.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
        }

        /// <summary>Raised when value changes; listeners read value.</summary>
        public class DropdownEvent : UnityEvent { }

        List<OptionData> optionList = new List<OptionData>();
        int current;

        public List<OptionData> options
        {
            get => optionList;
            set => optionList = value;
        }

        public TMP_Text captionText { get; set; }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get => current;
            set
            {
                if (value == current || optionList.Count == 0) return;
                current = value < 0 ? 0 : (value > optionList.Count - 1 ? optionList.Count - 1 : value);
                if (captionText != null) captionText.text = optionList[current].text;
                onValueChanged.Invoke();
            }
        }
    }
}
