/*
 * Pressing closes the tutorial's help screen through GamePlay.
 */
using System;
using UnityEngine;

public class ButtonHideHelpScreen : ButtonBase
{
    protected override void Action()
    {
        GamePlay.GameTutorial.HideHelpScreen();
    }
}
