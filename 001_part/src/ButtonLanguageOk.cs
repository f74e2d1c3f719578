using System;

/// <summary>
/// Leaves the language options and returns to the main options menu.
/// </summary>
public class ButtonLanguageOk : ButtonBase
{
    protected override void Action()
    {
        parentMenu.Hide();
        myGUI.ShowMenu("OptionsMain");
    }
}
