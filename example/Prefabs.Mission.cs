using UnityEngine;

/// <summary>
/// The mission scene's prefabs (map with its gate, build places, rally point and GamePlay; map
/// frame; sky box) and the mission menus: the build menu, the HUD with its pause bar, the pause
/// menus, the end-of-mission menu, the screenshot menu, the donate menu and the last mission's
/// congratulations. One map layout serves every mission scene.
/// </summary>
public static partial class Prefabs
{
    /// <summary>
    /// Edge of one map tile in world units; build places and the rally point are one tile big.
    /// </summary>
    private const float MissionCellSize = 2f;

    /// <summary>
    /// Where the map's cell (0, 0) starts, relative to the map prefab (made at the world origin):
    /// the grid covers x -9..9 and z -8..16 of the ground plane, which the viewport's game camera
    /// (at (0, 20, -12), pitched down 55 degrees) sees between the build menu and the HUD.
    /// </summary>
    private static readonly Vector3 MissionMapOrigin = new Vector3(-9f, 0f, -8f);

    /// <summary>
    /// The map, row y = 0 first (nearest), row y running along +z: the road leads from the spawn
    /// (S) at the far end through the gate's tile at (5, 1) to the base at (5, 0).
    /// </summary>
    private static readonly string[] MissionTerrainRows =
    {
        ".....R...",
        ".....R...",
        ".....R...",
        ".....R...",
        ".RRRRR...",
        ".R.......",
        ".RRRRRRR.",
        ".......R.",
        "....RRRR.",
        "....R....",
        "....R....",
        "....S....",
    };

    private static readonly Vector2 MissionGateCell = new Vector2(5f, 1f);

    /// <summary>
    /// The rally point (the base) stands on the road behind the gate: units reach it only through
    /// the gate, and once the gate has fallen each unit that gets there costs a life.
    /// </summary>
    private static readonly Vector2 MissionRallyCell = new Vector2(5f, 0f);

    private static readonly Vector2[] MissionBuildPlaceCells =
    {
        new Vector2(4f, 2f), new Vector2(6f, 3f), new Vector2(2f, 5f),
        new Vector2(6f, 5f), new Vector2(5f, 7f), new Vector2(3f, 9f),
    };

    /// <summary>
    /// The tower prefabs the build menu spawns (minigun, rocket launcher, diz, radar).
    /// </summary>
    public static GameObject[] Towers;

    /// <summary>The towers' titles (their settings' title_string_id), shown on the build items.</summary>
    private static readonly int[] MissionTowerTitles = { 4102, 4103, 4104, 4105 };

    /// <summary>Centre of the screen in GUI space, where the pop-up menus stand.</summary>
    private static readonly Vector3 MissionScreenCentre = new Vector3(512f, 384f, 0f);

    private static void CreateMission()
    {
        Towers = new[]
        {
            MissionTower("TowerMinigun", XmlTagsUnitType.minigun),
            MissionTower("TowerRlauncher", XmlTagsUnitType.rlauncher),
            MissionTower("TowerDiz", XmlTagsUnitType.diz),
            MissionTower("TowerRadar", XmlTagsUnitType.radar),
        };

        Map = MissionMap();
        MapFrame = Build.Prefab("MapFrame");
        SkyBox = Build.Prefab("SkyBox");

        Menus.Add(MissionBuildMenu());
        Menus.Add(MissionHud());
        Menus.Add(MissionQuitMenu());
        Menus.Add(MissionRestartMenu());
        Menus.Add(MissionSoundMenu());
        Menus.Add(MissionEndMenu());
        Menus.Add(MissionScreenshotMenu());
        Menus.Add(MissionDonateMenu());
        Menus.Add(MissionCongratulationsMenu());
    }

    #region Map

    /// <summary>A tower: its Shooter and controller, and its side (ContainerFlagsSetter: the player's, no flags).</summary>
    private static GameObject MissionTower(string name, XmlTagsUnitType type)
    {
        GameObject tower = Build.Prefab(name);
        Build.Add<Shooter>(tower, "UnitType", type);
        Build.Add<TowerController>(tower);
        Build.Add<ContainerFlagsSetter>(tower, "Flags", new ContainerFlags[0], "FriendStatus", FriendlyStatuses.Player);
        return tower;
    }

