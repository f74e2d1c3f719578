// Stand-in for UnityEngine.WaitForEndOfFrame: yielded by a coroutine to resume at the end of the
// frame, after every OnGUI.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
