using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene GUI manager. Static fields such as the last level name and the interface block outlive
/// scene loads; the instance itself is reassigned in Start of each scene.
/// </summary>
public sealed class myGUI : MonoBehaviour
{
    public static bool TestFlightBlock = false;

#pragma warning disable 1591
    //Public variables showing state
    public static bool ShowRestoreGateBox = false;
#pragma warning restore 1591
    //Singletone instance
    private static myGUI _inst = null;
    //Name of last loaded level. This will be used when player leaving for main menu, to correct load main menu
    private static string _lastLoadedLevelName = string.Empty;
    //Background fader, used to fade main menu background when game exiting
    private static Fader _fadingBackground = null;
    //Prefab for back ground
    [SerializeField]
    private GameObject _fadingBackgroundPrefab;
    //Menu prefabs
    public List<GameObject> MenuPrefabs;
    //Hud object
    private Hud _hudScript = null;
    //Block interface flags (until game is paused)
    private static bool _interfaceBlocked = false;
    private static float _storedTimeScale = 0f;
    //Is GUI initialized flag
    private bool _inited = false;
    //Active menus
    private Dictionary<string, Container> _menus;

    private static myGUI Inst
    {
        // Falls back to finding an object named "GUI" if Start has not run yet, so the scene must
        // contain one with this component.
        get { return _inst ?? (_inst = GameObject.Find("GUI").GetComponent<myGUI>()); }
        set { _inst = value; }
    }

    /// <summary> Is any blocking menu active. </summary>
    public static bool IsAnyBlockingMenuActive
    {
        get { return MenuBase.IsAnyBlockingMenuActive; }
    }

    /// <summary> Name of highest blocking menu. </summary>
    public static string HighestBlockingMenuName
    {
        get { return MenuBase.HighestBlockingMenuName; }
    }

    /// <summary> Gui transform in scene. </summary>
    public static Transform MyTransform
    {
        get { return Inst.transform; }
    }

    /// <summary> Hud script. </summary>
    public static Hud HUD
    {
        get
        {
            // The HUD is only assigned on game levels, so in the menu scene this returns null even
            // after Init.
            if (Inst._inited)
            {
                return Inst._hudScript;
            }
            Debug.Log("ERROR: GUI wasnt inited");
            return null;
        }
    }

    /// <summary> Is GUI initialized. </summary>
    public static bool Initialized
    {
        // Reads the field directly, so polling this before Start never triggers the scene lookup
        // in Inst.
        get { return _inst != null && _inst._inited; }
    }

    /// <summary> Background fade time. </summary>
    public static float BackgroundFadeTime
    {
        get { return Inst._fadeTime; }
    }

    /// <summary> Time to fade background. </summary>
    [SerializeField]
    private float _fadeTime = 2f;

    /// <summary> Start. </summary>
    public void Start()
    {
        //Store instunce
        Inst = this;
        //Not initialized
        _inited = false;

        //Create parent for unused objects
        var unusedRoot = new GameObject("UnusedObjects");
        unusedRoot.transform.parent = MyTransform;
    }

    /// <summary> Init GUI. </summary>
    public static void Init()
    {
        //Block repeating initing
        if (Inst._inited)
        {
            return;
        }
        //Clear old blocking menus
        MenuBase.ClearBlockingMenus();
        //Create containers
        Inst._menus = new Dictionary<string, Container>();

        // Build index 0 is treated as the menu scene; every other index is a game level.
        if (Application.loadedLevel == 0)
        {
            //First level is menu
            //Create fading background if presents
            if (Inst._fadingBackgroundPrefab != null)
            {
                var container = ObjectPool.Get(Inst._fadingBackgroundPrefab);
                // The background is three screens wide and high and placed at one screen offset,
                // e.g. a 1024x768 screen gives a 3072x2304 image at (1024, 768).
                container.Image.SetImageSize(new Vector2(Const.ScreenWidth * 3f, Const.ScreenHeight * 3f));
                container.WakeUp(MyTransform, new Vector3(Const.ScreenWidth, Const.ScreenHeight));
                _fadingBackground = container.Image.Fader;
            }

            //Ask for review (via alert)
            AskReview();

            //MenuController main, dialog, intro, etc...
            Container menu;
            //If level is 0 or menu
            if (_lastLoadedLevelName.Contains("Menu") || String.IsNullOrEmpty(_lastLoadedLevelName))
            {
                //If this is game exit from planet menu
                GamePlay.GameExitFromMenu = true;
                menu = GetMenuInstance("MenuMain");
                FadeBackground(0.5f);
            }
            //Если конец игры, показать меню поздравления
            else if (_lastLoadedLevelName.ToLower() == Const.PlanetMissionDict[PlanetType.Planet4Black][Const.PlanetMissionDict[PlanetType.Planet4Black].Length - 1].SceneName.ToLower() && GamePlay.LastGameState == GameState.Win)
            {
                //Выиграть всю игру
                menu = GetMenuInstance("MenuCongratulations");
                FadeBackground(0f);
            }
            //Если есть очки для прокачки, то вывести окно прокачки
            else if (GamePlay.SkillManager.SkillPoints > 0 && !GamePlay.GameExitFromMenu && !GamePlay.SkillManager.AreAllSkillsMaxed())
            {
                MenuSkills.Preceeder = MenuSkillsPreceeder.Game;
                menu = GetMenuInstance("MenuSkills");
                FadeBackground(0.5f);
            }
            //Выводим главное меню с выбором уровней
            else
            {
                menu = GetMenuInstance("MenuMissions");
                FadeBackground(0f);
            }
            //Show created menu
            menu.WakeUp(Vector3.zero);
            menu.Menu.Show();
        }
        else
        {
            //Is game level
            //MenuController build turret
            var menuBuildTurret = GetMenuInstance("MenuBuildTurret");
            menuBuildTurret.WakeUp(Vector3.zero);
            menuBuildTurret.Menu.Show();

            //MenuController next wave
            var menuNextWave = GetMenuInstance("MenuNextWave");
            // The next-wave menu and the HUD are woken but not shown; only the build-turret menu
            // starts visible.
            menuNextWave.WakeUp(Vector3.zero);

            //HUD menu
            var menuHud = GetMenuInstance("HUD");
            menuHud.WakeUp(Vector3.zero);

            Inst._hudScript = menuHud.myGameObject.GetComponent<Hud>();
        }

        //Set inited true
        Inst._inited = true;

        //Store last loaded level
        _lastLoadedLevelName = Application.loadedLevelName;
        //Invoke myGUI Inited event
        if (EventManager.GuiInitialized != null)
        {
            EventManager.GuiInitialized();
        }
    }

