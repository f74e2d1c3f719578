using UnityEngine;

/// <summary>
/// Grid coordinates of one map tile. A world position belongs to the cell that contains it on the
/// x/z plane of the loaded map (Map.Tiles); the height is ignored.
/// </summary>
public class Cell
{
    public readonly int X;
    public readonly int Y;

    public Cell(Vector3 position)
    {
        X = (int)Mathf.Floor((position.x - Map.Tiles.Origin.x) / Map.Tiles.CellSize);
        Y = (int)Mathf.Floor((position.z - Map.Tiles.Origin.z) / Map.Tiles.CellSize);
    }

    public Cell(int x, int y)
    {
        X = x;
        Y = y;
    }
}
