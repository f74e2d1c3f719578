/*
 * Button subclass whose Action override gives a press no effect.
 */
using UnityEngine;

public class ButtonPauseOptiobsOk : ButtonBase
{
    protected override void Action()
    {
    }
}
