// Stand-in for UnityEngine.ParticleEmitter (legacy particles): holds the emission settings the
// code sets; no particles are made.
namespace UnityEngine
{
    public class ParticleEmitter : Component
    {
        private float _minSize = 0.1f;
        private float _maxSize = 0.1f;
        private float _minEnergy = 3f;
        private float _maxEnergy = 3f;
        private float _minEmission = 50f;
        private float _maxEmission = 50f;
        private Vector3 _rndVelocity;
        private float _rndAngularVelocity;
        private bool _rndRotation;

        public float minSize
        {
            get { return _minSize; }
            set { _minSize = value; }
        }

        public float maxSize
        {
            get { return _maxSize; }
            set { _maxSize = value; }
        }

        public float minEnergy
        {
            get { return _minEnergy; }
            set { _minEnergy = value; }
        }

        public float maxEnergy
        {
            get { return _maxEnergy; }
            set { _maxEnergy = value; }
        }

        public float minEmission
        {
            get { return _minEmission; }
            set { _minEmission = value; }
        }

        public float maxEmission
        {
            get { return _maxEmission; }
            set { _maxEmission = value; }
        }

        public Vector3 rndVelocity
        {
            get { return _rndVelocity; }
            set { _rndVelocity = value; }
        }

        public float rndAngularVelocity
        {
            get { return _rndAngularVelocity; }
            set { _rndAngularVelocity = value; }
        }

        public bool rndRotation
        {
            get { return _rndRotation; }
            set { _rndRotation = value; }
        }
    }
}
