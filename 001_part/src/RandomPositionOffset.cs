/*
 * On each wake-up, shifts a transform, its own when none is assigned, by a random point in the
 * unit sphere scaled per axis; the default scale moves only X and Z, by up to 0.5.
 */
using System;
using UnityEngine;


public class RandomPositionOffset : ContainerComponent
{

    [SerializeField]
    private Transform targetTransform;
    [SerializeField]
    private Vector3 translateScale = new Vector3(0.5f, 0f, 0.5f);
    
    public override void Init_DontCallMeManually()
    {
        
    }

    public override void WakeUp_DontCallMeManually()
    {
        if (targetTransform == null)
        {
            targetTransform = myTransform;
        }

        randomizePosition();        
    }

    public override void Hibernate_DontCallMeManually()
    {

    }

    void randomizePosition()
    {
        Vector3 randVector = Vector3.Scale(UnityEngine.Random.insideUnitSphere, translateScale);
        // Translate is relative and in local space by default, so each wake-up adds to earlier
        // offsets.
        targetTransform.Translate(randVector);
    }
}
