using UnityEngine;

/// <summary>
/// One square of the map grid: its terrain, its centre in world space, the container standing on
/// it (Unit) and the unit that has claimed it as its next step (Reserved).
/// </summary>
public class Tile
{
    public readonly Cell myCell;
    public readonly Vector3 Center;
    public readonly TerrainType Terrain;

    public Container Unit;
    public Container Reserved;

    public Tile(Cell cell, Vector3 center, TerrainType terrain)
    {
        myCell = cell;
        Center = center;
        Terrain = terrain;
    }
}
