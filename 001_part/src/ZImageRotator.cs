/*
 * Starts a linear iTween rotation that adds the given local angles over the given time, ignoring
 * time scale, after stopping the target's running iTween animations so they do not stack.
 */
using UnityEngine;
using System.Collections;

public static class ZImageRotator
{
    public static void RotateAdd(GameObject target, float time, Vector3 targetAngle)
    {
        iTween.Stop(target);
            
        var animationConfig = new Hashtable();

        animationConfig.Add("amount", targetAngle);
        animationConfig.Add("time", time);
        animationConfig.Add("easetype", iTween.EaseType.linear);
        animationConfig.Add("islocal", true);
        animationConfig.Add("ignoretimescale", true);
            
        iTween.RotateAdd(target, animationConfig);
    }

    
}
