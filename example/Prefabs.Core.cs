using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The core prefabs: Main's service prefabs (loading screen, sound, GUI, sprites, viewport, main menu
/// scene, plug-ins, utilities, purchases), the Strings object and the main scene's menus (main menu,
/// planets, missions, game slots, load game, loading).
/// </summary>
public static partial class Prefabs
{
    #region Ids of the texts of these prefabs (GameText-EN/RU.xml)

    private const int TextOptions = 101;
    private const int TextProfiles = 102;
    private const int TextMoreGames = 103;
    private const int TextLeaderBoards = 104;
    private const int TextBuyGame = 105;
    private const int TextBack = 106;
    private const int TextSkills = 107;
    private const int TextNewGame = 108;
    private const int TextContinue = 109;
    private const int TextLoading = 111;
    private const int TextMissionInfoKeys = 112;
    private const int TextMissionLocked = 113;
    private const int TextBuyStars = 114;
    private const int TextGameSlots = 115;
    private const int TextSavedGame = 116;

    #endregion

    /// <summary>
    /// Where the GUI camera stands in front of the GUI plane: Unity's GUI camera was orthographic;
    /// this perspective one shows GUI space one unit a pixel at this depth (SaluteObject places its
    /// rockets at depth 20 in viewport terms).
    /// </summary>
    private const float GuiCameraDepth = 20f;

    private static GameObject _smallStringEN;
    private static GameObject _bigStringEN;
    private static GameObject _smallStringRU;
    private static GameObject _bigStringRU;

    // Images of the robot hands (RobotHandMovingPart, RobotHandContentHolderPart).
    private static GameObject _handArmImage;
    private static GameObject _handGearImage;
    private static GameObject _handVerticalImage;
    private static GameObject _handHorizontalImage;
    private static GameObject _handNearImage;
    private static GameObject _handFarImage;
    private static GameObject _handBackgroundImage;

    private static GameObject _iconStar;

    private static void CreateCore()
    {
        _smallStringEN = StringPrefab("SmallStringEN");
        _bigStringEN = StringPrefab("BigStringEN");
        _smallStringRU = StringPrefab("SmallStringRU");
        _bigStringRU = StringPrefab("BigStringRU");

        LoadingScreen = Build.Prefab("LoadingScreen");
        Build.Add<LoadingScreen>(LoadingScreen, "theTexture", new Texture2D(1024, 1024));

        SoundManager = CreateSoundManager("SoundManager", false);
        SoundManagerLite = CreateSoundManager("SoundManagerLite", true);
        Sprites = CreateSprites();
        ViewPort = CreateViewPort();
        MainMenuScene = CreateMainMenuScene();
        PluginPrefabs = CreatePluginPrefabs();
        UtilityContainer = CreateUtilityContainer();
        PurchaseManager = Build.Prefab("PurchaseManager");
        Build.Add<PurchaseManager>(PurchaseManager);

        CreateRobotHandImages();
        _iconStar = Build.Image("IconStar", 40, 40);

        Menus.Add(CreateMenuMain());
        Menus.Add(CreateMenuPlanets());
        Menus.Add(CreateMenuMissions());
        Menus.Add(CreateMenuGameSlots());
        Menus.Add(CreateMenuLoadGame());
        Menus.Add(CreateLoadingMenu());

        Gui = CreateGui(Menus);
        GuiIphone = CreateGui(IphoneMenus());
    }

    /// <summary>The menus of the iPhone layout: those of Menus, with the iPhone "MenuSkills".</summary>
    private static List<GameObject> IphoneMenus()
    {
        var menus = new List<GameObject>(Menus);
        menus[menus.FindIndex(menu => menu.name == "MenuSkills")] = _menuSkillsIPhone;
        return menus;
    }

    /// <summary>The Strings scene object: language fonts and string prefabs.</summary>
    public static void StringsObject()
    {
        var english = new LangFonts { Language = Lang.EN, SmallStringPrefab = _smallStringEN, BigFontPrefab = _bigStringEN };
        var russian = new LangFonts { Language = Lang.RU, SmallStringPrefab = _smallStringRU, BigFontPrefab = _bigStringRU };
        Build.Add<Strings>(new GameObject("Strings"), "_availableLanguages", new List<LangFonts> { english, russian });
    }

    #region Services

    private static GameObject StringPrefab(string name)
    {
        GameObject prefab = Build.Prefab(name);
        Build.Add<ToolkitTextComponent>(prefab);
        return prefab;
    }

