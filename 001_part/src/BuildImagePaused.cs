/*
 * Button whose press does nothing beyond the base button behaviour.
 */
using System;
using UnityEngine;

public class BuildImagePaused : ButtonBase
{
    protected override void Action()
    {
    }
}
