/*
 * Button that only writes a debug log line when actioned.
 */
using System;
using UnityEngine;

public class BuildMenuButtonZero : ButtonBase
{
    protected override void Action()
    {
        Debug.Log("Zero");
    }
}
