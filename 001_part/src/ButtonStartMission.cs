/// <summary>
/// Start button of the mission selection menu (its object's name holds "StartMission", which
/// MenuMissionSelection looks for to set its text and state): loads the scene of the mission card
/// shown in the middle. Main.LoadLevel opens the purchase menu instead when the planet is not bought.
/// </summary>
public class ButtonStartMission : BlinkingButton
{
    protected override void Action()
    {
        MenuMissionSelection menu = MenuMissionSelection.Instance;
        if (menu == null)
        {
            return;
        }
        Main.LoadLevel(menu.CurrentPlanetMission.SceneName);
    }
}
