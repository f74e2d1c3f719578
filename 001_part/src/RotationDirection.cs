/// <summary>
/// Rotation direction of a RotationAnimator.
/// </summary>
public enum RotationDirection
{
    left
}
