/// <summary>
/// One mission of a planet (Const.PlanetMissionDict): its scene, its title and description
/// string ids and its number within the planet.
/// </summary>
public class PlanetMissionParam
{
    public string SceneName;

    public int TitleStringId;

    public int DescStringId;

    public int Index;
}
