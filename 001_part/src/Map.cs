using UnityEngine;

/// <summary>
/// The mission map on the map prefab. LoadMap builds the tile grid (Map.Tiles) from TerrainRows,
/// PreloadObjects fills the pools ahead of play and places the gate, and a gate restoration puts
/// the gate back at full HP.
/// </summary>
public class Map : MonoBehaviour
{
    /// <summary>
    /// Grid of the loaded map, shared by the gate, units and pathing.
    /// </summary>
    public static TileMap Tiles;

    /// <summary>
    /// Parent for scenery that stays on the map: the "Doodads" child of the map, or the map itself.
    /// </summary>
    public static Transform TransformDoodads;

    /// <summary>
    /// Edge of one square tile in world units.
    /// </summary>
    public float CellSize = 1f;

    /// <summary>
    /// TerrainRows[y][x] is the terrain of cell (x, y); x runs along +x and y along +z from the
    /// map's position. R road, S spawn, H shore, B bridge, P plato, W water; any other character is
    /// ground without a tile, where no unit walks.
    /// </summary>
    public string[] TerrainRows = new string[0];

    /// <summary>
    /// Pooled gate prefab (with Gate) and where it stands, relative to the map's position.
    /// </summary>
    public GameObject GatePrefab;
    public Vector3 GatePosition;

    /// <summary>
    /// Pooled prefabs created once before play, so their first use does not stall a frame.
    /// </summary>
    public GameObject[] PreloadPrefabs = new GameObject[0];

    public bool Loaded;

    public void LoadMap()
    {
        if (Loaded)
        {
            return;
        }

        int width = 0;
        foreach (string row in TerrainRows)
        {
            if (row.Length > width)
            {
                width = row.Length;
            }
        }

        Tiles = new TileMap(transform.position, CellSize, width, TerrainRows.Length);
        for (int y = 0; y < TerrainRows.Length; y++)
        {
            for (int x = 0; x < TerrainRows[y].Length; x++)
            {
                TerrainType terrain;
                if (TryParseTerrain(TerrainRows[y][x], out terrain))
                {
                    Vector3 center = Tiles.Origin + new Vector3((x + 0.5f) * CellSize, 0f, (y + 0.5f) * CellSize);
                    Tiles[x, y] = new Tile(new Cell(x, y), center, terrain);
                }
            }
        }

        Transform doodads = transform.Find("Doodads");
        TransformDoodads = doodads != null ? doodads : transform;

        // Pools belong to the scene, so this map's units register their types anew.
        Pathing.Clear();
        Loaded = true;
    }

    public void PreloadObjects()
    {
        // The gate stands first, so the wave maps of preloaded units count it as a goal.
        if (GatePrefab != null)
        {
            ObjectPool.Get(GatePrefab).WakeUp(transform.position + GatePosition);
            EventManager.OnRestoreGate += RestoreGate;
        }

        foreach (GameObject prefab in PreloadPrefabs)
        {
            ObjectPool.Get(prefab).ReturnToPool();
        }
    }

    /// <summary>
    /// A destroyed gate is placed again; either way it is back at full HP.
    /// </summary>
    private void RestoreGate()
    {
        if (Gate.Instance == null)
        {
            ObjectPool.Get(GatePrefab).WakeUp(transform.position + GatePosition);
        }
        Gate.Instance.ResetHP();
        Pathing.refreshWaveMaps();
        ButtonRestoreGate.SucceededGateRestorationCounter++;
    }

    private static bool TryParseTerrain(char symbol, out TerrainType terrain)
    {
        switch (symbol)
        {
            case 'R': terrain = TerrainType.Road; return true;
            case 'S': terrain = TerrainType.Spawn; return true;
            case 'H': terrain = TerrainType.Shore; return true;
            case 'B': terrain = TerrainType.Bridge; return true;
            case 'P': terrain = TerrainType.Plato; return true;
            case 'W': terrain = TerrainType.Water; return true;
            default: terrain = TerrainType.Road; return false;
        }
    }
}
