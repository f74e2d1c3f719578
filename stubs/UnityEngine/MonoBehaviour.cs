// Stand-in for UnityEngine.MonoBehaviour: base of the game's scripts. The engine calls their
// messages (Awake, Start, Update...) by name; they run coroutines.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield at once, then resumes it as its yields ask. Fails
        /// (error logged, null) when the object is inactive.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            if ((object)Owner == null || !Owner.IsLive || !Owner.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            Host.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        /// <summary>Stops every coroutine this behaviour started.</summary>
        public void StopAllCoroutines()
        {
            Host.StopCoroutines(this);
        }
    }
}
