// Stand-in for the Unity engine: components that hold what the screen would show; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    // Keeps the parameters that would drive the animations.
    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class GUIText : Component
    {
        public string text;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        float current;

        // Stays within 0..1.
        public float value
        {
            get => current;
            set => current = Mathf.Clamp01(value);
        }
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            // What a listener throws is printed as one line, and the other listeners still run.
            public void Invoke()
            {
                foreach (Action listener in listeners.ToArray())
                {
                    try
                    {
                        listener();
                    }
                    catch (Exception e)
                    {
                        Host.Report(e);
                    }
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Component
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
