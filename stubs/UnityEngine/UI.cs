// Stand-in for the Unity engine's UI and TextMeshPro packages, written from the game's calls.
// Nothing is drawn; the host reads and sets the values.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public float alpha { get => color.a; set => color = new Color(color.r, color.g, color.b, value); }
    }

    public class TMP_Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary>Kept within the options, as the package does.</summary>
        public int value
        {
            get => chosen;
            set => chosen = System.Math.Clamp(value, 0, System.Math.Max(options.Count - 1, 0));
        }
        int chosen;

        public void ClearOptions()
        {
            options.Clear();
            chosen = 0;
        }
    }
}