    /// <summary>
    /// The map prefab: Map (terrain, gate, nothing preloaded yet), GamePlay with the tutorial, the
    /// "Doodads" child, the build places and the rally point.
    /// </summary>
    private static GameObject MissionMap()
    {
        GameObject map = Build.Prefab("Map");
        GameObject ground = Build.Child(map, "Ground", MissionMapOrigin.x, MissionMapOrigin.y, MissionMapOrigin.z);
        Build.Add<Map>(ground,
            "CellSize", MissionCellSize,
            "TerrainRows", MissionTerrainRows,
            "GatePrefab", MissionGate(),
            "GatePosition", MissionCellCentre(MissionGateCell));
        Build.Child(ground, "Doodads");
        for (int i = 0; i < MissionBuildPlaceCells.Length; i++)
        {
            Vector3 centre = MissionCellCentre(MissionBuildPlaceCells[i]);
            GameObject place = Build.Child(ground, "BuildPlace" + (i + 1), centre.x, centre.y, centre.z);
            place.transform.localScale = Vector3.one * MissionCellSize;
            Build.Add<BuildPlace>(place);
        }
        Vector3 rally = MissionCellCentre(MissionRallyCell);
        GameObject rallyPoint = Build.Child(ground, "RallyPoint", rally.x, rally.y, rally.z);
        rallyPoint.transform.localScale = Vector3.one * MissionCellSize;
        Build.Add<RallyPoint>(rallyPoint);

        Build.Add<GamePlay>(map, "TutorialPrefab", MissionTutorial());
        return map;
    }

    /// <summary>Centre of a map cell relative to the map's origin.</summary>
    private static Vector3 MissionCellCentre(Vector2 cell)
    {
        return new Vector3((cell.x + 0.5f) * MissionCellSize, 0f, (cell.y + 0.5f) * MissionCellSize);
    }

    /// <summary>The gate: four damage stages (whole, damaged, ruined, destroyed) and an HP bar.</summary>
    private static GameObject MissionGate()
    {
        GameObject gate = Build.Prefab("Gate");
        Build.Add<Gate>(gate,
            "stagesPrefabs", new[]
            {
                Build.Prefab("GateStage0"), Build.Prefab("GateStage1"),
                Build.Prefab("GateStage2"), Build.Prefab("GateStage3"),
            },
            "HpBarPrefab", Build.Image("GateHpBar", 40f, 4f));
        return gate;
    }

    /// <summary>The tutorial: its help overlay with a text and a button that hides it.</summary>
    private static GameObject MissionTutorial()
    {
        GameObject tutorial = Build.Prefab("Tutorial");
        GameObject help = Build.Child(tutorial, "HelpScreen");
        Build.Add<TextBox>(Build.Child(help, "HelpText", 512f, 420f), "StringID", 7351, "TextFont", FontType.Small, "AnchorOffset", Vector2.zero);
        Build.ChildButton<ButtonHideHelpScreen>(help, "ButtonHideHelpScreen", 512f, 330f, 7352, 140f, 60f);
        Build.Add<TutorialController>(tutorial, "HelpScreen", help);
        return tutorial;
    }

    #endregion

    #region Build menu and HUD

