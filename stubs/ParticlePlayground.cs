// Stand-in for Particle Playground (particle systems): keeps whether it emits; nothing is drawn.
using UnityEngine;

namespace ParticlePlayground
{
    public class PlaygroundParticlesC : MonoBehaviour
    {
        public bool emit = true;
    }
}
