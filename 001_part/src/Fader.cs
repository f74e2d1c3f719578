/*
 * Animates an IAlphaChangable's alpha to a requested value over a given time. Fade stores the
 * target and duration; a zero duration applies the alpha at once, otherwise the current alpha
 * becomes the start and the state switches to fading. Each Update then advances a timer by
 * Time.deltaTime and interpolates until the timer reaches the duration, when the exact target is
 * set.
 */
using UnityEngine;

public class Fader
{
    private float _startAlpha;
    private float _targetAlpha;
    private float _currentFadeTime;
    private float _fadeTime = 2f;

    private bool _isInverse = true;

    private IAlphaChangable _target;
    private ImageFadeState _fadeState = ImageFadeState.Initial;

    public Fader(IAlphaChangable target)
    {
        _target = target;
    }

    public void Fade(float targetAlpha, float fadeTime)
    {
        _fadeTime = fadeTime;
        _targetAlpha = targetAlpha;
        // Only an exact 0 counts as instant.
        HandleFadeRequest(fadeTime == 0f);
    }  

    private void HandleFadeRequest(bool isInstant)
    {
        if (_target == null)
        {
            return;
        }

        if (isInstant)
        {
            _fadeState = ImageFadeState.Initial;
            _target.SetAlpha(_targetAlpha);

            _currentFadeTime = 0f;
        }
        else
        {
            _fadeState = ImageFadeState.Fading;

            // Fading starts from the target's current alpha, with its own timer, also when it
            // replaces a fade in progress.
            _startAlpha = _target.CurrentAlpha;
            _currentFadeTime = 0f;
            _isInverse = _targetAlpha <= _startAlpha;
        }
    }

    public void Update()
    {
        if (_target == null)
        {
            return;
        }

        if (_fadeState == ImageFadeState.Fading)
        {
            ProcessFade();
        }
    }

    private void ProcessFade()
    {
        _currentFadeTime += Time.deltaTime;
        // Clamping keeps the timer within the duration, so the final frame takes the branch that
        // sets the exact target.
        _currentFadeTime = Mathf.Clamp(_currentFadeTime, 0f, _fadeTime);

        if (_currentFadeTime >= _fadeTime)
        {
            _fadeState = ImageFadeState.Initial;
            _target.SetAlpha(_targetAlpha);
            _currentFadeTime = 0f;
        }
        else
        {
            float newAlpha;
            if (_isInverse)
            {
                // Both branches give the same line from start to target; e.g. start 1, target 0, a
                // quarter through gives Lerp(0, 1, 0.75) = 0.75.
                newAlpha = Mathf.Lerp(_targetAlpha, _startAlpha, 1 - _currentFadeTime / _fadeTime);
            }
            else
            {
                newAlpha = Mathf.Lerp(_startAlpha, _targetAlpha, _currentFadeTime / _fadeTime);
            }

            _target.SetAlpha(newAlpha);
        }
    }

    private enum ImageFadeState
    {
        Initial, Fading
    }
}