    /// <summary> Fade background. </summary>
    /// <param name="targetAlpha"> Target alpha. </param>
    /// <param name="fadeTime"> Time to fade. </param>
    public static void FadeBackground(float targetAlpha, float fadeTime)
    {
        if (_fadingBackground != null)
        {
            _fadingBackground.Fade(targetAlpha, fadeTime);
        }
    }

    /// <summary> Fade background. </summary>
    public static void FadeBackground(float targetAlpha)
    {
        if (_fadingBackground != null)
        {
            // Uses the inspector fade time, 2 seconds by default.
            _fadingBackground.Fade(targetAlpha, Inst._fadeTime);
        }
    }

    /// <summary> Hide all pause menu's. </summary>
    public static void HideAllPauseMenus()
    {
        HideMenu("MenuQuit");
        HideMenu("MenuRestart");
        HideMenu("MenuSoundGame");
        HideMenu("ScreenMenu");
        HideMenu("MenuSoundGame");
    }

    /// <summary> Is any pause menu active. </summary>
    public static bool IsAnyPauseMenuActive()
    {
        return IsActiveMenu("MenuQuit") || IsActiveMenu("MenuRestart") || IsActiveMenu("MenuSoundGame") || IsActiveMenu("ScreenMenu") || IsActiveMenu("MenuSoundGame");
    }

