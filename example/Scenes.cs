using System;
using UnityEngine;

/// <summary>
/// The build's scenes, in the order the code assumes: 0 the main menu, 1 the loader, then the
/// mission scenes of Const.PlanetMissionDict in planet order; last the payment plug-in's debug scene.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Prefabs.Create();
        Host.RegisterScene(Const.menuSceneName, BuildGameScene);
        Host.RegisterScene("Loader", BuildLoader);
        foreach (PlanetType planet in Enum.GetValues(typeof(PlanetType)))
        {
            foreach (var mission in Const.PlanetMissionDict[planet])
            {
                Host.RegisterScene(mission.SceneName, BuildGameScene);
            }
        }
        Host.RegisterScene("MonetizationTest", BuildMonetizationTest);
    }

    /// <summary>The main menu and every mission scene hold Main, with its prefabs, and Strings.</summary>
    private static void BuildGameScene()
    {
        Build.Add<Main>(new GameObject("Main"),
            "MapPrefab", Prefabs.Map,
            "MainMenuScenePrefab", Prefabs.MainMenuScene,
            "ViewPortPrefab", Prefabs.ViewPort,
            "GuiPrefab", Prefabs.Gui,
            "GuiIphonePrefab", Prefabs.GuiIphone,
            "SpritesPrefab", Prefabs.Sprites,
            "LoadingScreenPrefab", Prefabs.LoadingScreen,
            "SoundManagerPrefab", Prefabs.SoundManager,
            "SoundManagerLitePrefab", Prefabs.SoundManagerLite,
            "SkyBoxPrefab", Prefabs.SkyBox,
            "MapFramePrefab", Prefabs.MapFrame,
            "PluginPrefabs", Prefabs.PluginPrefabs,
            "UtilityContainerPrefab", Prefabs.UtilityContainer,
            "PurchaseManagerPrefab", Prefabs.PurchaseManager);
        Prefabs.StringsObject();
    }

    /// <summary>
    /// A debug scene of the payment plug-in: its test screen (MonetizationTestUI) and the listener
    /// object that the plug-in answers.
    /// </summary>
    private static void BuildMonetizationTest()
    {
        Build.Add<MonetizationListener>(new GameObject("MonetizationListener"));
        Build.Add<MonetizationTestUI>(new GameObject("MonetizationTestUI"));
    }

    /// <summary>The loader scene: the loading screen, which loads Main.LevelToLoad.</summary>
    private static void BuildLoader()
    {
        Build.Add<LoadingScreen>(new GameObject("Loader"), "theTexture", new Texture2D(1, 1));
    }
}
