// Stand-in for UnityEngine.GUI: nothing is drawn. Each control records a line in Host.GuiLines;
// a text area returns its text unless the host typed into it (Host.GuiTextInput).
namespace UnityEngine
{
    public class GUI
    {
        private static GUISkin _skin;

        private static string _nextControlName = string.Empty;

        /// <summary>The skin the controls use.</summary>
        public static GUISkin skin
        {
            get
            {
                if (_skin == null)
                {
                    _skin = new GUISkin();
                }
                return _skin;
            }
            set { _skin = value; }
        }

        /// <summary>Names the next control, so it can be told apart (e.g. for typed input).</summary>
        public static void SetNextControlName(string name)
        {
            _nextControlName = name ?? string.Empty;
        }

        /// <summary>Records "Box" (with the content's text, if any).</summary>
        public static void Box(Rect position, GUIContent content)
        {
            string text = content != null ? content.text : null;
            Host.AddGuiLine(string.IsNullOrEmpty(text) ? "Box" : "Box: " + text);
            TakeControlName();
        }

        /// <summary>Records "DrawTexture: name" (the texture's name).</summary>
        public static void DrawTexture(Rect position, Texture image)
        {
            Host.AddGuiLine("DrawTexture: " + (image != null ? image.name : string.Empty));
            TakeControlName();
        }

        /// <summary>
        /// Records "TextArea: text" and returns the text; when the host typed text into the control of
        /// this name, that text (cut to maxLength) is returned instead, once.
        /// </summary>
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style)
        {
            string typed = Host.TakeGuiTextInput(TakeControlName());
            if (typed != null)
            {
                text = maxLength >= 0 && typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
            }
            Host.AddGuiLine("TextArea: " + text);
            return text;
        }

        private static string TakeControlName()
        {
            string name = _nextControlName;
            _nextControlName = string.Empty;
            return name;
        }
    }
}
