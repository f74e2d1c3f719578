/*
 * Drives a repeating alpha pulse on an IAlphaChangable target. Blink records a start time, and
 * each Update call takes the real time elapsed since then, modulo one full cycle of fade-in,
 * fade-out and wait, and sets the target's alpha to match. Blink only takes effect from the static
 * state; StopBlink or the end of a non-looped cycle returns to it. Because timing uses
 * Time.realtimeSinceStartup, the pulse is unaffected by Time.timeScale.
 */
using UnityEngine;

public class Blinker
{
    private float _blinkInterval;
    private float _blinkStartRealTime;
    private float _fullBlinkInterval;
    private BlinkState _state = BlinkState.Static;

    private IAlphaChangable _blinkTarget;
    private float _blinkDuration = 1f;
    private bool _isBlinkLooped = true;

    public Blinker(IAlphaChangable target)
    {
        _blinkTarget = target;
    }

    public float BlinkDuration
    {
        get
        {
            return _blinkDuration;
        }
        set
        {
            if (_blinkDuration != value)
            {
                _blinkDuration = value;
            }
        }
    }

    public float BlinkInterval
    {
        get
        {
            return _blinkInterval;
        }
        set
        {
            if (_blinkInterval != value)
            {
                _blinkInterval = value;
            }
        }
    }

    public bool Looped
    {
        get
        {
            return _isBlinkLooped;
        }
        set
        {
            _isBlinkLooped = value;
        }
    }
    
    public IAlphaChangable BlinkTarget
    {
        get
        {
            return _blinkTarget;
        }
    }

    public void ResetTargetAlpha(float alpha)
    {
        if (_blinkTarget != null)
        {
            _blinkTarget.SetAlpha(alpha);
        }
    }

    public void Blink(float blinkTimeStart)
    {
        if (_state == BlinkState.Static)
        {
            _state = BlinkState.Blinking;
            // The cycle length is fixed here, so later changes to BlinkDuration or BlinkInterval
            // do not alter it until the next Blink from the static state; e.g. duration 1 and
            // interval 0.5 give 2.5 seconds.
            _fullBlinkInterval = _blinkDuration * 2 + _blinkInterval;

            // The start time may lie ahead of now; Update then does nothing until real time
            // reaches it.
            _blinkStartRealTime = blinkTimeStart;
        }
    }

    public void StopBlink(float targetAlpha)
    {
        _state = BlinkState.Static;
        _blinkTarget.SetAlpha(targetAlpha);
    }

    public void Update()
    {
        if (_blinkTarget == null)
        {
            return;
        }

        if (_state == BlinkState.Static)
        {
            return;
        }

        if (Time.realtimeSinceStartup < _blinkStartRealTime)
        {
            return;
        }

        // A non-looped blink stops after one cycle without setting alpha, leaving whatever the
        // last Update applied.
        if (!_isBlinkLooped && Time.realtimeSinceStartup - _blinkStartRealTime > _fullBlinkInterval)
        {
            _state = BlinkState.Static;
            return;
        }

        // Example with duration 1 and interval 0.5: 3.7 seconds elapsed gives 3.7 % 2.5 = 1.2, so
        // the fade-out branch runs with progress 0.2 and alpha 0.8.
        var currentBlinkProcessTime = (Time.realtimeSinceStartup - _blinkStartRealTime) % _fullBlinkInterval;

        if (currentBlinkProcessTime < _blinkDuration)
        {
            HandleBlinkIn(currentBlinkProcessTime);
        }
        else if (currentBlinkProcessTime < _blinkDuration * 2)
        {
            HandleBlinkOut((currentBlinkProcessTime - _blinkDuration));
        }
        else
        {
            HandleWaitForNextBlink();
        }
    }

    private void HandleBlinkIn(float progress)
    {
        var newAlpha = Mathf.Lerp(0f, 1f, progress / _blinkDuration);
        _blinkTarget.SetAlpha(newAlpha);
    }

    private void HandleBlinkOut(float progress)
    {
        var newAlpha = Mathf.Lerp(0f, 1f, 1 - progress / _blinkDuration);
        _blinkTarget.SetAlpha(newAlpha);
    }

    private void HandleWaitForNextBlink()
    {
        _blinkTarget.SetAlpha(0f);
    }

    private enum BlinkState
    {
        Static, Blinking
    }
}
