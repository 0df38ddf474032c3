// Stand-in for the Unity engine: the UI components, with no rendering.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        internal float alpha = 1;

        /// <summary>
        /// Sets the end alpha at once, ignoring duration and ignoreTimeScale, whereas Unity fades
        /// over the duration.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            this.alpha = alpha;
        }

        protected string State(string kind, string value)
        {
            return kind + " " + value + (color.Equals(new Color(1, 1, 1, 1)) ? "" : " " + color) + (alpha == 1 ? "" : $" alpha {alpha}");
        }
    }

    public class Text : Graphic
    {
        public string text = "";

        public override string ToString()
        {
            return State("Text", "\"" + text + "\"");
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public override string ToString()
        {
            return State("Image", sprite ? sprite.name : "none");
        }
    }

    public class Toggle : Component
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public override string ToString()
        {
            return "Toggle " + (on ? "on" : "off");
        }
    }

    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        public override string ToString()
        {
            return interactable ? "Button" : "Button not interactable";
        }
    }
}
