// Stand-in for UnityEngine.Touch: one finger's state in a frame, as Input.touches reports it.
// The host injects touches (Host.Tap).
namespace UnityEngine
{
    public struct Touch
    {
        private int _fingerId;
        private Vector2 _position;
        private Vector2 _deltaPosition;
        private TouchPhase _phase;

        internal Touch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase)
        {
            _fingerId = fingerId;
            _position = position;
            _deltaPosition = deltaPosition;
            _phase = phase;
        }

        public int fingerId
        {
            get { return _fingerId; }
        }

        /// <summary>Screen position in pixels, origin at the bottom left.</summary>
        public Vector2 position
        {
            get { return _position; }
        }

        /// <summary>How far the finger moved since the last frame.</summary>
        public Vector2 deltaPosition
        {
            get { return _deltaPosition; }
        }

        public TouchPhase phase
        {
            get { return _phase; }
        }
    }
}
