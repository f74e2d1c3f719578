using System;
using UnityEngine;

/// <summary>
/// Options ok button.
/// </summary>
public class ButtonOptionsOk : ButtonBase
{
    /// <summary>
    /// Action of this instance.
    /// </summary>
    protected override void Action()
    {
        // The current menu is hidden before the main options menu is shown.
        parentMenu.Hide();
        myGUI.ShowMenu("OptionsMain");
    }
}
