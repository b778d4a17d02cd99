// Stand-in for Unity's UI components (UnityEngine.UI), which can't be had here: the members that the
// game's scripts call.
using System;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class InputField : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Toggle : Behaviour
    {
        bool _isOn = true;

        // What the scene wires to the toggle; called on every change of value, also when a script
        // sets it.
        public event Action<bool> onValueChanged;

        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}
