// Stand-in for Unity's UnityEngine.UI and TextMeshPro: the example prints them as text (Unity can't be had here).
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>
    /// A bar whose value stays within 0..maxValue.
    /// </summary>
    public class Slider : Component
    {
        private float max = 1f;
        private float current;

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                current = Math.Clamp(current, 0f, max);
            }
        }

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, 0f, max);
        }

        public float normalizedValue => max > 0f ? current / max : 0f;
    }

    public class Image : Component
    {
        public Color color = new Color(1f, 1f, 1f);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}