    /// <summary>
    /// SoundManager on the root, the four channels under it and, under each, one AudioSource per
    /// track the code plays on that channel. The lite one carries music and effects only.
    /// </summary>
    private static GameObject CreateSoundManager(string name, bool lite)
    {
        GameObject prefab = Build.Prefab(name);
        Build.Add<SoundManager>(prefab);
        Tracks(Build.Child(prefab, "background"), SoundTrack.BackgroundMainMenu, SoundTrack.BackgroundMission);
        Tracks(Build.Child(prefab, "fx"), SoundTrack.gate_attacked, SoundTrack.gate_demolition, SoundTrack.gate_restore);
        GameObject speech = Build.Child(prefab, "speech");
        if (!lite)
        {
            Tracks(speech, SoundTrack.GameState_Win, SoundTrack.GameState_Lose, SoundTrack.Menu_Congratulations,
                SoundTrack.Menu_SkillsImproved, SoundTrack.Base_UnderAttack, SoundTrack.Base_UnderOtherAttack,
                SoundTrack.Base_TakingHeavyDamage, SoundTrack.Base_Under50, SoundTrack.Base_Under25, SoundTrack.Base_Under10);
        }
        Build.Child(prefab, "stackedFx");
        return prefab;
    }

    private static void Tracks(GameObject channel, params SoundTrack[] tracks)
    {
        foreach (SoundTrack track in tracks)
        {
            Build.Add<AudioSource>(Build.Child(channel, track.ToString()));
        }
    }

    /// <summary>One object per sprite sheet, named after it, with its SpriteManager and atlas.</summary>
    private static GameObject CreateSprites()
    {
        GameObject prefab = Build.Prefab("Sprites");
        foreach (SpriteMaterials sheet in Enum.GetValues(typeof(SpriteMaterials)))
        {
            int size = sheet == SpriteMaterials.GUI_Sprites1 ? 2048 : 1024;
            var material = new Material();
            material.mainTexture = new Texture2D(size, size);
            Build.Add<SpriteManager>(Build.Child(prefab, sheet.ToString()), "material", material);
        }
        return prefab;
    }

    /// <summary>
    /// The game camera, on a child named "Camera" (PlanetLocker finds it by that name). In the menu
    /// CameraGame puts it at its menu position; in a mission it looks down on the map.
    /// </summary>
    private static GameObject CreateViewPort()
    {
        GameObject prefab = Build.Prefab("ViewPort");
        GameObject camera = Build.Child(prefab, "Camera", 0f, 20f, -12f);
        camera.transform.localEulerAngles = new Vector3(55f, 0f, 0f);
        Build.Add<Camera>(camera);
        Build.Add<CameraGame>(camera);
        return prefab;
    }

    /// <summary>
    /// The GUI: myGUI with its menus and the fading background, the FingerManager, and a child
    /// "CameraGUI" whose orthographic camera shows GUI space (x 0..1024, y 0..768) one unit a pixel.
    /// </summary>
    private static GameObject CreateGui(List<GameObject> menus)
    {
        GameObject background = Build.Image("FadingBackground", 4, 4);
        background.GetComponent<ImageObject>().ImageLayer = SpriteLayer.l21_MenuBackgrounds;
        background.GetComponent<ImageObject>().ImageColor = new Color(0f, 0f, 0f, 1f);

        GameObject prefab = Build.Prefab("GUI");
        Build.Add<myGUI>(prefab, "MenuPrefabs", menus, "_fadingBackgroundPrefab", background);
        Build.Add<FingerManager>(prefab);
        GameObject cameraObject = Build.Child(prefab, "CameraGUI", Const.ScreenWidth / 2f, Const.ScreenHeight / 2f, -GuiCameraDepth);
        Camera camera = Build.Add<Camera>(cameraObject);
        camera.orthographic = true;
        camera.orthographicSize = Const.ScreenHeight / 2f;
        return prefab;
    }

