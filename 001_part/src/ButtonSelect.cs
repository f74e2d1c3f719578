/*
 * Blinking button that, when triggered, asks OrbitRotator to use its current planet.
 */
using UnityEngine;

public class ButtonSelect : BlinkingButton
{
    protected override void Action()
    {
        OrbitRotator.Instance.UseCurrentPlanet();
    }
}