    /// <summary>
    /// The build menu: one item per tower down the left edge (each with its led, a BlinkingLed that
    /// stays dark until blinked), the empty slot below them, and Ok and Cancel beside the last item
    /// while a turret is being placed.
    /// </summary>
    private static GameObject MissionBuildMenu()
    {
        var buttons = new GameObject[Towers.Length + 3];
        var positions = new Vector2[buttons.Length];
        for (int i = 0; i < Towers.Length; i++)
        {
            XmlTagsUnitType type = Towers[i].GetComponent<Shooter>().UnitType;
            buttons[i] = Build.Button<BuildMenuButtonItem>("BuildMenuButtonItem_" + type, MissionTowerTitles[i], 90f, 90f,
                "turretToSpawn", Towers[i],
                "StringFont", FontType.Small,
                "IconImageObject", Build.Image("TowerIcon_" + type, 64f, 64f));
            GameObject led = Build.Child(buttons[i], "Led", 35f, 35f);
            Build.Add<ImageObjectAnimated>(led, "UvCoordinates", new Rect(0f, 16f, 16f, 16f), "FramesCount", 2);
            Build.Add<BlinkingLed>(led);
            positions[i] = new Vector2(55f, 580f - 100f * i);
        }
        buttons[Towers.Length] = Build.Button<BuildMenuButtonZero>("BuildMenuButtonZero", -1, 90f, 90f);
        positions[Towers.Length] = new Vector2(55f, 180f);
        buttons[Towers.Length + 1] = Build.Button<BuildMenuButtonOk>("BuildMenuButtonOk", 27, 90f, 60f);
        positions[Towers.Length + 1] = new Vector2(160f, 280f);
        buttons[Towers.Length + 2] = Build.Button<BuildMenuButtonCancel>("BuildMenuButtonCancel", 7353, 90f, 60f);
        positions[Towers.Length + 2] = new Vector2(260f, 280f);
        return MissionMenu<MenuBuildTurret>("MenuBuildTurret", Vector3.zero, buttons, positions, null, null);
    }

    /// <summary>
    /// The HUD: counters along the top, the time, pause and frenzy buttons at the top right, the
    /// scroll-blocking strip, the build-menu button (kept off screen by its own code), the pause
    /// bar (tagged "MenuPause", moved on screen while paused), the level info box shown while
    /// paused and the gate restoration boxes. The band above y = 706 is left to the next-wave bar.
    /// </summary>
    private static GameObject MissionHud()
    {
        GameObject[] buttons =
        {
            Build.Button<BuildMenuButtonTime>("BuildMenuButtonTime", 7343, 70f, 60f),
            Build.Button<BuildMenuButtonPause>("BuildMenuButtonPause", 7344, 70f, 60f),
            Build.Button<ButtonMenuBuildTurret>("ButtonMenuBuildTurret", -1, 80f, 80f,
                "_fullColorIcon", Build.Image("BuildTurretIcon", 64f, 64f),
                "_fadedIcon", Build.Image("BuildTurretIconFaded", 64f, 64f),
                "_localOnScreenPosition", new Vector3(55f, 60f, 0f),
                "_localOutOfScreenPosition", new Vector3(55f, -200f, 0f),
                "_iconSize", new Vector2(64f, 64f)),
            Build.Button<ButtonFrenzy>("ButtonFrenzy", -1, 70f, 70f),
            Build.Button<HUD_DummyButton>("HUD_DummyButton", -1, 300f, 50f),
        };
        Vector2[] positions =
        {
            new Vector2(965f, 660f), new Vector2(885f, 660f), new Vector2(55f, -200f),
            new Vector2(965f, 570f), new Vector2(620f, 670f),
        };
        GameObject hud = Build.Prefab("HUD");

        // The pause bar stands below the screen until BuildMenuButtonPause moves it to y = 39
        // (ShowInTimePause: what is shown while the time is paused).
        GameObject bar = Build.Child(hud, "MenuPause", 0f, -78f);
        bar.tag = "MenuPause";
        Build.Add<ShowInTimePause>(bar);
        Build.ChildButton<BuildImagePaused>(bar, "BuildImagePaused", 90f, 0f, 7337, 140f, 60f);
        Build.ChildButton<BuildMenuButtonSetting>(bar, "BuildMenuButtonSetting", 220f, 0f, 7338, 76f, 60f);
        Build.ChildButton<BuildMenuButtonQuit>(bar, "BuildMenuButtonQuit", 300f, 0f, 7339, 76f, 60f);
        Build.ChildButton<ButtonMenuEndMissionRetry>(bar, "ButtonMenuEndMissionRetry", 380f, 0f, 7314, 76f, 60f);
        Build.ChildButton<BuildMenuButtonScreen>(bar, "BuildMenuButtonScreen", 460f, 0f, 7340, 76f, 60f,
            "imageScreen", new Material(),
            "LoadingTextbox", Build.Text("ScreenshotLoadingText", 7330, FontType.Big),
            "fileName", Const.ScreenshotName);
        Build.ChildButton<BuildMenuButtonFacebook>(bar, "BuildMenuButtonFacebook", 540f, 0f, 7324, 76f, 60f);
        Build.ChildButton<BuildMenuButtonTwitter>(bar, "BuildMenuButtonTwitter", 620f, 0f, 7325, 76f, 60f);
        Build.ChildButton<BuildMenuButtonMail>(bar, "BuildMenuButtonMail", 700f, 0f, 7341, 76f, 60f,
            "ThankYouTextId", 7320,
            "ThankYouTextIdMailCaptionId", 7321,
            "MailTextId", 7322,
            "_bubblePosition", new Vector3(0f, 70f, 0f),
            "_bubbleTextPosition", new Vector3(0f, 70f, 0f),
            "BubbleSpritePrefab", Build.Image("MailBubble", 160f, 50f),
            "BubbleTextPrefab", Build.Text("MailBubbleText", 7323, FontType.Small));
        Build.ChildButton<ButtonHelp>(bar, "ButtonHelp", 780f, 0f, 7342, 76f, 60f);

        Build.Add<Hud>(hud,
            "animateAppear", false,
            "ButtonPrefabs", buttons,
            "ButtonPositions", positions,
            "CounterPrefab", Build.Text("HudCounter", -1, FontType.Big),
            "LivesPosition", new Vector2(80f, 670f),
            "MoneyPosition", new Vector2(220f, 670f),
            "TechPosition", new Vector2(360f, 670f),
            "PauseLevelInfoPrefab", MissionLevelInfo(),
            "RestorationGateBoxPrefab", MissionRestorationGateBox(),
            "RestorationPurchaseBoxPrefab", MissionRestorationPurchaseBox(),
            "RestorationBoxPosition", new Vector2(512f, 600f));
        return hud;
    }

