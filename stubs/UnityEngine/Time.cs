// Stand-in for UnityEngine.Time: simulated time, advanced by the host one frame at a time
// (Host.Frame), so runs repeat exactly; nothing reads the wall clock.
namespace UnityEngine
{
    public sealed class Time
    {
        internal static int FrameCountValue;
        private static float _time;
        private static float _deltaTime;
        private static float _realtimeSinceStartup;
        private static float _timeScale = 1f;

        /// <summary>Scaled game time of this frame in seconds.</summary>
        public static float time
        {
            get { return _time; }
        }

        /// <summary>Scaled seconds the last frame took (the host's step times timeScale).</summary>
        public static float deltaTime
        {
            get { return _deltaTime; }
        }

        /// <summary>Unscaled seconds since the start: the sum of the host's steps.</summary>
        public static float realtimeSinceStartup
        {
            get { return _realtimeSinceStartup; }
        }

        /// <summary>How fast game time runs: 1 normal, 0 paused.</summary>
        public static float timeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        /// <summary>The number of frames started so far.</summary>
        public static int frameCount
        {
            get { return FrameCountValue; }
        }

        internal static void Advance(float step)
        {
            _realtimeSinceStartup += step;
            _deltaTime = step * _timeScale;
            _time += _deltaTime;
        }

        internal static void Reset()
        {
            FrameCountValue = 0;
            _time = 0f;
            _deltaTime = 0f;
            _realtimeSinceStartup = 0f;
            _timeScale = 1f;
        }
    }
}
