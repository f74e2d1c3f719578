// Stand-in for UnityEngine.ParticleEmitter (legacy particles): holds the emission settings the
// code sets; no particles are made.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public float minEnergy { get; set; } = 3f;
        public float maxEnergy { get; set; } = 3f;
        public float minEmission { get; set; } = 50f;
        public float maxEmission { get; set; } = 50f;
        public Vector3 rndVelocity { get; set; }
        public float rndAngularVelocity { get; set; }
        public bool rndRotation { get; set; }
    }
}
