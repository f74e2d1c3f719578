using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One channel of the SoundManager (background music, effects, speech, stacked effects). Its
/// sounds are the AudioSources under the channel's object, each on an object named after its
/// SoundTrack; they all play at the channel's volume.
/// </summary>
public class SoundChannel
{
    /// <summary>
    /// A sound waiting to be played by PlayWithDelay.
    /// </summary>
    private class DelayedSound
    {
        public SoundTrack Track;
        public float PlayTime;
    }

    private readonly Dictionary<string, AudioSource> _sources = new Dictionary<string, AudioSource>();

    private readonly List<DelayedSound> _delayedSounds = new List<DelayedSound>();

    /// <summary>
    /// Save key of the volume, or null for a channel whose volume is not saved.
    /// </summary>
    private readonly string _volumeKey;

    private float _volume;

    /// <summary>
    /// Takes the sounds under root (a channel without root has no sounds) at the given volume.
    /// </summary>
    public SoundChannel(Transform root, string volumeKey, float volume)
    {
        _volumeKey = volumeKey;
        _volume = volume;

        if (root == null)
        {
            return;
        }

        foreach (AudioSource source in root.GetComponentsInChildren<AudioSource>())
        {
            source.playOnAwake = false;
            source.volume = _volume;
            _sources[source.gameObject.name] = source;
        }
    }

    /// <summary>
    /// Plays the track from its start. A track the channel does not have is not played.
    /// </summary>
    public void Play(SoundTrack track)
    {
        AudioSource source;
        if (!_sources.TryGetValue(track.ToString(), out source))
        {
            return;
        }
        source.volume = _volume;
        source.Play();
    }

    /// <summary>
    /// Plays the track after the given real-time seconds, unless StopAll comes first.
    /// </summary>
    public void PlayWithDelay(SoundTrack track, float delay)
    {
        _delayedSounds.Add(new DelayedSound { Track = track, PlayTime = Time.realtimeSinceStartup + delay });
    }

    public void Stop(SoundTrack track)
    {
        AudioSource source;
        if (_sources.TryGetValue(track.ToString(), out source) && source.isPlaying)
        {
            source.Stop();
        }
    }

    /// <summary>
    /// Stops every sound of the channel and drops the delayed ones.
    /// </summary>
    public void StopAll()
    {
        _delayedSounds.Clear();
        foreach (AudioSource source in _sources.Values)
        {
            if (source.isPlaying)
            {
                source.Stop();
            }
        }
    }

    /// <summary>
    /// Sets the volume (0 to 1) of every sound of the channel, playing ones included, and keeps
    /// it in the save if the channel's volume is saved.
    /// </summary>
    public void SetVolume(float volume)
    {
        _volume = volume;
        foreach (AudioSource source in _sources.Values)
        {
            source.volume = _volume;
        }

        if (_volumeKey != null)
        {
            Persist.SetValue(_volumeKey, _volume);
        }
    }

    public float GetVolume()
    {
        return _volume;
    }

    /// <summary>
    /// Plays the delayed sounds whose time has come; the SoundManager calls it every frame.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < _delayedSounds.Count; )
        {
            if (_delayedSounds[i].PlayTime <= Time.realtimeSinceStartup)
            {
                SoundTrack track = _delayedSounds[i].Track;
                _delayedSounds.RemoveAt(i);
                Play(track);
            }
            else
            {
                i++;
            }
        }
    }
}
