/// <summary>
/// Closes the options menu and returns to the main menu.
/// </summary>
public class OptionsMainButtonOk : ButtonBase
{
    protected override void Action()
    {
        parentMenu.Hide();
        myGUI.ShowMenu("MenuMain");
    }
}
