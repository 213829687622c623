// Stand-in for Unity's UI: a text and a slider keep their values for the host to show.
namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }

    public class Slider : Behaviour {
        public float minValue = 0f, maxValue = 1f;
        private float current;

        // Kept between minValue and maxValue.
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }
}
