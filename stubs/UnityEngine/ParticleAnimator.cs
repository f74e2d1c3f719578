// Stand-in for UnityEngine.ParticleAnimator (legacy particles): holds the animation settings the
// code sets; no particles move.
namespace UnityEngine
{
    public sealed class ParticleAnimator : Component
    {
        private Vector3 _force;
        private float _sizeGrow;

        public Vector3 force
        {
            get { return _force; }
            set { _force = value; }
        }

        public float sizeGrow
        {
            get { return _sizeGrow; }
            set { _sizeGrow = value; }
        }
    }
}
