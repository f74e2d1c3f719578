/*
 * Pooled sound player: setup turns off play-on-awake, each wake-up plays at full volume,
 * hibernation stops playback, and Update returns the object to the pool once nothing is playing.
 */
using System;
using UnityEngine;

public class SoundEffectController : ContainerComponent 
{
    public SoundType Type;

    private AudioSource sound;

   
    public override void Init_DontCallMeManually()
    {
        sound = audio;
        sound.playOnAwake = false;
    }

    public override void WakeUp_DontCallMeManually()
    {
        sound.volume = 1;
        sound.Play();
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (sound.isPlaying)
        {
            sound.Stop();
        }
    }
    
    void Update()
    {
        if (!sound.isPlaying)
        {
            ReturnToPool();
        }
    }

    
}
