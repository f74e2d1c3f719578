// Stand-in for UnityEngine.GUILayout: nothing is drawn. Each control records a line in
// Host.GuiLines; a button reports a click only when the host injected one (Host.ClickGui).
namespace UnityEngine
{
    public class GUILayout
    {
        /// <summary>Records "Button: text"; true once for each click the host injected on that text.</summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            Host.AddGuiLine("Button: " + text);
            return Host.TakeGuiClick(text);
        }

        /// <summary>Records "Label: text".</summary>
        public static void Label(string text, params GUILayoutOption[] options)
        {
            Host.AddGuiLine("Label: " + text);
        }

        /// <summary>A fixed height for a control, in pixels.</summary>
        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption("Height", height);
        }
    }
}
