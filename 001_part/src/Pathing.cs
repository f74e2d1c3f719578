using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wave maps, one per unit type: for each tile, the time a unit of that type needs to reach the
/// nearest goal (the rally point's tile, or a tile the gate stands on), moving between side-by-side
/// tiles and paying its time per cell for the terrain of each tile it enters. Tiles the type cannot
/// walk on are never reached.
/// </summary>
public static class Pathing
{
    private const int MaxUnitTypes = 16;

    /// <summary>
    /// Names of the registered unit types; an empty name is a free slot. The index is the unit
    /// type ID.
    /// </summary>
    public static readonly string[] unitNames = new string[MaxUnitTypes];

    private static readonly iMove[] _unitTypes = new iMove[MaxUnitTypes];
    private static readonly float[][,] _waveMaps = new float[MaxUnitTypes][,];

    static Pathing()
    {
        Clear();
    }

    /// <summary>
    /// Forgets every unit type and wave map, for a newly loaded map.
    /// </summary>
    public static void Clear()
    {
        for (int i = 0; i < MaxUnitTypes; i++)
        {
            unitNames[i] = string.Empty;
            _unitTypes[i] = null;
            _waveMaps[i] = null;
        }
    }

    /// <summary>
    /// Registers the movement of a unit type under the ID and builds its wave map.
    /// </summary>
    public static void initWaveMap(int unitTypeID, GameObject unit)
    {
        _unitTypes[unitTypeID] = unit.GetComponent<iMove>();
        _waveMaps[unitTypeID] = BuildWaveMap(_unitTypes[unitTypeID]);
    }

    /// <summary>
    /// Rebuilds every registered wave map, after the map or its goals changed.
    /// </summary>
    public static void refreshWaveMaps()
    {
        for (int i = 0; i < MaxUnitTypes; i++)
        {
            if (_unitTypes[i] != null)
            {
                _waveMaps[i] = BuildWaveMap(_unitTypes[i]);
            }
        }
    }

    /// <summary>
    /// Time left to a goal from the cell; positive infinity where the goal cannot be reached.
    /// </summary>
    public static float getUnitWaveValueInCell(int unitTypeID, Cell cell)
    {
        if (unitTypeID < 0 || _waveMaps[unitTypeID] == null || Map.Tiles[cell] == null)
        {
            return float.PositiveInfinity;
        }
        return _waveMaps[unitTypeID][cell.X, cell.Y];
    }

    /// <summary>
    /// The side-by-side cell with the lowest wave value that no other unit has reserved, or the
    /// unit's own cell when no neighbour is closer to a goal.
    /// </summary>
    public static Cell getNextCell(Container unit)
    {
        var here = new Cell(unit.myTransform.position);
        int unitTypeID = unit.Move != null ? unit.Move.UnitTypeID : -1;
        Cell best = here;
        float bestValue = getUnitWaveValueInCell(unitTypeID, here);
        foreach (Tile tile in Neighbours(here))
        {
            if (tile.Reserved != null && tile.Reserved != unit)
            {
                continue;
            }
            float value = getUnitWaveValueInCell(unitTypeID, tile.myCell);
            if (value < bestValue)
            {
                best = tile.myCell;
                bestValue = value;
            }
        }
        return best;
    }

    private static IEnumerable<Tile> Neighbours(Cell cell)
    {
        Tile[] around =
        {
            Map.Tiles[cell.X + 1, cell.Y], Map.Tiles[cell.X - 1, cell.Y],
            Map.Tiles[cell.X, cell.Y + 1], Map.Tiles[cell.X, cell.Y - 1]
        };
        foreach (Tile tile in around)
        {
            if (tile != null)
            {
                yield return tile;
            }
        }
    }

    /// <summary>
    /// Dijkstra outwards from the goals over the tiles the unit type can walk on.
    /// </summary>
    private static float[,] BuildWaveMap(iMove unitType)
    {
        TileMap tiles = Map.Tiles;
        if (tiles == null)
        {
            return null;
        }

        var wave = new float[tiles.Width, tiles.Height];
        var open = new List<Tile>();
        for (int x = 0; x < tiles.Width; x++)
        {
            for (int y = 0; y < tiles.Height; y++)
            {
                wave[x, y] = float.PositiveInfinity;
                Tile tile = tiles[x, y];
                if (tile != null && tile.Unit != null && tile.Unit.HP is Gate)
                {
                    wave[x, y] = 0f;
                    open.Add(tile);
                }
            }
        }
        Tile rallyTile = tiles[new Cell(RallyPoint.RallyPointPosition)];
        if (rallyTile != null)
        {
            wave[rallyTile.myCell.X, rallyTile.myCell.Y] = 0f;
            open.Add(rallyTile);
        }

        while (open.Count > 0)
        {
            int nearest = 0;
            for (int i = 1; i < open.Count; i++)
            {
                if (wave[open[i].myCell.X, open[i].myCell.Y] < wave[open[nearest].myCell.X, open[nearest].myCell.Y])
                {
                    nearest = i;
                }
            }
            Tile current = open[nearest];
            open.RemoveAt(nearest);

            // A unit on a neighbour steps into the current tile and pays its terrain's time.
            float step = unitType.GetTimePerCell(current.Terrain);
            if (step < 0f)
            {
                continue;
            }
            float value = wave[current.myCell.X, current.myCell.Y] + step;
            foreach (Tile next in Neighbours(current.myCell))
            {
                if (unitType.GetTimePerCell(next.Terrain) < 0f || value >= wave[next.myCell.X, next.myCell.Y])
                {
                    continue;
                }
                wave[next.myCell.X, next.myCell.Y] = value;
                open.Add(next);
            }
        }
        return wave;
    }
}
