using UnityEngine;

/// <summary>
/// The tile grid of the loaded map (Map.Tiles), looked up by cell or by where a transform stands.
/// Cells outside the grid and cells without terrain have no tile (null).
/// </summary>
public class TileMap
{
    public readonly Vector3 Origin;
    public readonly float CellSize;
    public readonly int Width;
    public readonly int Height;

    private readonly Tile[,] _tiles;

    public TileMap(Vector3 origin, float cellSize, int width, int height)
    {
        Origin = origin;
        CellSize = cellSize;
        Width = width;
        Height = height;
        _tiles = new Tile[width, height];
    }

    public Tile this[int x, int y]
    {
        get { return x >= 0 && y >= 0 && x < Width && y < Height ? _tiles[x, y] : null; }
        set { _tiles[x, y] = value; }
    }

    public Tile this[Cell cell]
    {
        get { return this[cell.X, cell.Y]; }
    }

    public Tile this[Transform t]
    {
        get { return this[new Cell(t.position)]; }
    }
}
