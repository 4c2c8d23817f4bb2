// Stand-in for the HSV colour picker (UI asset): the picker keeps its colour, the box slider its
// two values. Setting a value does not call onValueChanged; the scripts invoke it themselves.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ColorPicker : MonoBehaviour
{
    public Color CurrentColor { get; set; } = Color.white;
}

namespace UnityEngine.UI
{
    /// <summary>A two-way slider; value (x) and valueY stay within minValue..maxValue.</summary>
    public class BoxSlider : Selectable
    {
        [Serializable]
        public class BoxSliderEvent : UnityEvent<float, float> { }

        float x, y, min, max = 1;

        public BoxSliderEvent onValueChanged { get; set; } = new BoxSliderEvent();
        public float minValue { get { return min; } set { min = value; x = Clamp(x); y = Clamp(y); } }
        public float maxValue { get { return max; } set { max = value; x = Clamp(x); y = Clamp(y); } }
        public float value { get { return x; } set { x = Clamp(value); } }
        public float valueY { get { return y; } set { y = Clamp(value); } }

        float Clamp(float v) { return Mathf.Clamp(v, min, max); }
    }
}
