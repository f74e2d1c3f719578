/*
 * Pressing hides the HUD's gate restoration box.
 */
using UnityEngine;


public class HideGateRestorationBox : ButtonBase
{
    protected override void Action()
    {
        Hud.Instance.HideRestorationGateBox();
    }
}
