/// <summary>
/// Hides every menu, records the main menu as the purchase menu's predecessor, then shows the
/// purchase menu.
/// </summary>
public sealed class ButtonPurchase : ButtonBase
{
    protected override void Action()
    {
        myGUI.HideAllMenus();
        MenuPurchase.CurrentPreceeder = MenuPurchase.Preceeder.MainMenu;
        myGUI.ShowMenu("MenuPurchase");
    }
}
