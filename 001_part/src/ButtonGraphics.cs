/// <summary>
/// Hides the owning menu and opens the graphics options menu.
/// </summary>
public class ButtonGraphics : ButtonBase
{
    protected override void Action()
    {
        parentMenu.Hide();
        myGUI.ShowMenu("OptionsGraphics");
    }
}
