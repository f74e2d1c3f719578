/*
 * Button that locks camera scrolling while held: a press sets both lock flags, a release clears
 * them, and its action does nothing.
 */
using System;
using UnityEngine;

public class HUD_DummyButton : ButtonBase
{
	protected override void Pressed()
	{
        base.Pressed();

        BuildMenuButtonItem.CameraLocked = true;
        CameraGame.ScrollLock = true;
	}
	
	protected override void Released()
	{
        base.Released();

        BuildMenuButtonItem.CameraLocked = false;
        CameraGame.ScrollLock = false;
        return;
    }
	
	protected override void Action()
	{
        return;
	}
}
