/// <summary>
/// Hides the owning menu and opens the language options menu.
/// </summary>
public class ButtonLanguage : ButtonBase
{
	protected override void Action()
	{
		parentMenu.Hide();
		myGUI.ShowMenu("OptionsLanguage");
	}
}
