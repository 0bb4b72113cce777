// Stand-in for the Unity engine: the UI controls the scripts read and set (nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class InputField : Component
    {
        public string text = "";
        public void ActivateInputField() => EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public class Dropdown : Component
    {
        public class OptionData
        {
            public string text;
        }

        public Text captionText; // shows the chosen option's text
        List<OptionData> list = new List<OptionData>();
        int chosen;

        public List<OptionData> options
        {
            get => list;
            set { list = value; RefreshShownValue(); }
        }

        public int value // an option of the list: out of range gives the nearest one
        {
            get => chosen;
            set { chosen = Math.Max(0, Math.Min(value, list.Count - 1)); RefreshShownValue(); }
        }

        /// <summary>
        /// A missing captionText throws here. Unity's Dropdown skips the caption when it is unset.
        /// </summary>
        public void RefreshShownValue() => captionText.text = chosen < list.Count ? list[chosen].text : "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
        public static EventSystem current;
        public EventSystem() { current = this; }
        public void SetSelectedGameObject(GameObject selected) { } // nothing is typed into a field here: the selection has no effect
    }
}
