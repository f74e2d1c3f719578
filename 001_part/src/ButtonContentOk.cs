/*
 * Closes the menu that owns this button and shows nothing else.
 */
using System;

public class ButtonContentOk : ButtonBase
{
    protected override void Action()
    {
        parentMenu.Hide();
    }
}
