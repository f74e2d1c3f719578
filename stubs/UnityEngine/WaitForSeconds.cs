// Stand-in for UnityEngine.WaitForSeconds: yielded by a coroutine to resume after the given
// seconds of scaled game time (Time.time).
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
