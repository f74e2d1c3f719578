// Stand-in for UnityEngine.GUISkin: the styles of the GUI controls (here the text area's).
namespace UnityEngine
{
    public sealed class GUISkin : Object
    {
        public GUISkin()
        {
            textArea = new GUIStyle { name = "textarea" };
        }

        public GUIStyle textArea { get; set; }
    }
}