    //Ask for review
    private static void AskReview()
    {
        // The key only marks that the first-launch prompt was made; its stored value is never
        // read.
        if (!PlayerPrefs.HasKey("InitReview"))
        {
            //If new game, ask for review
            EtceteraBinding.askForReview(0, 1, 1, Strings.Get(520), Strings.Get(521), Const.LinkToReview);
            PlayerPrefs.SetString("InitReview", true.ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            var levelIndex = 0;
            foreach (var parameters in Const.PlanetMissionDict)
            {
                // Finds the index of the level just left. If several missions share that scene
                // name the last match wins; with no match it stays 0.
                foreach (var item in parameters.Value.Where(subitem => subitem.SceneName == _lastLoadedLevelName))
                {
                    levelIndex = item.Index;
                }
            }

            // Prompts after wins on even indices, e.g. levels 2, 4 and 6, never on index 0.
            if (levelIndex > 0 && levelIndex % 2 == 0 && GamePlay.LastGameState == GameState.Win)
            {
                //Every 2 levels on game win, ask for review
                EtceteraBinding.askForReview(0, 0, 0, Strings.Get(520), Strings.Get(521), Const.LinkToReview);
            }
        }
    }

    /// <summary> Send command to all GUI elements. </summary>
    /// <param name="args"> Command args. </param>
    public static void Command(Hashtable args)
    {
        //Do not send commands when GUI not inited
        if (!Inst._inited)
        {
            return;
        }

        //Activate requested menu
        if (args.Contains("ActivateMenu"))
        {
            ShowMenu((string)args["ActivateMenu"]);
        }

        //Hide requested menu
        if (args.Contains("HideMenu"))
        {
            HideMenu((string)args["HideMenu"]);
        }

        //Sending commend to all active menu's
        foreach (var item in Inst._menus.Where(kvp => kvp.Value != null && kvp.Value.alive))
        {
            item.Value.Menu.Command(args);
        }
    }

    /// <summary> Show menu by name. </summary>
    /// <param name="menuName"> Menu name. </param>
    public static Container ShowMenu(string menuName)
    {
        return ShowHideMenu(menuName, true);
    }

    /// <summary> Hide menu by name. </summary>
    /// <param name="menuName"> Menu name. </param>
    public static void HideMenu(string menuName)
    {
        ShowHideMenu(menuName, false);
    }

    /// <summary> Hide all menus. </summary>
    public static void HideAllMenus()
    {
        foreach (var de in Inst._menus.Where(de => de.Value != null && de.Value.Menu.IsActive))
        {
            de.Value.Menu.Hide();
        }
    }
    /// <summary> Set menu active (moves menu to front). </summary>
    /// <param name="menuName"> Menu name. </param>
    /// <param name="isActive"> Is menu activ active. </param>
    public static void SetActiveMenu(string menuName, bool isActive)
    {
        var menu = GetMenuInstance(menuName);
        menu.Menu.IsActive = isActive;
    }

    /// <summary> Show or hide menu. </summary>
    /// <param name="menuName"> Menu name. </param>
    /// <param name="isShow"> Is must show menu. </param>
    /// <returns> Menu container. </returns>
    private static Container ShowHideMenu(string menuName, bool isShow)
    {
        var menu = GetMenuInstance(menuName);
        if (isShow)
        {
            menu.WakeUp(Vector3.zero);
            menu.Menu.Show();
            // FocusLost is set on every alive menu, the newly shown one included.
            foreach (var item in Inst._menus.Where(kvp => kvp.Value != null && kvp.Value.alive))
            {
                item.Value.Menu.FocusLost = true;
            }
            return menu;
        }
        // Hiding always returns null; only a show returns the container.
        menu.Menu.Hide();
        return null;
    }

    /// <summary> Is menu active. </summary>
    /// <param name="menuName"> Menu name. </param>
    public static bool IsActiveMenu(string menuName)
    {
        var menu = GetMenuInstance(menuName);
        // The null check covers names with no matching prefab.
        return menu != null && menu.Menu.IsActive;
    }

    /// <summary> Get instance by name. </summary>
    /// <param name="Name"> Instance name. </param>
    public static Container GetMenuInstance(string Name)
    {
        Container menu;
        if (Inst._menus.TryGetValue(Name, out menu))
        {
            return menu;
        }
        foreach (var item in Inst.MenuPrefabs.Where(t => t.name == Name))
        {
            menu = ObjectPool.Get(item);
            Inst._menus.Add(Name, menu);
        }
        return menu;
    }

    /// <summary> Proccess touch input. </summary>
    /// <param name="pos"> Position in screen coordinates. </param>
    /// <param name="phase"> Touch phase. </param>
    public static void ProcessTouch(Vector2 pos, TouchPhase phase)
    {
        //Do not send commands when GUI not inited
        if (!Inst._inited)
        {
            return;
        }

        //Sending commend to all active menu's
        foreach (var item in Inst._menus.Where(kvp => kvp.Value != null && kvp.Value.alive))
        {
            item.Value.Menu.ProcessTouch(pos, phase);
        }
    }

    /// <summary> Set menu that blocks other during active state. </summary>
    /// <param name="name"> Menu name. </param>
    public static void SetBlockingMenu(string name)
    {
        MenuBase.SetBlockingMenu(name);
    }

    /// <summary> Remove menu that blocks other during active state. </summary>
    /// <param name="name"> Menu name. </param>
    public static void RemoveBlockingMenu(string name)
    {
        MenuBase.RemoveBlockingMenu(name);
    }

    /// <summary> Block all GUI input. </summary>
    public static void BlockInterface()
    {
        // Repeated calls are ignored, so the stored scale is the one from before the first block
        // and never the 0 set here.
        if (_interfaceBlocked)
        {
            return;
        }
        FingerManager.BlockFingerManager();
        _storedTimeScale = Time.timeScale;
        Time.timeScale = 0;
        _interfaceBlocked = true;
    }

    /// <summary> Unblock all GUI input. </summary>
    public static void UnblockInterface()
    {
        if (!_interfaceBlocked)
        {
            return;
        }
        _interfaceBlocked = false;
        // The stored scale is put back only if timeScale is still 0, so a value set by other code
        // while blocked is kept.
        if (Time.timeScale == 0)
        {
            Time.timeScale = _storedTimeScale;
        }
        FingerManager.UnblockFingerManager();
    }

    /// <summary> Draw blocking background while interface is blocked. </summary>
    private void OnGUI()
    {
        if (_interfaceBlocked)
        {
            //Work as black background
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), GUIContent.none);
        }
    }
}
