/*
 * Wave indicator button that fades in according to its x position and starts the next wave once it
 * passes the right threshold during the countdown.
 */
using System;
using UnityEngine;

public sealed class ButtonUnit : ButtonHinted
{
    private bool triggered = false;
    private float _currentAlpha;

    protected override void Action()
    {
    }

    private void Update()
    {
        // Fires once per button; nothing in this class sets the flag back to false.
        if(!this.triggered)
        {
            if(this.myTransform.position.x >= MenuNextWave.INDICATORS_RIGHT_THRESHOLD && MenuNextWave.State == WaveState.CountDownToNextWave)
            {
                this.triggered = true;
                MenuNextWave.State = WaveState.Start;
            }
        }

        float newAlpha = 0;

        if (this.myTransform.position.x <= MenuNextWave.INDICATORS_LEFT_TRESHOLD)
        {
            newAlpha = 0.0f;
        }
        else if (myTransform.position.x >= MenuNextWave.INDICATORS_FULL_ALPHA_TRESHOLD)
        {
            newAlpha = 1.0f;
        }
        else
        {
            // Linear fade between the thresholds: with left 100 and full 200, an x of 150 gives
            // alpha 0.5.
            float xDelta = this.myTransform.position.x - MenuNextWave.INDICATORS_LEFT_TRESHOLD;
            float fullDelta = MenuNextWave.INDICATORS_FULL_ALPHA_TRESHOLD - MenuNextWave.INDICATORS_LEFT_TRESHOLD;
            newAlpha = Mathf.Lerp(0.0f, 1.0f, xDelta / fullDelta);
        }

        // SetAlpha runs only when the value changes.
        if (newAlpha != this._currentAlpha)
        {
            SetAlpha(newAlpha);
            this._currentAlpha = newAlpha;
        }
    }

    protected override void Pressed()
    {
        // Presses on an indicator that is still fully transparent are ignored.
        if(myTransform.position.x < MenuNextWave.INDICATORS_LEFT_TRESHOLD)
        {
            return;
        }

        base.Pressed();
    }
}
