// Stand-in for UnityEngine.Renderer: a blank placeholder; nothing is drawn, it holds whether it
// is enabled.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private bool _enabled = true;

        /// <summary>Whether the object would be drawn.</summary>
        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }
}
