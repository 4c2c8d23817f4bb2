// Stand-in for Unity Standard Assets image effects (UnityStandardAssets.ImageEffects): bloom
// effects that keep their settings; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Bloom : MonoBehaviour
    {
        public float lensflareIntensity;
    }

    public class BloomOptimized : MonoBehaviour
    {
        public float intensity;
        public float threshold;
    }
}
