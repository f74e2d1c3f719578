// Stand-in for UnityEngine.KeyCode: the keys the code reads (Android's back key arrives as Escape,
// its menu key as Menu), with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Menu = 319
    }
}
