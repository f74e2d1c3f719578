using UnityEngine;

public static partial class Prefabs
{
    /// <summary>The enemy unit the waves send (settings unit "trike"); a map may preload it.</summary>
    public static GameObject Trike;

    /// <summary>
    /// The next-wave bar ("MenuNextWave": four waves of trikes, the first after 10 s, then one every
    /// 15 s) and the trike: UnitController, GroundMove and UnitHP.
    /// </summary>
    private static void CreateWaves()
    {
        Trike = Build.Prefab("trike");
        Build.Add<UnitController>(Trike, "Kit", 1);
        Build.Add<GroundMove>(Trike, "XmlTagUnitType", XmlTagsUnitType.trike);
        Build.Add<UnitHP>(Trike);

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

    private static MenuNextWave.Wave TrikeWave(int count)
    {
        var wave = new MenuNextWave.Wave();
        wave.UnitPrefab = Trike;
        wave.Count = count;
        return wave;
    }
}