    /// <summary>The box the HUD shows while the game is paused.</summary>
    private static GameObject MissionLevelInfo()
    {
        return MissionMenu<LevelInfoMenu>("LevelInfoMenu", new Vector3(512f, 470f, 0f), null, null,
            new[] { Build.Text("LevelInfoCaption", 7335, FontType.Big), Build.Text("LevelInfoText", 7336, FontType.Small) },
            new[] { new Vector2(0f, 30f), new Vector2(0f, -20f) });
    }

    private static GameObject MissionRestorationGateBox()
    {
        GameObject box = Build.Prefab("RestorationGateBox");
        Build.Add<TextBox>(Build.Child(box, "RestorationGateText", 0f, 40f), "StringID", 7346, "TextFont", FontType.Small, "AnchorOffset", Vector2.zero);
        Build.ChildButton<ButtonRestoreGate>(box, "ButtonRestoreGate", -80f, -30f, 7347, 120f, 60f);
        Build.ChildButton<HideGateRestorationBox>(box, "HideGateRestorationBox", 80f, -30f, 7348, 120f, 60f);
        return box;
    }

    private static GameObject MissionRestorationPurchaseBox()
    {
        GameObject box = Build.Prefab("RestorationPurchaseBox");
        Build.Add<TextBox>(Build.Child(box, "RestorationPurchaseText", 0f, 40f), "StringID", 7349, "TextFont", FontType.Small, "AnchorOffset", Vector2.zero);
        Build.ChildButton<ButtonRestoreGate>(box, "ButtonRestoreGate", 0f, -30f, 7350, 120f, 60f);
        return box;
    }

    #endregion

    #region Pause menus

    /// <summary>Asks whether to leave the mission; the button loads the main menu.</summary>
    private static GameObject MissionQuitMenu()
    {
        return MissionMenu<MenuBase>("MenuQuit", MissionScreenCentre,
            new[] { Build.Button<ButtonMenuEndMissionEscape>("ButtonQuitMission", 7303, 140f, 60f) },
            new[] { new Vector2(0f, -40f) },
            new[] { Build.Text("MenuQuitCaption", 7302, FontType.Big) },
            new[] { new Vector2(0f, 60f) });
    }

    /// <summary>Asks whether to restart the mission (the retry button).</summary>
    private static GameObject MissionRestartMenu()
    {
        return MissionMenu<MenuBase>("MenuRestart", MissionScreenCentre,
            new[] { Build.Button<ButtonMenuEndMissionRetry>("ButtonRestartRetry", 7305, 140f, 60f) },
            new[] { new Vector2(0f, -40f) },
            new[] { Build.Text("MenuRestartCaption", 7304, FontType.Big) },
            new[] { new Vector2(0f, 60f) });
    }

