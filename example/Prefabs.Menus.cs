using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menus of the purchase, options, credits and skills flows. Positions are in GUI space (one
/// unit per pixel of the 1024x768 reference screen, origin bottom left); myGUI wakes a menu at the
/// origin, so a position relative to a menu at (0, 0) is a screen position.
/// </summary>
public static partial class Prefabs
{
    /// <summary>Height of the arm of every robot hand (the middle of the screen).</summary>
    private const float MenusHandY = 384f;

    /// <summary>Width of the arm image; the frame and content hang from its right edge.</summary>
    private const float MenusHandArmWidth = 100f;

    /// <summary>
    /// Seconds a robot hand takes to go back (RobotHand: FadeTime + 2 × SlideTime). A menu with a
    /// hand stays up that long when hidden, so its pooled hand returns at rest.
    /// </summary>
    private const float MenusHandRetractTime = 1.5f;

    /// <summary>Size of a skill tile (SkillBlock.BackgroundSize) and the gap between tiles.</summary>
    private const float MenusSkillTileSize = 130f;
    private const float MenusSkillTileGap = 5f;

    // The part images every robot hand of these menus is made of.
    private static GameObject _menusHandArm;
    private static GameObject _menusHandGear;
    private static GameObject _menusHandVertical;
    private static GameObject _menusHandHorizontal;
    private static GameObject _menusHandNear;
    private static GameObject _menusHandFar;
    private static GameObject _menusHandBackground;

    /// <summary>The iPhone layout's "MenuSkills", which the iPhone GUI lists instead of Menus' one.</summary>
    private static GameObject _menuSkillsIPhone;

    private static void CreateMenus()
    {
        _menusHandArm = Build.Image("HandArm", MenusHandArmWidth, 60f);
        _menusHandGear = Build.Image("HandGear", 32f, 32f);
        _menusHandVertical = Build.Image("HandBarVertical", 30f, 30f);
        _menusHandHorizontal = Build.Image("HandBarHorizontal", 30f, 30f);
        _menusHandNear = Build.Image("HandJointNear", 40f, 40f);
        _menusHandFar = Build.Image("HandJointFar", 40f, 40f);
        _menusHandBackground = Build.Image("HandContentBackground", 51f, 51f);

        Menus.Add(MenuPurchasePrefab());
        Menus.Add(MenuPurchasePopupPrefab());
        Menus.Add(MenuContentUnlockedPrefab());
        Menus.Add(OptionsMainPrefab());
        Menus.Add(OptionsSoundPrefab());
        Menus.Add(OptionsGraphicsPrefab());
        Menus.Add(OptionsLanguagePrefab());
        Menus.Add(MenuCreditsPrefab());
        Menus.Add(MenuSkillsPrefab());
        Menus.Add(MenuSkillsHelpPrefab());
        _menuSkillsIPhone = MenuSkillsIPhonePrefab();
    }

    #region Purchase

    /// <summary>
    /// The planet store (MenuPurchase): a card per planet to buy, the unlock-all and back buttons,
    /// a header, the per-language sale labels and the shaking screenshot.
    /// </summary>
    private static GameObject MenuPurchasePrefab()
    {
        GameObject menu = Build.Prefab("MenuPurchase");
        Build.Add<MenuPurchase>(menu,
            "HeaderTextPrefab", Build.Text("PurchaseHeader", 7100, FontType.Big),
            "HeaderPosition", new Vector3(512f, 700f, 0f),
            "BackButtonPrefab", Build.Button<MenupurchaseButtonBack>("PurchaseBack", 106, 160f, 50f),
            "BackButtonPosition", new Vector3(120f, 60f, 0f),
            "UnlockAllButtonPrefab", Build.Button<MenuPurchaseButtonUnlockAll>("PurchaseUnlockAll", 7102, 260f, 60f),
            "UnlockAllButtonPosition", new Vector2(512f, 130f),
            "PlanetStatuses", new List<PlanetStatusObject>
            {
                MenusPlanetStatus("PlanetStatusRed", PlanetType.Planet2Red, StoreProducts.RedPlanet, 7103, new Vector3(200f, 420f, 0f)),
                MenusPlanetStatus("PlanetStatusBrown", PlanetType.Planet3Brown, StoreProducts.BrownPlanet, 7104, new Vector3(512f, 420f, 0f)),
                MenusPlanetStatus("PlanetStatusBlack", PlanetType.Planet4Black, StoreProducts.BlackPlanet, 7105, new Vector3(824f, 420f, 0f))
            });

        // The sale label drawn in each language; the one of another language removes itself.
        foreach (Lang language in new[] { Lang.EN, Lang.RU })
        {
            GameObject label = Build.Child(menu, "SaleLabel" + language, 860f, 680f);
            Build.Add<Renderer>(label);
            Build.Add<PurchaseLabelHider>(label, "LabelLanguage", language);
        }

        GameObject screenshot = Build.Child(menu, "Screenshots", 512f, 260f);
        Build.Add<Animation>(screenshot);
        Build.Add<PurchaseScreenshotsShakerAnimation>(screenshot, "_startTime", 1f);
        return menu;
    }

    /// <summary>
    /// A planet's card (MenuPurchasePlanetStatus): its name and picture, and either the buy and
    /// free-unlock buttons or the unlocked label.
    /// </summary>
    private static PlanetStatusObject MenusPlanetStatus(string name, PlanetType planet, StoreProducts product, int nameStringId, Vector3 position)
    {
        GameObject card = Build.Prefab(name);
        Build.Add<MenuPurchasePlanetStatus>(card,
            "PlanetToBuy", planet,
            "ProductToBuy", product,
            "PlanetSpritePrefab", Build.Image(name + "Planet", 160f, 160f),
            "LockedPlanetSpritePosition", new Vector3(0f, 70f, 0f),
            "UnlockedPlanetSpritePosition", new Vector3(0f, 40f, 0f),
            "HeaderTextPrefab", Build.Text(name + "Name", nameStringId, FontType.Big),
            "HeaderTextPosition", new Vector3(0f, 190f, 0f),
            "UnlockedTextPrefab", Build.Text("PlanetStatusUnlocked", 7106, FontType.Big),
            "UnlockedTextPosition", new Vector3(0f, -100f, 0f),
            "UnlockedTextBackgroundPrefab", Build.Image("PlanetStatusUnlockedBackground", 200f, 50f),
            "UnlockedTextBackgroundPosition", new Vector3(0f, -100f, 0f),
            "BuyButtonPrefab", Build.Button<PlanetStatusBuyButton>("PlanetStatusBuy", 7107, 200f, 50f),
            "BuyButtonPosition", new Vector3(0f, -80f, 0f),
            "OfferButtonPrefab", Build.Button<PlanetStatusUnlockButton>("PlanetStatusFree", 7108, 200f, 50f),
            "OfferButtonPosition", new Vector3(0f, -145f, 0f));

        PlanetStatusObject status = new PlanetStatusObject();
        status.PlanetStatusPrefab = card;
        status.Position = position;
        return status;
    }

    /// <summary>
    /// The one-planet offer (MenuPurchasePopup): the planet's picture and the buy, free and back
    /// trigger buttons, made under its "Container" child at the positions of their prefabs, and the
    /// menu's own yes and no buttons below them.
    /// </summary>
    private static GameObject MenuPurchasePopupPrefab()
    {
        GameObject menu = Build.Prefab("MenuPurchasePopup");
        Transform container = Build.Child(menu, "Container", 512f, 384f).transform;
        Build.Add<MenuPurchasePopup>(menu,
            "IsBlockingMenu", true,
            "Container", container,
            "PurchaseButtonPrefab", MenusPlaced<TriggerButton>(Build.Button<TriggerButton>("PopupBuy", 7107, 200f, 50f), -220f, -150f),
            "FreeButtonPrefab", MenusPlaced<TriggerButton>(Build.Button<TriggerButton>("PopupFree", 7108, 200f, 50f), 0f, -150f),
            "BackButtonPrefab", MenusPlaced<TriggerButton>(Build.Button<TriggerButton>("PopupBack", 106, 200f, 50f), 220f, -150f),
            "Planet01ImagePrefab", MenusPlaced<ImageObject>(Build.Image("PopupAllPlanets", 300f, 200f), 0f, 60f),
            "Planet02ImagePrefab", MenusPlaced<ImageObject>(Build.Image("PopupRedPlanet", 200f, 200f), 0f, 60f),
            "Planet03ImagePrefab", MenusPlaced<ImageObject>(Build.Image("PopupBrownPlanet", 200f, 200f), 0f, 60f),
            "Planet04ImagePrefab", MenusPlaced<ImageObject>(Build.Image("PopupBlackPlanet", 200f, 200f), 0f, 60f),
            "ButtonPrefabs", new[] { Build.Button<ButtonPurchaseYes>("PopupYes", -1, 120f, 50f), Build.Button<ButtonPurchaseNo>("PopupNo", -1, 120f, 50f) },
            "ButtonPositions", new[] { new Vector2(412f, 160f), new Vector2(612f, 160f) });
        return menu;
    }

    /// <summary>
    /// The notice of newly unlocked content: a text and an OK button (ButtonContentOk); while it is
    /// up the planets and back buttons ignore taps.
    /// </summary>
    private static GameObject MenuContentUnlockedPrefab()
    {
        GameObject menu = Build.Prefab("MenuContentUnlocked");
        Build.Add<MenuBase>(menu,
            "IsBlockingMenu", true,
            "LabelPrefabs", new[] { Build.Text("ContentUnlockedText", 7125, FontType.Big) },
            "LabelPositions", new[] { new Vector2(512f, 430f) },
            "ButtonPrefabs", new[] { Build.Button<ButtonContentOk>("ContentUnlockedOk", 27, 160f, 50f) },
            "ButtonPositions", new[] { new Vector2(512f, 320f) });
        return menu;
    }

    #endregion

    #region Options

    /// <summary>
    /// The options (MainMenuOptions): a robot hand holding the sound, graphics, language, game slots
    /// and credits buttons and OK, back to the main menu.
    /// </summary>
    private static GameObject OptionsMainPrefab()
    {
        GameObject content;
        GameObject hand = MenusHand<FadeableContainerComponent>("OptionsMainHand", new Vector2(400f, 440f), out content);
        Build.ChildText(content, "OptionsHeader", 0f, 185f, 101, FontType.Big);
        Build.ChildButton<ButtonSounds>(content, "OptionsSound", 0f, 125f, 7112, 260f, 46f);
        Build.ChildButton<ButtonGraphics>(content, "OptionsGraphics", 0f, 70f, 7113, 260f, 46f);
        Build.ChildButton<ButtonLanguage>(content, "OptionsLanguage", 0f, 15f, 7114, 260f, 46f);
        Build.ChildButton<ButtonSlots>(content, "OptionsGameSlots", 0f, -40f, 115, 260f, 46f);
        Build.ChildButton<ButtonShowMenu>(content, "OptionsCredits", 0f, -95f, 7115, 260f, 46f, "menu", "MenuCredits");
        Build.ChildButton<OptionsMainButtonOk>(content, "OptionsOk", 0f, -165f, 27, 160f, 46f);
        return MenusHandMenu<MainMenuOptions>("OptionsMain", hand);
    }

    /// <summary>
    /// The sound options (MenuOptions): a robot hand whose content (SoundHandContent) holds the
    /// effects and music volume blocks (OptionsBlock with two SoundBlocks) and OK.
    /// </summary>
    private static GameObject OptionsSoundPrefab()
    {
        GameObject soundBlock = Build.Prefab("SoundBlock");
        Build.Add<SoundBlock>(soundBlock,
            "ShowPercentage", true,
            "ButtonMute", Build.Button<ButtonSound>("SoundMute", -1, 60f, 50f, "ButtonType", ButtonSound.ButtonSoundType.Mute),
            "ButtonReduce", Build.Button<ButtonSound>("SoundReduce", -1, 60f, 50f, "ButtonType", ButtonSound.ButtonSoundType.Reduce),
            "ButtonIncrese", Build.Button<ButtonSound>("SoundIncrease", -1, 60f, 50f, "ButtonType", ButtonSound.ButtonSoundType.Increse),
            "ButtonLampMute", Build.Button<ButtonLampSound>("SoundLampMute", -1, 26f, 40f, "Index", 0),
            "ButtonLampSound", Build.Button<ButtonLampSound>("SoundLamp", -1, 26f, 40f),
            "TextBoxSoundBlockName", Build.Text("TextBoxSoundBlockName", -1, FontType.Big),
            // ButtonLampSound finds this text box by its name.
            "TextBoxCurrentSoundValue", Build.Text("TextBoxCurrentSoundValue", -1, FontType.Small),
            "BackgroundSoundWindow", MenusImageBlock("SoundBlockBackground"));

        GameObject optionsBlock = Build.Prefab("OptionsBlock");
        Build.Add<OptionsBlock>(optionsBlock, "SoundBlockObject", soundBlock, "ShowBackground", false);

        GameObject content;
        GameObject hand = MenusHand<SoundHandContent>("OptionsSoundHand", new Vector2(660f, 440f), out content,
            "_soundBlockPrefab", optionsBlock,
            "_soundOffset", new Vector2(0f, 20f));
        Build.ChildButton<ButtonOptionsOk>(content, "SoundOk", 0f, -190f, 27, 160f, 40f);
        return MenusHandMenu<MenuOptions>("OptionsSound", hand);
    }

    /// <summary>
    /// The graphics options: a robot hand with the auto, high and normal quality buttons and back
    /// (which also takes Escape).
    /// </summary>
    private static GameObject OptionsGraphicsPrefab()
    {
        GameObject content;
        GameObject hand = MenusHand<FadeableContainerComponent>("OptionsGraphicsHand", new Vector2(400f, 330f), out content);
        Build.ChildText(content, "GraphicsHeader", 0f, 130f, 7113, FontType.Big);
        Build.ChildButton<OptionsGraphicsAuto>(content, "GraphicsAuto", 0f, 70f, 7116, 260f, 46f);
        Build.ChildButton<OptionsGraphicsHigh>(content, "GraphicsHigh", 0f, 15f, 7117, 260f, 46f);
        Build.ChildButton<OptionsGraphicsNormal>(content, "GraphicsNormal", 0f, -40f, 7118, 260f, 46f);
        Build.ChildButton<OptionsGraphicsBack>(content, "GraphicsBack", 0f, -110f, 106, 160f, 46f);
        return MenusHandMenu<MenuCleanRobotHand>("OptionsGraphics", hand);
    }

    /// <summary>The language options (OptionsLanguage): a robot hand with a button per language and OK.</summary>
    private static GameObject OptionsLanguagePrefab()
    {
        GameObject content;
        GameObject hand = MenusHand<FadeableContainerComponent>("OptionsLanguageHand", new Vector2(400f, 280f), out content);
        Build.ChildText(content, "LanguageHeader", 0f, 105f, 7114, FontType.Big);
        Build.ChildButton<ButtonLang>(content, "LanguageEnglish", 0f, 45f, 7119, 260f, 46f, "_language", Lang.EN);
        Build.ChildButton<ButtonLang>(content, "LanguageRussian", 0f, -10f, 7120, 260f, 46f, "_language", Lang.RU);
        Build.ChildButton<ButtonLanguageOk>(content, "LanguageOk", 0f, -85f, 27, 160f, 46f);
        return MenusHandMenu<OptionsLanguage>("OptionsLanguage", hand);
    }

    /// <summary>
    /// The credits (MenuCredits): the scrolling credits texts and logos, the screen noise (which
    /// RandomPositionOffset puts at a random offset of up to 12 units each time it shows) and frame,
    /// the scanline child "Line", a back button (ButtonBackToMainMenu, first: the menu wakes it
    /// itself) and above it the link to the developer's site (ButtonOpenUrl).
    /// </summary>
    private static GameObject MenuCreditsPrefab()
    {
        GameObject menu = Build.Prefab("MenuCredits");
        Build.Add<MenuCredits>(menu,
            "animateAppear", false,
            "screenNoisePrefab", CreditsNoise(),
            "screenFramePrefab", Build.Image("CreditsFrame", 1024f, 768f),
            "creditsPrefab", Build.Text("CreditsText", 7122, FontType.Small),
            "creditsTitlePrefab", Build.Text("CreditsTitle", 7123, FontType.Big),
            "publisherTitlePrefab", Build.Text("CreditsThanks", 7124, FontType.Big),
            "totalDefenceImagePrefab", Build.Image("CreditsLogoGame", 400f, 150f),
            "lansaRixImagePrefab", Build.Image("CreditsLogoDeveloper", 200f, 100f),
            "renbeMexImagePrefab", Build.Image("CreditsLogoPartner", 200f, 100f),
            "ButtonPrefabs", new[] { Build.Button<ButtonBackToMainMenu>("CreditsBack", 106, 160f, 50f), Build.Button<ButtonOpenUrl>("CreditsLink", -1, 200f, 50f) },
            // Relative to the menu, which centres itself on the screen when shown.
            "ButtonPositions", new[] { new Vector2(0f, -330f), new Vector2(0f, -270f) });
        Build.Add<Renderer>(Build.Child(menu, "Line"));
        return menu;
    }

    /// <summary>The credits' screen noise, put at a random offset (RandomPositionOffset) each time it wakes.</summary>
    private static GameObject CreditsNoise()
    {
        GameObject noise = Build.Image("CreditsNoise", 1024f, 768f);
        Build.Add<RandomPositionOffset>(noise, "translateScale", new Vector3(12f, 12f, 0f));
        return noise;
    }

    #endregion

    #region Skills

    /// <summary>
    /// The skills (MenuSkills): a robot hand holding the skills content (MenusSkillsContent), Done
    /// being ButtonSkillsDone.
    /// </summary>
    private static GameObject MenuSkillsPrefab()
    {
        GameObject content;
        GameObject hand = MenusHand<FadeableContainerComponent>("MenuSkillsHand", new Vector2(700f, 720f), out content);
        MenusSkillsContent<ButtonSkillsDone>(content);
        return MenusHandMenu<MenuSkills>("MenuSkills", hand);
    }

    /// <summary>
    /// The skills of the iPhone layout (MenuSkillsIPhone, also named "MenuSkills"): no hand; the
    /// menu wakes the same content, Done being ButtonSkillsIPhone, at (695, 525) and shrinks itself
    /// to 0.77. Like a hand menu it stands still but its hide lasts past the content's one-second
    /// fade, after which the menu gives the content back.
    /// </summary>
    private static GameObject MenuSkillsIPhonePrefab()
    {
        GameObject content = Build.Prefab("MenuSkillsIPhoneContent");
        Build.Add<FadeableContainerComponent>(content);
        MenusSkillsContent<ButtonSkillsIPhone>(content);
        GameObject menu = Build.Prefab("MenuSkills");
        Build.Add<MenuSkillsIPhone>(menu,
            "_menuSkillsContentPrefab", content,
            "InitialPosition", new Vector3(0f, 0f, 1f),
            "FinalOnscreenPosition", Vector3.zero,
            "AnimationTime", MenusHandRetractTime);
        return menu;
    }

    /// <summary>
    /// The skills content: the skills grid (SkillsBlock: a SkillBlock tile per priority and target),
    /// the skill-points caption and counter, and Done (a TDone), Cancel and Help.
    /// </summary>
    private static void MenusSkillsContent<TDone>(GameObject content) where TDone : ButtonBase
    {
        GameObject lamp = Build.Button<ButtonLampSkill>("SkillLamp", -1, 20f, 16f);
        GameObject tile = Build.Prefab("SkillBlock");
        Build.Add<SkillBlock>(tile,
            "ArrowText", Build.Image("SkillComboArrow", 24f, 24f),
            "ArrowPosition", new Vector3(MenusSkillTileSize / 2f + MenusSkillTileGap / 2f, 0f, 0f),
            "ImagePrefab", Build.Image("SkillImage", 96f, 96f),
            "BackgroundPrefab", Build.Image("SkillBackground", MenusSkillTileSize, MenusSkillTileSize),
            "BackgroundSize", new Vector3(MenusSkillTileSize, MenusSkillTileSize, 0f),
            // The combo tile is the last of its three: its background spans them, centred on the middle one.
            "SkillOffset", new Vector2(-(MenusSkillTileSize + MenusSkillTileGap), 0f),
            "ButtonSkillUp", Build.Button<ButtonSkills>("SkillUp", -1, 40f, 40f, "buttonSkillType", ButtonSkillType.Up),
            "ButtonSkillDown", Build.Button<ButtonSkills>("SkillDown", -1, 40f, 40f, "buttonSkillType", ButtonSkillType.Down),
            "ButtonLampSkills", new[] { lamp, lamp, lamp },
            "ButtonShowDescr", Build.Button<ShowDescr>("SkillDescription", -1, 72f, 72f));

        GameObject digit = Build.Prefab("SkillPointsDigit");
        Build.Add<AnimatedDigit>(digit,
            "UvCoordinates", new Rect(0f, 0f, 24f, 32f),
            "FramesCount", 10,
            "intermediateFramesThreshold", 1,
            "FramesChangeInterval", 0.05f,
            "AnimationCycles", 6);

        GameObject caption = Build.Child(content, "SkillPointsCaption", -80f, 300f);
        Build.Add<SkillDescrTextBox>(caption, "StringID", 7140, "TextFont", FontType.Big, "AnchorOffset", Vector2.zero);
        Build.Add<MenuSkillsCounter>(Build.Child(content, "SkillPointsCounter", 80f, 300f),
            "DigitsAnimatedGameObjects", new[] { digit, digit });
        // Tile (target m, priority j) sits at (-270 + 135 m, 183 - 135 j): the grid is centred on the content.
        Build.Add<SkillsBlock>(Build.Child(content, "Skills"),
            "SkillBlockObject", tile,
            "_skillBlockSpacing", new Vector3(MenusSkillTileGap, MenusSkillTileGap, 0f),
            "_initialXoffset", -2f * (MenusSkillTileSize + MenusSkillTileGap) - MenusSkillTileGap,
            "_initialYoffset", 183f + MenusSkillTileGap);
        Build.ChildButton<TDone>(content, "SkillsDone", -160f, -325f, 7141, 140f, 44f);
        Build.ChildButton<ButtonSkillsCancel>(content, "SkillsCancel", 0f, -325f, 58, 140f, 44f);
        Build.ChildButton<ButtonOk>(content, "SkillsHelp", 160f, -325f, 7142, 140f, 44f);
    }

    /// <summary>
    /// The skills help (MenuSkillsHelp), over the skills menu: its title, the help text and OK
    /// (ButtonContentOk), made each time it wakes.
    /// </summary>
    private static GameObject MenuSkillsHelpPrefab()
    {
        GameObject menu = Build.Prefab("MenuSkillsHelp");
        Build.Add<MenuSkillsHelp>(menu,
            "IsBlockingMenu", true,
            "commonPrefabs", new[]
            {
                Build.Image("SkillsHelpBackground", 600f, 360f),
                Build.Text("SkillsHelpTitle", Const.StringIdSkillsHelp, FontType.Big),
                Build.Text("SkillsHelpText", 7143, FontType.Small),
                Build.Button<ButtonContentOk>("SkillsHelpOk", 27, 160f, 50f)
            },
            "commonPositions", new[] { new Vector2(512f, 400f), new Vector2(512f, 530f), new Vector2(512f, 420f), new Vector2(512f, 270f) });
        return menu;
    }

    #endregion

    #region Small factories

    /// <summary>A nine-part image prefab (ImageBlock); its user sets its size before waking it.</summary>
    private static GameObject MenusImageBlock(string name)
    {
        GameObject prefab = Build.Prefab(name);
        Build.Add<ImageBlock>(prefab);
        return prefab;
    }

    /// <summary>Places a prefab's root (for code that wakes it at its prefab's position) and gives its component.</summary>
    private static T MenusPlaced<T>(GameObject prefab, float x, float y) where T : Component
    {
        prefab.transform.position = new Vector3(x, y, 0f);
        return prefab.GetComponent<T>();
    }

    /// <summary>
    /// A robot hand prefab as RobotHand expects it: the arm (RobotHandMovingPart) coming from the
    /// left edge at MenusHandY, the frame (RobotHandContentHolderPart) and the content, a
    /// FadeableContainerComponent of type T. The content starts where the hand puts it once out:
    /// right of the arm's socket by half the content width less 8 (the frame's own offsets).
    /// </summary>
    private static GameObject MenusHand<T>(string name, Vector2 contentSize, out GameObject content, params object[] contentFields) where T : FadeableContainerComponent
    {
        GameObject hand = Build.Prefab(name);
        Build.Add<RobotHand>(hand, "ContentSize", contentSize, "IsLeft", true);
        Build.Add<RobotHandMovingPart>(Build.Child(hand, "MovingPart", 0f, MenusHandY),
            "_movingPartImagePrefab", _menusHandArm,
            "_gearImagePrefab", _menusHandGear);
        Build.Add<RobotHandContentHolderPart>(Build.Child(hand, "ContentHolder", MenusHandArmWidth / 2f, MenusHandY),
            "_resizableVerticalImagePrefab", _menusHandVertical,
            "_resizableHorizontalImagePrefab", _menusHandHorizontal,
            "_nearImagePrefab", _menusHandNear,
            "_farImagePrefab", _menusHandFar,
            "_contentBackgroundImagePrefab", _menusHandBackground);
        content = Build.Child(hand, "Content", MenusHandArmWidth / 2f + contentSize.x / 2f - 8f, MenusHandY);
        Build.Add<T>(content, contentFields);
        return hand;
    }

    /// <summary>
    /// A menu (a MenuCleanRobotHand) that wakes the hand. Its start position differs from its
    /// place in depth only: it does not move, but its hide lasts until the hand is back.
    /// </summary>
    private static GameObject MenusHandMenu<T>(string name, GameObject hand) where T : MenuCleanRobotHand
    {
        GameObject menu = Build.Prefab(name);
        Build.Add<T>(menu,
            "_robotHandPrefab", hand,
            "InitialPosition", new Vector3(0f, 0f, 1f),
            "FinalOnscreenPosition", Vector3.zero,
            "AnimationTime", MenusHandRetractTime);
        return menu;
    }

    #endregion
}