    /// <summary>
    /// The planets of the main menu: SpaceScene holds them in front of the game camera; the orbit
    /// turns each planet to the front at its OrbitRotator angle. Each planet takes taps
    /// (ButtonSelectPlanet, a sphere of its scale) and carries its lock (PlanetLocker). A sun light,
    /// a star field, a nebula turning about the view axis (RotationAnimator1) and two salute rockets
    /// make the background.
    /// </summary>
    private static GameObject CreateMainMenuScene()
    {
        const float orbitRadius = 8f;
        const float planetScale = 6f;

        GameObject prefab = Build.Prefab("MainMenuScene");
        Build.Add<SpaceScene>(prefab);
        GameObject orbit = Build.Child(prefab, "Orbit");

        var planets = (PlanetType[])Enum.GetValues(typeof(PlanetType));
        Type entryType = typeof(OrbitRotator).GetNestedType("OrbitEntry", BindingFlags.NonPublic);
        Array entries = Array.CreateInstance(entryType, planets.Length);
        for (int i = 0; i < planets.Length; i++)
        {
            float angle = 360f / planets.Length * i;
            object entry = Activator.CreateInstance(entryType, true);
            Build.Set(entry, "Angle", angle);
            Build.Set(entry, "PlanetType", planets[i]);
            entries.SetValue(entry, i);

            // Turning the orbit by the angle brings the planet to (0, 0, -radius), nearest the camera.
            float radians = angle * Mathf.Deg2Rad;
            GameObject planet = Build.Child(orbit, planets[i].ToString(), orbitRadius * (float)Math.Sin(radians), 0f, -orbitRadius * (float)Math.Cos(radians));
            planet.transform.localScale = Vector3.one * planetScale;
            Build.Add<ButtonSelectPlanet>(planet, "PlanetType", planets[i], "BestCameraPositionForPlanet", new Vector3(0f, 0f, -30f));
            Build.Add<AnimatePlanet>(planet);
            Build.Add<PlanetLocker>(Build.Child(planet, "Locker", 0f, 0f, -0.6f));
        }
        Build.Add<OrbitRotator>(orbit, "m_RotateGradations", entries);

        // The sun's light keeps its direction when SpaceScene moves the scene under the camera; the
        // star field turns slowly.
        GameObject sun = Build.Child(prefab, "SunLight");
        sun.transform.localEulerAngles = new Vector3(30f, -40f, 0f);
        Build.Add<Light>(sun);
        Build.Add<PreserveGlobalRotation>(sun);
        Build.Add<RotationAnimator>(Build.Child(prefab, "StarField", 0f, 0f, 40f), "_frequency", 0.005f);
        Build.Add<RotationAnimator1>(Build.Child(prefab, "Nebula", 0f, 0f, 45f), "_frequency", 0.002f);

        for (int i = 0; i < 2; i++)
        {
            GameObject salute = Build.Child(prefab, "Salute" + (i + 1));
            Build.Add<ParticleEmitter>(salute);
            Build.Add<ParticleAnimator>(salute);
            Build.Add<SaluteObject>(salute);
        }
        return prefab;
    }

    /// <summary>
    /// The plug-in objects: "MonetizationListener" (the name the Java side answers to; the
    /// offerwall's answers go to SponsorPaySDKDemo on the same object) and the crash reporter.
    /// </summary>
    private static GameObject CreatePluginPrefabs()
    {
        GameObject prefab = Build.Prefab("PluginPrefabs");
        Build.Add<PluginPrefabs>(prefab);
        GameObject listener = Build.Child(prefab, "MonetizationListener");
        Build.Add<MonetizationListener>(listener);
        Build.Add<SponsorPaySDKDemo>(listener);
        Build.Add<BugSenseWrapper>(Build.Child(prefab, "BugSenseWrapper"));
        return prefab;
    }

    private static GameObject CreateUtilityContainer()
    {
        GameObject prefab = Build.Prefab("UtilityContainer");
        Build.Add<UtilityContainer>(prefab, "_gameId", "towerdefense", "_dontDestroyOnLoad", true);
        Build.Add<BunnyManager>(Build.Child(prefab, "BunnyManager"),
            "_defaultStartPosition", new Vector2(Const.ScreenWidth, 200f),
            "_defaultFinalPosition", new Vector2(Const.ScreenWidth - 300f, 200f));
        Build.Add<MailManager>(Build.Child(prefab, "MailManager"));
        Build.Add<SocialManager>(Build.Child(prefab, "SocialManager"));
        Build.Add<ToolsManager>(Build.Child(prefab, "ToolsManager"));
        return prefab;
    }

    #endregion

    #region Small pieces

