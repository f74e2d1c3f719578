using UnityEngine;

/// <summary>
/// A button that can blink to draw the eye. Its Blinker (made once, so callers may keep it)
/// drives the alpha of the button's glow: the image made from BlinkImagePrefab while the button
/// is awake (none when the prefab is not set; the alpha is then only kept).
/// </summary>
public abstract class BlinkingButton : ButtonBase, IAlphaChangable
{
    /// <summary>
    /// Prefab of the glow image laid over the button; its alpha blinks.
    /// </summary>
    public GameObject BlinkImagePrefab;

    private Container _blinkImage;
    private float _blinkAlpha;
    private Blinker _blinker;

    public Blinker Blinker
    {
        get
        {
            if (_blinker == null)
            {
                _blinker = new Blinker(this);
            }
            return _blinker;
        }
    }

    /// <summary>
    /// Makes the glow image (at the current blink alpha) before the subclass wakes.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        if (BlinkImagePrefab != null)
        {
            _blinkImage = ObjectPool.Get(BlinkImagePrefab);
            _blinkImage.WakeUp(myTransform, Vector3.zero);
            if (_blinkImage.Image != null)
            {
                _blinkImage.Image.SetAlpha(_blinkAlpha);
            }
        }
        base.WakeUp_DontCallMeManually();
    }

    /// <summary>
    /// Stops blinking and gives the glow image back.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        Blinker.StopBlink(0f);
        if (_blinkImage != null)
        {
            _blinkImage.ReturnToPool();
            _blinkImage = null;
        }
        base.Hibernate_DontCallMeManually();
    }

    private void LateUpdate()
    {
        Blinker.Update();
    }

    float IAlphaChangable.CurrentAlpha
    {
        get { return _blinkAlpha; }
    }

    void IAlphaChangable.SetAlpha(float alpha)
    {
        _blinkAlpha = alpha;
        if (_blinkImage != null && _blinkImage.Image != null)
        {
            _blinkImage.Image.SetAlpha(alpha);
        }
    }
}
