using System;
using UnityEngine;

/// <summary>
/// A drag of a touch, as FingerManager reports it to an IColliderController.
/// </summary>
public class TouchEventArgs : EventArgs
{
    /// <summary>
    /// How far the finger has moved since it touched down, in screen pixels.
    /// </summary>
    public Vector2 DeltaPosition;

    public TouchEventArgs(Vector2 deltaPosition)
    {
        DeltaPosition = deltaPosition;
    }
}
