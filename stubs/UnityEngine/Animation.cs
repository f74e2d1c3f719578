// Stand-in for UnityEngine.Animation (legacy): there are no clips, so nothing moves. Each Play and
// Blend is recorded in Host.PlayedAnimations (the clip name; for Play() without a name, the name
// of the object), and no clip ever counts as playing.
using System.Collections;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, IEnumerable
    {
        /// <summary>False: there is no clip to play.</summary>
        public bool isPlaying
        {
            get { return false; }
        }

        /// <summary>False: there is no clip to play.</summary>
        public bool IsPlaying(string name)
        {
            return false;
        }

        /// <summary>Plays the default clip.</summary>
        public bool Play()
        {
            Host.PlayedAnimations.Add(gameObject != null ? gameObject.name : name);
            return true;
        }

        /// <summary>Plays the named clip, stopping the others.</summary>
        public bool Play(string animation)
        {
            Host.PlayedAnimations.Add(animation);
            return true;
        }

        /// <summary>Plays the named clip blended in towards the weight over the fade length.</summary>
        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            Host.PlayedAnimations.Add(animation);
        }

        public void Stop()
        {
        }

        public void Stop(string name)
        {
        }

        /// <summary>The animation states: none, as there are no clips.</summary>
        public IEnumerator GetEnumerator()
        {
            return new object[0].GetEnumerator();
        }
    }
}
