// Stand-in for UnityEngine.UI: the widgets keep the values the scripts set, so a host can show them.
using UnityEngine;

namespace UnityEngine
{
    public class RectTransform : Transform { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1f;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Finds an Image on the button's own object; Unity's Button returns its target graphic as
        /// an Image, which may sit on another object.
        /// </summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition, horizontalNormalizedPosition;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    /// <summary>Its value always stays within [minValue, maxValue].</summary>
    public class Slider : Behaviour
    {
        [SerializeField] float m_Min, m_Max = 1f, m_Value;
        public float minValue { get { return m_Min; } set { m_Min = value; this.value = m_Value; } }
        public float maxValue { get { return m_Max; } set { m_Max = value; this.value = m_Value; } }
        public float value
        {
            get { return m_Value; }
            set { m_Value = value < m_Min ? m_Min : value > m_Max ? m_Max : value; }
        }
    }
}
