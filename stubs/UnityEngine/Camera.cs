// Stand-in for UnityEngine.Camera: a perspective (or orthographic) camera looking along its
// transform's forward (z) axis, with the screen's aspect ratio; converts between world and
// viewport points (viewport 0..1 from the bottom left, z = distance in front of the camera).
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        private float _fieldOfView = 60f;

        /// <summary>Vertical field of view in degrees.</summary>
        public float fieldOfView
        {
            get { return _fieldOfView; }
            set { _fieldOfView = value; }
        }

        /// <summary>An orthographic camera sees orthographicSize world units up and down from its centre at any depth.</summary>
        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight = HalfHeightAt(local.z);
            float halfWidth = halfHeight * Aspect();
            return new Vector3(
                (local.x / halfWidth + 1f) * 0.5f,
                (local.y / halfHeight + 1f) * 0.5f,
                local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float halfHeight = HalfHeightAt(position.z);
            float halfWidth = halfHeight * Aspect();
            Vector3 local = new Vector3(
                (position.x * 2f - 1f) * halfWidth,
                (position.y * 2f - 1f) * halfHeight,
                position.z);
            return t.position + t.rotation * local;
        }

        /// <summary>Half the height the camera sees at a depth in front of it.</summary>
        private float HalfHeightAt(float depth)
        {
            return orthographic ? orthographicSize : (float)Math.Tan(_fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }

        private static float Aspect()
        {
            return Screen.height != 0 ? (float)Screen.width / Screen.height : 1f;
        }
    }
}