    /// <summary>
    /// The sound options of a paused mission: the music volume block, Ok, iPod and Back, and above
    /// the block the button that lets the mission's tutorial messages show again.
    /// </summary>
    private static GameObject MissionSoundMenu()
    {
        GameObject block = Build.Prefab("OptionsBlockPause");
        Build.Add<OptionsBlockPause>(block,
            "Background", Build.Image("OptionsPauseBackground", 681f, 180f),
            "SoundBlockObject", MissionSoundBlock());
        return MissionMenu<MenuBase>("MenuSoundGame", MissionScreenCentre,
            new[]
            {
                Build.Button<ButtonPauseOptiobsOk>("ButtonPauseOptiobsOk", 27, 120f, 60f),
                Build.Button<ButtonIPOD>("ButtonIPOD", 7306, 120f, 60f),
                Build.Button<ButtonBackToMainMenu>("ButtonBackToMainMenu", 7307, 120f, 60f),
                Build.Button<ButtonResetTutorial>("ButtonResetTutorial", -1, 200f, 50f),
            },
            new[] { new Vector2(0f, -140f), new Vector2(-200f, -140f), new Vector2(200f, -140f), new Vector2(0f, 130f) },
            new[] { block },
            new[] { Vector2.zero });
    }

    /// <summary>
    /// A volume block: mute, reduce and increase buttons, the mute lamp and ten lamps, its name,
    /// its value and its background.
    /// </summary>
    private static GameObject MissionSoundBlock()
    {
        GameObject background = Build.Prefab("SoundWindowBackground");
        Build.Add<ImageBlock>(background);
        GameObject block = Build.Prefab("SoundBlockPause");
        Build.Add<SoundBlock>(block,
            "BlockType", SoundType.Music,
            "ShowPercentage", true,
            "ButtonMute", Build.Button<ButtonSound>("ButtonSoundMute", -1, 60f, 50f, "ButtonType", ButtonSound.ButtonSoundType.Mute),
            "ButtonReduce", Build.Button<ButtonSound>("ButtonSoundReduce", -1, 60f, 50f, "ButtonType", ButtonSound.ButtonSoundType.Reduce),
            "ButtonIncrese", Build.Button<ButtonSound>("ButtonSoundIncrese", -1, 60f, 50f, "ButtonType", ButtonSound.ButtonSoundType.Increse),
            "ButtonLampMute", Build.Button<ButtonLampSound>("ButtonLampMute", -1, 28f, 40f, "Index", 0),
            "ButtonLampSound", Build.Button<ButtonLampSound>("ButtonLampSound", -1, 28f, 40f),
            "TextBoxSoundBlockName", Build.Text("TextBoxSoundBlockName", -1, FontType.Small),
            "TextBoxCurrentSoundValue", Build.Text("TextBoxCurrentSoundValue", -1, FontType.Small),
            "BackgroundSoundWindow", background);
        return block;
    }

    #endregion

    #region End of mission

