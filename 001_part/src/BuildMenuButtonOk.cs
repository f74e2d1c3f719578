/*
 * Pressing unlocks camera scrolling and tells the parent menu to spawn the turret.
 */
using System;
using UnityEngine;

public sealed class BuildMenuButtonOk : ButtonBase
{
    protected override void Action()
    {
        CameraGame.ScrollLock = false;

        parentMenu.Command(iTween.Hash("SpawnTurret", true));
    }
}
