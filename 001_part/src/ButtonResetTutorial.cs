/*
 * Restarts the tutorial and then locks it for 0.1 seconds.
 */
using System;
using UnityEngine;

public class ButtonResetTutorial : ButtonBase
{
    protected override void Action()
    {
        GamePlay.GameTutorial.ResetTutorial();
        GamePlay.GameTutorial.Lock(0.1f);
    }
}
