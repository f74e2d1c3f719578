// Stand-in for UnityEngine.GUILayoutOption: one layout setting of a GUILayout control (e.g. its
// height); nothing is laid out.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
        internal GUILayoutOption(string type, float value)
        {
            Type = type;
            Value = value;
        }

        internal string Type { get; private set; }

        internal float Value { get; private set; }
    }
}
