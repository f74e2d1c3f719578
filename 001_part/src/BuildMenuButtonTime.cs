/*
 * Speed toggle that switches the game between double and normal time scale on release, logging
 * each change.
 */
using System;
using UnityEngine;

public sealed class BuildMenuButtonTime : ButtonBase
{
    protected override void Pressed()
    {
        
    }

    protected override void Released()
    {
        // Ignored while buttons are disabled or time is nearly stopped, such as a pause at
        // timeScale 0.
        if (AreButtonsDisabled || Time.timeScale <= 0.05f)
        {
            return;
        }
        Action();
    }

    protected override void Canceled()
    {
        
    }

    protected override void Action()
    {
        if (State == ButtonState.Up)
        {
            Time.timeScale = 2.0f;
            State = ButtonState.Down;
			GlobalStats.Log(FlurryEvents.Game_IncreaseSpeed);
        }
        else
        {
            Time.timeScale = 1;
            State = ButtonState.Up;
			GlobalStats.Log(FlurryEvents.Game_DecreaseSpeed);
        }
    }
}
