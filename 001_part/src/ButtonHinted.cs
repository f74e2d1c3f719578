using UnityEngine;

/// <summary>
/// A button whose SetAlpha fades the whole button (its images and texts).
/// </summary>
public abstract class ButtonHinted : ButtonBase
{
    /// <summary>
    /// Sets the alpha of every image and text of the button.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
        {
            IAlphaChangable target = behaviour as IAlphaChangable;
            if (target != null)
            {
                target.SetAlpha(alpha);
            }
        }
    }
}
