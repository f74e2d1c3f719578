using UnityEngine;

/// <summary>
/// A pooled sprite that fades out once woken: its image (on the same object) fades from its alpha
/// to 0 over FadeTime seconds, then the object goes back to the pool.
/// </summary>
public class FadeoutSpriteController : ContainerComponent
{
    public float FadeTime = 1f;

    private ImageBase _image;
    private bool _fading;

    public override void Init_DontCallMeManually()
    {
        _image = GetComponent<ImageBase>();
    }

    public override void WakeUp_DontCallMeManually()
    {
        _fading = false;
    }

    public override void Hibernate_DontCallMeManually()
    {
        _fading = false;
    }

    /// <summary>
    /// The fade starts in the first frame, once the image has woken and has its Fader.
    /// </summary>
    private void Update()
    {
        if (_image == null || _image.Fader == null)
        {
            return;
        }
        if (!_fading)
        {
            _fading = true;
            _image.Fader.Fade(0f, FadeTime);
            return;
        }
        if (_image.CurrentAlpha <= 0f)
        {
            ReturnToPool();
        }
    }
}
