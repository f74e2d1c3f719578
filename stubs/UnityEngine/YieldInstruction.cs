// Stand-in for UnityEngine.YieldInstruction: base of the objects a coroutine yields to wait
// (WaitForSeconds, WaitForEndOfFrame, Coroutine).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
