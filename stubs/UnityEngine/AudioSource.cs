// Stand-in for UnityEngine.AudioSource: nothing is heard. Each Play is recorded in
// Host.PlayedSounds (the name of the object) and the source counts as playing until Stop, as there
// is no clip whose end could stop it.
using System;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private bool _playOnAwake = true;
        private float _volume = 1f;

        [NonSerialized]
        private bool _isPlaying;

        /// <summary>Whether the source starts playing when its object wakes up.</summary>
        public bool playOnAwake
        {
            get { return _playOnAwake; }
            set { _playOnAwake = value; }
        }

        /// <summary>The volume, 0..1.</summary>
        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get { return _isPlaying; }
        }

        public void Play()
        {
            _isPlaying = true;
            Host.PlayedSounds.Add(gameObject != null ? gameObject.name : name);
        }

        public void Stop()
        {
            _isPlaying = false;
        }

        /// <summary>Called by the player loop when the object becomes live.</summary>
        private void Awake()
        {
            if (_playOnAwake)
            {
                Play();
            }
        }

        /// <summary>A source whose object or itself is switched off stops, as in Unity.</summary>
        private void OnDisable()
        {
            _isPlaying = false;
        }
    }
}
