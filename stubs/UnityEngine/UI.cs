// Stand-in for the game engine's (Unity) UI and input events: data holders with the members that
// the scripts call, plus the slider's change event that the editor wires.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0f, 0f, 0f, 1f);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        private float slider_value;

        public float minValue;
        public float maxValue = 1f;

        /// <summary>Raised when value changes, as the editor wires it to a script's method.</summary>
        public event Action<float> onValueChanged;

        /// <summary>Held between minValue and maxValue.</summary>
        public float value
        {
            get { return slider_value; }
            set
            {
                float new_value = Mathf.Clamp(value, minValue, maxValue);
                if (new_value != slider_value)
                {
                    slider_value = new_value;
                    onValueChanged?.Invoke(new_value);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
