/// <summary>
/// Hides the owning menu and opens the game slots menu.
/// </summary>
public class ButtonProfiles : ButtonBase
{
    protected override void Action()
    {
        parentMenu.Hide();
        myGUI.ShowMenu("MenuGameSlots");
    }
}
