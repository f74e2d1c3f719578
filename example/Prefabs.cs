using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs the game's scenes and code instantiate, built once per host start. Each part of the
/// game builds its own in its own file (Prefabs.*.cs).
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// The menu prefabs of myGUI.MenuPrefabs, each named as myGUI.ShowMenu asks for it (the iPhone
    /// GUI lists its own "MenuSkills" instead of this list's one).
    /// </summary>
    public static readonly List<GameObject> Menus = new List<GameObject>();

    // The prefab fields of Main.
    public static GameObject Map;
    public static GameObject MainMenuScene;
    public static GameObject ViewPort;
    public static GameObject Gui;
    public static GameObject GuiIphone;
    public static GameObject Sprites;
    public static GameObject LoadingScreen;
    public static GameObject SoundManager;
    public static GameObject SoundManagerLite;
    public static GameObject SkyBox;
    public static GameObject MapFrame;
    public static GameObject PluginPrefabs;
    public static GameObject UtilityContainer;
    public static GameObject PurchaseManager;

    /// <summary>Builds every prefab; the GUI prefabs last, as they list the menus.</summary>
    public static void Create()
    {
        Menus.Clear();
        CreateMenus();
        CreateMission();
        CreateWaves();
        CreateCore();
    }
}