    /// <summary>
    /// The end-of-mission menu: a caption, the statistics and score blocks, a row of buttons
    /// (continue only after a win; the retry button's name holds "Retry", which a three-star win
    /// takes away) and last, without a position, the sound of the outcome (SoundEffectController:
    /// it plays when woken and goes back to the pool when it ends).
    /// </summary>
    private static GameObject MissionEndMenu()
    {
        GameObject statistics = MissionStatisticsBlock();
        GameObject scores = MissionScoresBlock();
        GameObject retry = Build.Button<ButtonMenuEndMissionRetry>("ButtonRetry", 7314, 110f, 60f);
        GameObject escape = Build.Button<ButtonMenuEndMissionEscape>("ButtonEndMissionMenu", 7315, 110f, 60f);
        GameObject screenshot = Build.Button<ButtonMenuEndMissionScreenshot>("ButtonScreenshot", 7316, 110f, 60f);
        GameObject donate = Build.Button<ButtonMenuEndMissionDonate>("ButtonDonate", 7317, 110f, 60f);
        GameObject moreGames = Build.Button<MoreGamesButton>("MoreGamesButton", 7318, 110f, 60f);
        GameObject sound = Build.Prefab("EndMissionSound");
        Build.Add<AudioSource>(sound).playOnAwake = false;
        Build.Add<SoundEffectController>(sound, "Type", SoundType.FX);

        GameObject menu = MissionMenu<MenuEndMission>("MenuEndMission", MissionScreenCentre, null, null, null, null,
            "winPrefabs", new[]
            {
                Build.Text("EndMissionVictory", 7308, FontType.Big), statistics, scores,
                Build.Button<ButtonMenuEndMissionContinue>("ButtonContinue", 7313, 110f, 60f),
                retry, escape, screenshot, donate, moreGames, sound,
            },
            "winPositions", new[]
            {
                new Vector2(0f, 300f), new Vector2(-230f, 80f), new Vector2(230f, 80f),
                new Vector2(-300f, -250f), new Vector2(-180f, -250f), new Vector2(-60f, -250f),
                new Vector2(60f, -250f), new Vector2(180f, -250f), new Vector2(300f, -250f),
            },
            "loosePrefabs", new[]
            {
                Build.Text("EndMissionDefeat", 7309, FontType.Big), statistics, scores,
                retry, escape, screenshot, donate, moreGames, sound,
            },
            "loosePositions", new[]
            {
                new Vector2(0f, 300f), new Vector2(-230f, 80f), new Vector2(230f, 80f),
                new Vector2(-240f, -250f), new Vector2(-120f, -250f), new Vector2(0f, -250f),
                new Vector2(120f, -250f), new Vector2(240f, -250f),
            });
        return menu;
    }

    private static GameObject MissionStatisticsBlock()
    {
        GameObject block = Build.Prefab("StatisticsBlock");
        Build.Add<StatisticsBlock>(block,
            "captionPrefab", Build.Text("StatisticsCaption", 7312, FontType.Big),
            "keyPrefab", Build.Text("StatisticsKey", -1, FontType.Small, HorizontalAlign.Left),
            "valuePrefab", Build.Text("StatisticsValue", -1, FontType.Small),
            "starsIconPrefab", Build.Image("StarIcon", 40f, 40f),
            "starsFadedIconPrefab", Build.Image("StarIconFaded", 40f, 40f),
            "captionPosition", new Vector2(0f, 130f),
            "keyPosition", new Vector2(-170f, 80f),
            "valuePosition", new Vector2(120f, 80f),
            "rowOffset", new Vector2(0f, -35f),
            "StarsInitialPosition", new Vector2(0f, -90f));
        return block;
    }

    private static GameObject MissionScoresBlock()
    {
        GameObject block = Build.Prefab("ScoresBlock");
        Build.Add<ScoresBlock>(block,
            "backgroundPrefab", Build.Image("ScoresBackground", 320f, 280f),
            "captionPrefab", Build.Text("ScoresCaption", 7311, FontType.Big),
            "keyPrefab", Build.Text("ScoresKeys", 7310, FontType.Small, HorizontalAlign.Left),
            "valuePrefab", Build.Text("ScoresValues", -1, FontType.Small),
            "captionPosition", new Vector2(0f, 130f),
            "keyPosition", new Vector2(-130f, 0f),
            "valuePosition", new Vector2(90f, 0f));
        return block;
    }

