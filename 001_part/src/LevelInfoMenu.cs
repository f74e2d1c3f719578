/// <summary>
/// The level info box the HUD shows while the game is paused (its texts and images are its
/// ButtonPrefabs and LabelPrefabs). IsLevelLoaded is true once the mission's start stages have run;
/// Main clears it when a scene starts.
/// </summary>
public class LevelInfoMenu : MenuBase
{
    public static bool IsLevelLoaded;
}
