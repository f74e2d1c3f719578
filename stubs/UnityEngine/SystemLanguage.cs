// Stand-in for UnityEngine.SystemLanguage: the device language, with Unity's values.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10,
        Russian = 30
    }
}
