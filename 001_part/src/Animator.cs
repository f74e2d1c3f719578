/*
 * Wraps the legacy Animation component of a pooled object and derives each clip name by appending
 * a fixed suffix to the prefab's name, e.g. a prefab named Tank gives TankMove and TankDeath.
 * Damage and move clips start only when not already playing, so repeated calls each frame do not
 * restart them.
 */
using UnityEngine;

public class Animator
{
    public string animationDamageKinetic;
    public string animationDamageExplosive;
    public string animationMove;
    public string animationIdle;
    public string animationStop;
    public string animationDeath;

    private Animation anim;

    public Animator(GameObject instance, GameObject objPrefab)
    {
        anim = instance.animation;

        animationDamageKinetic = objPrefab.name + "DamageKinetic";
        animationDamageExplosive = objPrefab.name + "DamageExplosive";
        animationMove = objPrefab.name + "Move";
        animationIdle = objPrefab.name + "Idle";
        animationStop = objPrefab.name + "Stop";
        animationDeath = objPrefab.name + "Death";


    }

    public bool isPlaying { get { return anim.isPlaying; } }

    public void Stop() { anim.Stop(); }

    public void PlayDamageKinetic()
    {
        if (!anim.IsPlaying(animationDamageKinetic))
        {
            // Blend with full weight and zero fade layers the damage clip over whatever is playing
            // instead of stopping it as Play would.
            anim.Blend(animationDamageKinetic, 1.0f, 0.0f);
        }
    }

    public void PlayDamageExplosive()
    {
        if (!anim.IsPlaying(animationDamageExplosive))
        {
            anim.Blend(animationDamageExplosive, 1.0f, 0.0f);
        }
    }

    public void PlayDeath()
    {
        // Move is stopped first so the death clip does not blend with it.
        anim.Stop(animationMove);
        anim.Blend(animationDeath, 1.0f, 0.0f);

    }

    public void PlayMove()
    {
		if (!anim.IsPlaying(animationMove))
        {
            anim.Play(animationMove);
        }
    }

    public void PlayStop()
    {
		Debug.Log("Stopping animation");
        // Whether move was playing is read before move is stopped.
        bool moving = anim.IsPlaying(animationMove);
        anim.Stop(animationMove);
        // The stop clip plays only when movement was actually interrupted and no damage clip is
        // showing.
        if (moving && !anim.IsPlaying(animationDamageKinetic) && !anim.IsPlaying(animationDamageExplosive))
        {
            anim.Play(animationStop);
        }
    }

}
