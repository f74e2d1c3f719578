/// <summary>
/// A planet and the 0-based index of one of its missions, as GameProgress.GetNextMission returns it.
/// </summary>
public class MissionInfo
{
    public PlanetType Planet;

    public int Mission;
}
