// Stand-in for Better Trails by Pigeon Coop (PigeonCoopToolkit.Effects.Trails): keeps whether the
// trail emits; nothing is drawn.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
    public class TrailRenderer_Base : MonoBehaviour
    {
        public bool Emit = true;
    }

    public class SmoothTrail : TrailRenderer_Base { }
}
