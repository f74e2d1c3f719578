/// <summary>
/// Hides the owning menu and opens the main options menu.
/// </summary>
public sealed class ButtonOptions : ButtonBase {

  protected override void Action()
  {
      parentMenu.Hide();
      myGUI.ShowMenu("OptionsMain");
  }
}
