using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The next-wave bar of the mission HUD. Its wave indicators (ButtonUnit) move right along it:
/// they fade in between INDICATORS_LEFT_TRESHOLD and INDICATORS_FULL_ALPHA_TRESHOLD, and the first
/// one to reach INDICATORS_RIGHT_THRESHOLD during the countdown starts the wave (State). The
/// thresholds are GUI x positions on the 1024 wide reference screen.
/// When it wakes it sets one indicator per entry of Waves on the bar, the first at
/// FirstIndicatorX and each next one IndicatorSpacing further left; during the countdown they move
/// right at IndicatorSpeed (GUI units per second of game time). When a wave starts its units are
/// spawned at once on the spawn tiles of the map (in turn) and its indicator leaves the bar; the
/// countdown goes on while waves remain, after the last one State stays Start.
/// </summary>
public class MenuNextWave : MenuBase
{
    /// <summary>
    /// One wave: Count units of UnitPrefab.
    /// </summary>
    [Serializable]
    public class Wave
    {
        public GameObject UnitPrefab;
        public int Count = 1;
    }

    public static float INDICATORS_LEFT_TRESHOLD = 128f;
    public static float INDICATORS_FULL_ALPHA_TRESHOLD = 256f;
    public static float INDICATORS_RIGHT_THRESHOLD = 896f;

    public static WaveState State = WaveState.CountDownToNextWave;

    /// <summary>
    /// Prefab of a wave indicator (a ButtonUnit).
    /// </summary>
    public GameObject IndicatorPrefab;

    /// <summary>
    /// GUI x of the first wave's indicator when the menu wakes.
    /// </summary>
    public float FirstIndicatorX = 128f;

    /// <summary>
    /// GUI distance between the indicators of two waves in a row.
    /// </summary>
    public float IndicatorSpacing = 256f;

    /// <summary>
    /// Height of the bar relative to the menu.
    /// </summary>
    public float IndicatorY;

    /// <summary>
    /// GUI units per second (game time) the indicators move during the countdown.
    /// </summary>
    public float IndicatorSpeed = 32f;

    public Wave[] Waves = new Wave[0];

    private Container[] _indicators = new Container[0];
    private int _nextWave;

    protected override void PostWakeUp()
    {
        base.PostWakeUp();
        State = WaveState.CountDownToNextWave;
        _nextWave = 0;
        _indicators = new Container[Waves.Length];
        for (int i = 0; i < Waves.Length; i++)
        {
            _indicators[i] = ObjectPool.Get(IndicatorPrefab);
            _indicators[i].WakeUp(myTransform, new Vector3(FirstIndicatorX - i * IndicatorSpacing, IndicatorY, 0f));
            _indicators[i].Button.SetParentMenu(this);
        }
    }

    protected override void PostHibernate()
    {
        foreach (Container indicator in _indicators)
        {
            indicator.ReturnToPool();
        }
        _indicators = new Container[0];
        base.PostHibernate();
    }

    private void Update()
    {
        if (State == WaveState.Start)
        {
            if (_nextWave < Waves.Length)
            {
                SpawnWave(Waves[_nextWave]);
                _indicators[_nextWave].ReturnToPool();
                _nextWave++;
                if (_nextWave < Waves.Length)
                {
                    State = WaveState.CountDownToNextWave;
                }
            }
            return;
        }

        Vector3 step = new Vector3(IndicatorSpeed * Time.deltaTime, 0f, 0f);
        for (int i = _nextWave; i < _indicators.Length; i++)
        {
            _indicators[i].myTransform.position += step;
        }
    }

    private static void SpawnWave(Wave wave)
    {
        List<Tile> spawnTiles = new List<Tile>();
        for (int x = 0; x < Map.Tiles.Width; x++)
        {
            for (int y = 0; y < Map.Tiles.Height; y++)
            {
                Tile tile = Map.Tiles[x, y];
                if (tile != null && tile.Terrain == TerrainType.Spawn)
                {
                    spawnTiles.Add(tile);
                }
            }
        }
        if (spawnTiles.Count == 0)
        {
            return;
        }
        for (int i = 0; i < wave.Count; i++)
        {
            Container unit = ObjectPool.Get(wave.UnitPrefab);
            if (unit != null)
            {
                unit.WakeUp(spawnTiles[i % spawnTiles.Count].Center);
            }
        }
    }
}