    private static Vector2[] Positions(params float[] xy)
    {
        var positions = new Vector2[xy.Length / 2];
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = new Vector2(xy[2 * i], xy[2 * i + 1]);
        }
        return positions;
    }

    private static GameObject Menu<T>(string name, GameObject[] buttons, Vector2[] buttonPositions, GameObject[] labels, Vector2[] labelPositions) where T : MenuBase
    {
        GameObject prefab = Build.Prefab(name);
        Build.Add<T>(prefab, "ButtonPrefabs", buttons, "ButtonPositions", buttonPositions, "LabelPrefabs", labels, "LabelPositions", labelPositions);
        return prefab;
    }

    private static void CreateRobotHandImages()
    {
        _handArmImage = Build.Image("RobotHandArm", 160, 60);
        _handGearImage = Build.Image("RobotHandGear", 40, 40);
        _handVerticalImage = Build.Image("RobotHandVertical", 30, 30);
        _handHorizontalImage = Build.Image("RobotHandHorizontal", 30, 30);
        _handNearImage = Build.Image("RobotHandNear", 40, 40);
        _handFarImage = Build.Image("RobotHandFar", 40, 40);
        _handBackgroundImage = Build.Image("RobotHandBackground", 51, 51);
    }

    /// <summary>
    /// A robot hand (RobotHand.cs) coming from the left edge at the given height: its arm, the frame
    /// that follows the arm, and the content object (returned), to which the caller adds the
    /// content's FadeableContainerComponent and children.
    /// </summary>
    private static GameObject RobotHandPrefab(string name, float y, Vector2 contentSize, out GameObject content)
    {
        GameObject prefab = Build.Prefab(name);
        Build.Add<RobotHand>(prefab, "ContentSize", contentSize, "IsLeft", true);
        Build.Add<RobotHandMovingPart>(Build.Child(prefab, "MovingPart", 0f, y),
            "_movingPartImagePrefab", _handArmImage, "_gearImagePrefab", _handGearImage);
        Build.Add<RobotHandContentHolderPart>(Build.Child(prefab, "ContentHolder", 0f, y),
            "_resizableVerticalImagePrefab", _handVerticalImage, "_resizableHorizontalImagePrefab", _handHorizontalImage,
            "_nearImagePrefab", _handNearImage, "_farImagePrefab", _handFarImage, "_contentBackgroundImagePrefab", _handBackgroundImage);
        content = Build.Child(prefab, "Content", 0f, y);
        return prefab;
    }

    /// <summary>The hand with the earned stars (StarsLabelContent) of the planet and mission menus.</summary>
    private static GameObject StarsHand()
    {
        GameObject content;
        GameObject hand = RobotHandPrefab("StarsRobotHand", 700f, new Vector2(150f, 50f), out content);
        Build.Add<StarsLabelContent>(content, "_textBoxPrefab", Build.Text("StarsText", -1), "_iconStarsPrefab", _iconStar,
            "_textBoxOffset", new Vector2(25f, 0f), "_iconOffset", new Vector2(-45f, 0f));
        return hand;
    }

    /// <summary>The hand with the button that buys stars (ButtonByuStars).</summary>
    private static GameObject PurchaseStarsHand()
    {
        GameObject content;
        GameObject hand = RobotHandPrefab("PurchaseStarsRobotHand", 590f, new Vector2(190f, 70f), out content);
        Build.Add<FadeableContainerComponent>(content);
        Build.Add<ButtonByuStars>(Build.Child(content, "ButtonByuStars"), "StringID", TextBuyStars, "ButtonSize", new Vector2(180f, 64f));
        return hand;
    }

    #endregion

    #region Menus

    /// <summary>
    /// The main menu: the logo, the hands (buy the game; the promo banner of BunnyManager) and the
    /// bottom row: play, options, profiles, more games, leaderboards.
    /// </summary>
    private static GameObject CreateMenuMain()
    {
        GameObject logo = Build.Prefab("GameLogo");
        Build.Add<Animation>(logo);
        Build.Add<ImageObject>(Build.Child(logo, "Logo", 0f, 580f), "UvCoordinates", new Rect(0f, 200f, 600f, 200f));
        Build.Add<ImageObject>(Build.Child(logo, "LogoBlink", 0f, 580f), "UvCoordinates", new Rect(0f, 400f, 600f, 200f));

        GameObject purchaseContent;
        GameObject purchaseHand = RobotHandPrefab("PurchaseRobotHand", 420f, new Vector2(200f, 80f), out purchaseContent);
        Build.Add<FadeableContainerComponent>(purchaseContent);
        Build.Add<ButtonPurchase>(Build.Child(purchaseContent, "ButtonPurchase"), "StringID", TextBuyGame, "ButtonSize", new Vector2(190f, 70f));

        GameObject bunnyContent;
        GameObject bunnyHand = RobotHandPrefab("BunnyRobotHand", 260f, Vector2.zero, out bunnyContent);
        Build.Add<BunnyContainerComponent>(bunnyContent, "_bunnyImagePrefab", Build.Image("BunnyImage", 128, 64),
            "_bunnyMaterial", new Material(), "_dummyButtonPrefab", Build.Button<ButtonBunny>("ButtonBunny", -1));

        GameObject prefab = Build.Prefab("MenuMain");
        MenuMain menu = Build.Add<MenuMain>(prefab, "_gameLogoPrefab", logo, "_purchaseRobotHandPrefab", purchaseHand, "_bunnyHandPrefab", bunnyHand);
        menu.BottomSlider.ButtonPrefabs = new[]
        {
            Build.Button<ButtonPlay>("ButtonPlay", Const.StringIdPlay),
            Build.Button<ButtonOptions>("ButtonOptions", TextOptions),
            Build.Button<ButtonProfiles>("ButtonProfiles", TextProfiles),
            Build.Button<MoreGamesButton>("MoreGamesButton", TextMoreGames),
            LeaderBoardsButton()
        };
        menu.BottomSlider.ButtonPositions = Positions(112, 60, 312, 60, 512, 60, 712, 60, 912, 60);
        return prefab;
    }

    private static GameObject LeaderBoardsButton()
    {
        GameObject button = Build.Button<ButtonLeaderBoards>("ButtonLeaderBoards", TextLeaderBoards);
        Build.Set(button.GetComponent<ButtonLeaderBoards>(), "IconImageObject", Build.Image("IconLeaderBoards", 48, 48));
        Build.Set(button.GetComponent<ButtonLeaderBoards>(), "IconLocalPoition", new Vector3(-60f, 0f, 0f));
        return button;
    }

    /// <summary>
    /// Planet selection: the "TTXLabel" text (MenuMissionSelection sets it), the star hands and the
    /// bottom row back, skills (a BlinkingButton, second as the menu expects) and select.
    /// </summary>
    private static GameObject CreateMenuPlanets()
    {
        GameObject prefab = Menu<MenuPlanetSelection>("MenuPlanets", null, null,
            new[] { Build.Text("TTXLabel", Const.StringIdSelectPlanet) }, Positions(512, 720));
        MenuPlanetSelection menu = prefab.GetComponent<MenuPlanetSelection>();
        Build.Set(menu, "_starsHandPrefab", StarsHand());
        Build.Set(menu, "_purchaseStarsHandPrefab", PurchaseStarsHand());
        menu.BottomSlider.ButtonPrefabs = new[]
        {
            Build.Button<ButtonBackToMainMenu>("ButtonBack", TextBack),
            Build.Button<ButtonSkillsMenu>("ButtonSkillsMenu", TextSkills),
            Build.Button<ButtonSelect>("ButtonSelect", Const.StringIdSelect)
        };
        menu.BottomSlider.ButtonPositions = Positions(112, 60, 312, 60, 912, 60);
        return prefab;
    }

    /// <summary>
    /// Mission selection: the previous and next buttons (its buttons 0 and 1), the mission card
    /// template, the star hands and the bottom row back, skills and start (named "ButtonStartMission").
    /// </summary>
    private static GameObject CreateMenuMissions()
    {
        GameObject previous = Build.Button<ButtonPrevNextMission>("ButtonPrevMission", -1, 100f, 100f);
        GameObject next = Build.Button<ButtonPrevNextMission>("ButtonNextMission", -1, 100f, 100f);
        next.GetComponent<ButtonPrevNextMission>().IsNextMode = true;

        float middleY = Const.ScreenHeight / 2f;
        GameObject prefab = Menu<MenuMissionSelection>("MenuMissions", new[] { previous, next },
            Positions(Const.ScreenWidth / 2f - 450f, middleY, Const.ScreenWidth / 2f + 450f, middleY), null, null);
        MenuMissionSelection menu = prefab.GetComponent<MenuMissionSelection>();
        menu.PlanetMission = MissionCard();
        Build.Set(menu, "_starsHandPrefab", StarsHand());
        Build.Set(menu, "_purchaseStarsHandPrefab", PurchaseStarsHand());
        menu.BottomSlider.ButtonPrefabs = new[]
        {
            Build.Button<ButtonBackToMainMenu>("ButtonBack", TextBack),
            Build.Button<ButtonSkillsMenu>("ButtonSkillsMenu", TextSkills),
            Build.Button<ButtonStartMission>("ButtonStartMission", Const.StringIdSelect)
        };
        menu.BottomSlider.ButtonPositions = Positions(112, 60, 312, 60, 912, 60);
        return prefab;
    }

    /// <summary>
    /// The mission card template MenuMissionSelection configures and pools once per mission: the
    /// background, the preview (its sheet and place are set per mission) with the button over it on
    /// an open mission (a DummyButton: it does nothing), the lock, the description
    /// (MenuMissionDescription), the best score and difficulty (MenuMissionTTX) and the locker box.
    /// </summary>
    private static GameObject MissionCard()
    {
        GameObject description = Build.Text("MissionDescription", -1);
        Build.Add<MenuMissionDescription>(description);

        GameObject info = Build.Prefab("MissionTTX");
        Build.Add<MenuMissionTTX>(info, "animateAppear", false,
            "TTXInfoKeyTextBox", Build.Text("TTXKeys", TextMissionInfoKeys),
            "TTXInfoValueTextBox", Build.Text("TTXValues", -1, text: "{0}\n{1}"),
            "IconStars", _iconStar, "IconFadedStars", Build.Image("IconStarFaded", 40, 40));

        GameObject lockerBox = Build.Prefab("MissionLockerBox");
        Build.Add<MenuMissionLockerBox>(lockerBox, "animateAppear", false, "AdditionalText", Build.Text("MissionLockedText", TextMissionLocked));

        GameObject preview = Build.Prefab("MissionPreview");
        Build.Add<ImageObject>(preview, "UvCoordinates", new Rect(0f, 320f, 300f, 300f), "TextureToUse", SpriteMaterials.Planet1_Missions);

        // A frame of nine parts (corners, edges, middle) that ImageBlock stretches to the card's size.
        GameObject background = Build.Prefab("MissionBackground");
        var frames = new Rect[9];
        for (int i = 0; i < frames.Length; i++)
        {
            frames[i] = new Rect(24f * (i % 3), 24f * (i / 3 + 1), 24f, 24f);
        }
        Build.Add<ImageBlock>(background, "ImageFrames", frames);

        GameObject card = Build.Prefab("PlanetMission");
        Build.Add<MenuMissionDetails>(card, "Background", background, "PreviewImage", preview,
            "LockerImage", Build.Image("MissionLock", 128, 128), "InfoBox", info, "MissionDescriptionBox", description, "LockerBox", lockerBox,
            "PreviewButton", Build.Button<DummyButton>("MissionPreviewButton", -1, 300f, 300f));
        return card;
    }

    /// <summary>Game slots (from options and the main menu's profiles): play, new game, back.</summary>
    private static GameObject CreateMenuGameSlots()
    {
        return Menu<MenuBase>("MenuGameSlots",
            new[]
            {
                Build.Button<ButtonPlay>("ButtonPlay", Const.StringIdPlay),
                Build.Button<ButtonNewGame>("ButtonNewGame", TextNewGame),
                Build.Button<ButtonBackToMainMenu>("ButtonBack", TextBack)
            },
            Positions(512, 440, 512, 340, 512, 160),
            new[] { Build.Text("GameSlotsTitle", TextGameSlots) }, Positions(512, 600));
    }

    /// <summary>Shown by ButtonPlay when a game is saved: continue it or start a new one.</summary>
    private static GameObject CreateMenuLoadGame()
    {
        GameObject continueButton = Build.Button<ButtonShowMenu>("ButtonContinue", TextContinue);
        continueButton.GetComponent<ButtonShowMenu>().menu = "MenuPlanets";
        return Menu<MenuBase>("MenuLoadGame",
            new[] { continueButton, Build.Button<ButtonNewGame>("ButtonNewGame", TextNewGame) },
            Positions(512, 400, 512, 300),
            new[] { Build.Text("LoadGameTitle", TextSavedGame) }, Positions(512, 560));
    }

    /// <summary>Shown by Main.LoadLevel while the next scene loads; it blocks the menus under it.</summary>
    private static GameObject CreateLoadingMenu()
    {
        GameObject prefab = Menu<MenuBase>("LoadingMenu", null, null, new[] { Build.Text("LoadingText", TextLoading) }, Positions(512, 384));
        prefab.GetComponent<MenuBase>().IsBlockingMenu = true;
        return prefab;
    }

    #endregion
}
