// Stand-in for UnityEngine.Font: a blank placeholder that holds only its name; no glyphs.
namespace UnityEngine
{
    public sealed class Font : Object
    {
    }
}
