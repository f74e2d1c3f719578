/*
 * Pressing unlocks camera scrolling and returns the parent menu to the turret selection state.
 */
using System;
using UnityEngine;

public sealed class BuildMenuButtonCancel : ButtonBase
{
    protected override void Action()
    {
        CameraGame.ScrollLock = false;

        parentMenu.Command(iTween.Hash("MenuState", MenuState.TurretSelect));
    }
}
