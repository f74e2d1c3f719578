/// <summary>
/// Hides the owning menu and opens the sound options menu.
/// </summary>
public class ButtonSounds : ButtonBase
{
    protected override void Action()
    {
        parentMenu.Hide();
        myGUI.ShowMenu("OptionsSound");
    }
}
