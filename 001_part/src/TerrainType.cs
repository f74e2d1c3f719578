/// <summary>
/// Kind of map terrain a unit moves over.
/// </summary>
public enum TerrainType
{
    Road,
    Spawn,
    Shore,
    Bridge,
    Plato,
    Water
}
