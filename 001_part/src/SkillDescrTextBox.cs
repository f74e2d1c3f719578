/*
 * Refreshes its text on every wake-up, right after the base wake-up.
 */
using UnityEngine;

public class SkillDescrTextBox: TextBox
{
    public override void WakeUp_DontCallMeManually ()
    {
        base.WakeUp_DontCallMeManually();
        UpdateText();
    }
}
