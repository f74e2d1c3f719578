using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pooled object whose content fades as one: Fade hands the target alpha and time to the Fader
/// of every image and text box under it. Subclasses make their children first and wake the base
/// last: when the object is faded out at that moment, its children take that alpha at once.
/// </summary>
public class FadeableContainerComponent : ContainerComponent
{
    private float _alpha = 1f;

    /// <summary>
    /// Fades every image and text box under the object to the alpha over the time (0: at once).
    /// </summary>
    public void Fade(float targetAlpha, float fadeTime)
    {
        _alpha = targetAlpha;
        foreach (IFadeable fadeable in GetFadeables())
        {
            fadeable.Fader.Fade(targetAlpha, fadeTime);
        }
    }

    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
        if (_alpha < 1f)
        {
            Fade(_alpha, 0f);
        }
    }

    public override void Hibernate_DontCallMeManually()
    {
    }

    private List<IFadeable> GetFadeables()
    {
        List<IFadeable> fadeables = new List<IFadeable>();
        foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>())
        {
            IFadeable fadeable = behaviour as IFadeable;
            if (fadeable != null && fadeable.Fader != null)
            {
                fadeables.Add(fadeable);
            }
        }
        return fadeables;
    }
}
