// Stand-in for UnityEngine.Input: touches and keys that the host injects (Host.Touch, Host.Tap,
// Host.PressKey), one frame's worth at a time. There is one finger (id 0); the mouse is that finger.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        private struct Injected
        {
            public Vector2 Position;
            public TouchPhase Phase;
        }

        private static readonly Touch[] NoTouches = new Touch[0];
        private static readonly Queue<Injected> Queue = new Queue<Injected>();
        private static Touch[] _touches = NoTouches;
        private static Vector2 _lastPosition;
        private static bool _fingerDown;
        private static HashSet<KeyCode> _keysThisFrame = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _keysNextFrame = new HashSet<KeyCode>();

        /// <summary>The touches of this frame.</summary>
        public static Touch[] touches
        {
            get { return (Touch[])_touches.Clone(); }
        }

        /// <summary>"Mouse X"/"Mouse Y": the finger's movement this frame times 0.1 (Unity's mouse sensitivity); other axes 0.</summary>
        public static float GetAxis(string axisName)
        {
            if (_touches.Length == 0)
            {
                return 0f;
            }
            if (axisName == "Mouse X")
            {
                return _touches[0].deltaPosition.x * 0.1f;
            }
            if (axisName == "Mouse Y")
            {
                return _touches[0].deltaPosition.y * 0.1f;
            }
            return 0f;
        }

        /// <summary>True during the frame after Host.PressKey(key).</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return _keysThisFrame.Contains(key);
        }

        /// <summary>Button 0 is held while the injected finger is down.</summary>
        public static bool GetMouseButton(int button)
        {
            if (button != 0 || _touches.Length == 0)
            {
                return false;
            }
            TouchPhase phase = _touches[0].phase;
            return phase != TouchPhase.Ended && phase != TouchPhase.Canceled;
        }

        internal static void Enqueue(Vector2 position, TouchPhase phase)
        {
            Injected injected = new Injected();
            injected.Position = position;
            injected.Phase = phase;
            Queue.Enqueue(injected);
        }

        internal static void PressNextFrame(KeyCode key)
        {
            _keysNextFrame.Add(key);
        }

        /// <summary>Takes the next injected touch (or a Stationary one while the finger stays down) and the pressed keys.</summary>
        internal static void BeginFrame()
        {
            _keysThisFrame = _keysNextFrame;
            _keysNextFrame = new HashSet<KeyCode>();
            if (Queue.Count > 0)
            {
                Injected injected = Queue.Dequeue();
                Vector2 delta = injected.Phase == TouchPhase.Began ? Vector2.zero : injected.Position - _lastPosition;
                _touches = new Touch[] { new Touch(0, injected.Position, delta, injected.Phase) };
                _lastPosition = injected.Position;
                _fingerDown = injected.Phase != TouchPhase.Ended && injected.Phase != TouchPhase.Canceled;
            }
            else if (_fingerDown)
            {
                _touches = new Touch[] { new Touch(0, _lastPosition, Vector2.zero, TouchPhase.Stationary) };
            }
            else
            {
                _touches = NoTouches;
            }
        }

        internal static void Reset()
        {
            Queue.Clear();
            _touches = NoTouches;
            _lastPosition = Vector2.zero;
            _fingerDown = false;
            _keysThisFrame = new HashSet<KeyCode>();
            _keysNextFrame = new HashSet<KeyCode>();
        }
    }
}
