// Stand-in for UnityEngine.GUIContent: what a GUI control shows (here its text only).
namespace UnityEngine
{
    public class GUIContent
    {
        /// <summary>Shows nothing.</summary>
        public static GUIContent none = new GUIContent(string.Empty);

        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; }
    }
}
