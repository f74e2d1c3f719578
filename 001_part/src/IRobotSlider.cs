using System;
using UnityEngine;

/// <summary>
/// A part of the robot hand that slides out and back in, raising SlidedOut and SlidedIn when its
/// slide ends, and keeps itself at the Socket of its Anchor.
/// </summary>
public interface IRobotSlider
{
    event EventHandler<EventArgs> SlidedOut;

    event EventHandler<EventArgs> SlidedIn;

    GameObject GameObject { get; }

    ISocketHolder Anchor { get; set; }

    bool IsLetf { get; set; }

    /// <summary>
    /// Slides out over the given time; the vector is what the part slides out to (an offset for
    /// the arm, the content size for the content holder).
    /// </summary>
    void SlideOut(float time, Vector2 target);

    void SlideIn(float time);
}
