// Stand-in for Unity's UnityEngine.UI.Slider: a value kept between minValue and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public float minValue;
        public float maxValue = 1f;
        float m_Value;

        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, minValue, maxValue); }
    }
}
