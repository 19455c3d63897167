// Stand-in for the Unity engine, not Unity's code: the UI and text components that the scripts in
// src/ use. Nothing is drawn.
namespace UnityEngine.UI
{
    public sealed class Image : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public sealed class Slider : Component
    {
        public float value { get; set; }
    }
}

namespace TMPro
{
    using UnityEngine;

    public sealed class TextMeshProUGUI : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
