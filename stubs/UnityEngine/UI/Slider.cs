// Engine stand-in: Slider, a value held between minValue and maxValue.
namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        [SerializeField] float m_Value;

        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, minValue, maxValue); }
    }
}