    /// <summary>
    /// The screenshot menu: back, Facebook, Twitter, the mail form and the invitation, and the
    /// text to post (an OnGUI text area).
    /// </summary>
    private static GameObject MissionScreenshotMenu()
    {
        GameObject background = Build.Prefab("MailBackground");
        Build.Add<ImageBlock>(background);
        GameObject mail = Build.Prefab("MailBlock");
        Build.Add<MailBlock>(mail,
            "ButtonSend", Build.Button<MailButtonSend>("MailButtonSend", 7327, 110f, 60f),
            "TextBoxMail", Build.Text("MailTextBoxMail", -1, FontType.Small),
            "TextBoxTheme", Build.Text("MailTextBoxTheme", -1, FontType.Small),
            "BackgroundMessageBlock", background,
            "backgroundMessageBlockSize", new Vector2(300f, 220f),
            "buttonSendPosition", new Vector2(0f, -60f),
            "textBoxMailPosition", new Vector2(0f, 60f),
            "textBoxThemePosition", new Vector2(0f, 10f),
            "textBoxMailId", 7328,
            "textBoxThemeId", 7329);

        return MissionMenu<MenuScreenshot>("ScreenMenu", MissionScreenCentre, null, null, null, null,
            "commonPrefabs", new[]
            {
                Build.Button<ScreenMenuButtonBack>("ScreenMenuButtonBack", 7319, 110f, 60f),
                Build.Button<ScreenshotMenuFacebookButton>("ScreenshotMenuFacebookButton", 7324, 110f, 60f),
                Build.Button<ScreenshotMenuTwitterButton>("ScreenshotMenuTwitterButton", 7325, 110f, 60f),
                Build.Button<ButtonInviteChinaFriend>("ButtonInviteChinaFriend", 7326, 110f, 60f),
                mail,
            },
            "commonPositions", new[]
            {
                new Vector2(-300f, -280f), new Vector2(-150f, -280f), new Vector2(0f, -280f),
                new Vector2(150f, -280f), new Vector2(250f, 100f),
            },
            "inputTextboxPosition", new Rect(112f, 240f, 400f, 120f));
    }

    /// <summary>The donate menu: caption, text, a trigger button for each product it sells, and back.</summary>
    private static GameObject MissionDonateMenu()
    {
        return MissionMenu<MenuDonate>("MenuDonate", MissionScreenCentre,
            new[]
            {
                Build.Button<TriggerButton>("DonateSmall", 7354, 200f, 50f), Build.Button<TriggerButton>("DonateBig", 7355, 200f, 50f),
                Build.Button<TriggerButton>("DonateAllPlanets", 7102, 200f, 50f), Build.Button<TriggerButton>("DonateBack", 7319, 200f, 50f),
            },
            new[] { new Vector2(-330f, -100f), new Vector2(-110f, -100f), new Vector2(110f, -100f), new Vector2(330f, -100f) },
            new[] { Build.Text("MenuDonateCaption", 7331, FontType.Big), Build.Text("MenuDonateText", 7332, FontType.Small) },
            new[] { new Vector2(0f, 60f), new Vector2(0f, 0f) },
            "Products", new[] { StoreProducts.Donate1, StoreProducts.Donate2, StoreProducts.AllPlanets });
    }

    /// <summary>The congratulations after the last mission: title, text, Ok and four fireworks.</summary>
    private static GameObject MissionCongratulationsMenu()
    {
        GameObject salute = Build.Prefab("Salute");
        salute.AddComponent<ParticleEmitter>();
        salute.AddComponent<ParticleAnimator>();
        salute.AddComponent<SaluteObject>();
        return MissionMenu<MenuCongratulations>("MenuCongratulations", MissionScreenCentre,
            new[] { Build.Button<ButtonCongratulationsOk>("ButtonCongratulationsOk", 27, 120f, 60f) },
            new[] { new Vector2(0f, -230f) },
            null, null,
            "TitleBoxPrefab", Build.Text("CongratulationsTitle", 7333, FontType.Big),
            "TextBoxPrefab", Build.Text("CongratulationsText", 7334, FontType.Small),
            "SalutePrefab", salute);
    }

    #endregion

    #region Small factories

    /// <summary>
    /// A menu prefab standing still at the position (no slide), with its buttons and labels and
    /// any further inspector fields.
    /// </summary>
    private static GameObject MissionMenu<T>(string name, Vector3 position, GameObject[] buttons, Vector2[] buttonPositions,
        GameObject[] labels, Vector2[] labelPositions, params object[] fields) where T : MenuBase
    {
        GameObject menu = Build.Prefab(name);
        T component = Build.Add<T>(menu, fields);
        Build.Set(component, "animateAppear", false);
        Build.Set(component, "InitialPosition", position);
        Build.Set(component, "FinalOnscreenPosition", position);
        Build.Set(component, "ButtonPrefabs", buttons ?? new GameObject[0]);
        Build.Set(component, "ButtonPositions", buttonPositions ?? new Vector2[0]);
        Build.Set(component, "LabelPrefabs", labels ?? new GameObject[0]);
        Build.Set(component, "LabelPositions", labelPositions ?? new Vector2[0]);
        return menu;
    }

    #endregion
}
