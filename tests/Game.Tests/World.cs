using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The engine with an empty scene and the game's settings loaded, for tests of the game's rules
/// one part at a time (in this process; the jobs themselves are played through the program).
/// </summary>
public static class World
{
    public static readonly string DataPath = Path.Combine(Path.GetTempPath(), "td-tests", "world-" + Environment.ProcessId);

    public static void New()
    {
        Host.Reset();
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
        Host.PersistentDataPath = DataPath;
        Host.ReloadPlayerPrefs();
        EventManager.reset();
        GameSettings.initialize(null);
    }
}
