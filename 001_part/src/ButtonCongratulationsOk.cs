/// <summary>
/// Opens the credits, telling them they follow the congratulations screen, then returns this menu
/// to the pool.
/// </summary>
public class ButtonCongratulationsOk : ButtonBase 
{	
	protected override void Action()
	{
		MenuCredits.Preceeder = CreditsPreceeder.MenuCongratulations;
		myGUI.ShowMenu("MenuCredits");
        parentMenu.ReturnToPool();
	}
}
