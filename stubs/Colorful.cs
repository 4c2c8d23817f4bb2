// Stand-in for Colorful FX (namespace Colorful): image effects that keep the settings the scripts
// set; nothing is drawn. Colorful.MinAttribute comes with the game's sources in src/Colorful.
using UnityEngine;

namespace Colorful
{
    public class Blend : MonoBehaviour
    {
        public float Amount;
    }

    public class BrightnessContrastGamma : MonoBehaviour
    {
        public float Brightness;
    }

    public class ContrastVignette : MonoBehaviour
    {
        public float Darkness;
        public float Sharpness;
    }

    public class HueSaturationValue : MonoBehaviour
    {
        public float MasterSaturation;
    }

    public class LoFiPalette : MonoBehaviour
    {
        public enum Preset { RiscOS16, GameBoy }

        public Preset Palette;
        public float Amount;
    }

    public class Pixelate : MonoBehaviour { }

    public class AnalogTV : MonoBehaviour { }
}
