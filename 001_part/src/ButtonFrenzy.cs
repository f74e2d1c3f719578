/*
 * Frenzy button that builds up points while idle, drains them while active and shows the whole
 * number of points as its label. A press toggles frenzy, and running out of points also ends it.
 * Starting and ending raise the FrenzyStarted and FrenzyEnded events, and the _activated guard
 * keeps either one from firing twice in a row.
 */
using UnityEngine;

using System.Globalization;

public class ButtonFrenzy : ButtonBase
{
    private const int PointsLimit = 10;

    /// <summary>
    /// Points per second: refilling from 0 to the limit of 10 takes 10 / 0.33, about 30 seconds,
    /// while a full 10 drains in 10 seconds.
    /// </summary>
    private const float RestorePointsSpeed = 0.33f;
    private const float SpendPointsSpeed   = 1.0f;

    private float _points   = 0.0f;
    private bool  _activated = false;
    
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();

        this._points    = 0.0f;
        this._activated = false;
        
        this.UpdateText();
    }

    public override void Hibernate_DontCallMeManually()
    {
        base.Hibernate_DontCallMeManually();

        // Ends an active frenzy so that FrenzyEnded still fires when the button is put away.
        this.Deactivate();
    }

    private void Activate()
    {
        if(this._activated)
        {
            return;
        }

        this.State = ButtonState.Down;
        
        this._activated = true;

        if(EventManager.FrenzyStarted != null)
        {
            EventManager.FrenzyStarted();
        }
    }

    private void Deactivate()
    {
        if (!this._activated)
        {
            return;
        }

        this.State = ButtonState.Up;

        this._activated = false;

        if(EventManager.FrenzyEnded != null)
        {
            EventManager.FrenzyEnded();
        }
    }
    
    /// <summary>
    /// With no points the press does nothing: frenzy starts only with points to drain.
    /// </summary>
    protected override void Action()
    {
        if(!this._activated && this._points > 0.0f)
        {
            this.Activate();
        }
        else
        {
            this.Deactivate();
        }
    }

    private void Update()
    {
        int oldValue = (int)this._points;

        if(this._activated)
        {
            if(this._points > 0.0f)
            {
                this._points -= SpendPointsSpeed * Time.deltaTime;

                if(this._points <= 0.0f)
                {
                    this._points = 0.0f;

                    this.Deactivate();
                }
            }
        }
        else
        {
            if(this._points < PointsLimit)
            {
                this._points += RestorePointsSpeed * Time.deltaTime;

                if(this._points > PointsLimit)
                {
                    this._points = PointsLimit;
                }
            }
        }

        // The label is rebuilt only when the integer part changes, for example from 2.9 to 3.0,
        // not on every frame.
        if(oldValue != (int)this._points)
        {
            this.UpdateText();
        }
    }

    private void UpdateText()
    {
        SetButtonName(((int)this._points).ToString(CultureInfo.InvariantCulture), FontType.Big, Color.white, StringScale);
    }
}
