using UnityEngine;

public static partial class Prefabs
{
    /// <summary>The enemy unit the waves send (settings unit "trike"); a map may preload it.</summary>
    public static GameObject Trike;

    /// <summary>
    /// The next-wave bar ("MenuNextWave": four waves of trikes, the first after 10 s, then one every
    /// 15 s) and the trike: UnitController, GroundMove, UnitHP, a collider for taps on the unit
    /// (DebugUnitCollider: it does nothing with them) and its dust.
    /// </summary>
    private static void CreateWaves()
    {
        Trike = Build.Prefab("trike");
        Build.Add<UnitController>(Trike, "Kit", 1);
        Build.Add<GroundMove>(Trike, "XmlTagUnitType", XmlTagsUnitType.trike);
        Build.Add<UnitHP>(Trike);
        Build.Add<DebugUnitCollider>(Trike);
        TrikeDust(Build.Child(Trike, "Dust"));

        GameObject indicator = Build.Prefab("WaveIndicator");
        Build.Add<ButtonUnit>(indicator, "ButtonSize", new Vector2(48f, 48f));

        GameObject menu = Build.Prefab("MenuNextWave");
        Build.Add<MenuNextWave>(menu,
            "animateAppear", false,
            "IndicatorPrefab", indicator,
            "FirstIndicatorX", 496f,
            "IndicatorSpacing", 600f,
            "IndicatorY", 736f,
            "IndicatorSpeed", 40f,
            "Waves", new[] { TrikeWave(3), TrikeWave(5), TrikeWave(7), TrikeWave(9) });
        Menus.Add(menu);
    }

    /// <summary>
    /// The dust of the moving trike: iMove finds the ParticleStarter, which switches the emitters
    /// under it on while the unit moves and off while it stands (they start off). One emitter puffs
    /// dust (ParticleSprite images from a pool that ObjectPoolLimiter keeps small), the other throws
    /// clods (ParticleSprite with AnimatedMeshEffect: a turning mesh that goes back after its life
    /// time). ParticlesAmount stays 0 (no limit): an emitter that reaches its amount gives its
    /// container, the trike, back to the pool. Nothing here draws on Random: the mission's rewards
    /// and damage come from the same seeded sequence.
    /// </summary>
    private static void TrikeDust(GameObject dust)
    {
        Build.Add<ParticleStarter>(dust);

        GameObject puff = Build.Prefab("DustPuff");
        Build.Add<ImageObject>(puff, "UvCoordinates", new Rect(0f, 32f, 32f, 32f));
        Build.Add<ParticleSprite>(puff);
        Build.Add<ObjectPoolLimiter>(puff, "_limitIPad1", 20, "_limitIPad2", 40, "objectPrefab", puff, "TimeInterval", 0.05f);
        AnimatedParticles puffs = Build.Add<AnimatedParticles>(Build.Child(dust, "DustPuffs"),
            "ParticlePrefab", puff, "ParticleLifeTime", 1f, "ParticleSize", 0.5f,
            "ScaleGrowTime", 1f, "ScaleGrowSpeed", 0.5f, "AlphaStartValue", 0.8f, "AlphaDecreaseTime", 1f, "AlphaDecreaseSpeed", 0.8f,
            "ConstantSpeed", new Vector3(0f, 0.5f, 0f), "SpawnCriteria", AnimatedParticleSpawnCriteria.BASED_ON_SPAWN_INTERVAL, "SpawnInterval", 0.2f);
        puffs.enabled = false;

        GameObject clod = Build.Prefab("DustClod");
        Build.Add<ParticleSprite>(clod);
        Build.Add<AnimatedMeshEffect>(clod, "Scale", Vector3.one * 0.2f, "RotationSpeed", new Vector3(0f, 0f, 360f), "LifeTime", 0.5f);
        AnimatedParticles clods = Build.Add<AnimatedParticles>(Build.Child(dust, "DustClods"),
            "ParticlePrefab", clod, "ParticleLifeTime", 0.5f, "ConstantSpeed", new Vector3(0f, 1f, 0f),
            "SpawnCriteria", AnimatedParticleSpawnCriteria.BASED_ON_SPAWN_INTERVAL, "SpawnInterval", 0.5f);
        clods.enabled = false;
    }

    private static MenuNextWave.Wave TrikeWave(int count)
    {
        var wave = new MenuNextWave.Wave();
        wave.UnitPrefab = Trike;
        wave.Count = count;
        return wave;
    }
}
