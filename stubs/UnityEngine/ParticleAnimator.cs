// Stand-in for UnityEngine.ParticleAnimator (legacy particles): holds the animation settings the
// code sets; no particles move.
namespace UnityEngine
{
    public sealed class ParticleAnimator : Component
    {
        public Vector3 force { get; set; }
        public float sizeGrow { get; set; }
    }
}
