// Stand-in for UnityEngine.Light: a blank placeholder, nothing is lit.
namespace UnityEngine
{
    public sealed class Light : Behaviour
    {
    }
}
