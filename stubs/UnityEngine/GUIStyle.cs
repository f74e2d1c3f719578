// Stand-in for UnityEngine.GUIStyle: how a GUI control would look (its name and font); nothing is
// drawn.
namespace UnityEngine
{
    public sealed class GUIStyle
    {
        public GUIStyle()
        {
            name = string.Empty;
        }

        /// <summary>A copy of another style.</summary>
        public GUIStyle(GUIStyle other)
        {
            name = other.name;
            font = other.font;
        }

        public string name { get; set; }

        public Font font { get; set; }
    }
}
