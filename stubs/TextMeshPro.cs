// Stand-in for TextMesh Pro (TMPro): text components that keep the text, size and colour the
// scripts set. Nothing is laid out or drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public float fontSize { get; set; } = 36;

        /// <summary>The alpha of color.</summary>
        public float alpha
        {
            get { return color.a; }
            set { Color c = color; c.a = value; color = c; }
        }
    }

    /// <summary>Text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text { }

    /// <summary>Text placed in the world.</summary>
    public class TextMeshPro : TMP_Text { }
}
