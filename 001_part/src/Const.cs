/*
 * Holds the game's static configuration: a fixed 1024x768 reference layout, screen values derived
 * from the real aspect ratio, localized string ids, a color palette, debug switches, platform
 * service identifiers and per-planet mission tables. Most members are static readonly fields set
 * once when the class is first used. The screen properties read Screen.width and Screen.height on
 * every access, so they follow resolution changes. ScreenWidthDelta also reads
 * Main.IsIphoneVersion at each call. A few helpers at the end map a color enum to the palette,
 * rescale a transform hierarchy and wait in real time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Const
{
    public static readonly string AndroidEmailToSend = "totaldefense@publisher.example";
    public static readonly string AndroidBundleVersion = "1.0";
    public static readonly AndroidPaymentOptions AndroidPaymentOptions = AndroidPaymentOptions.GooglePlay;

    /// <summary>
    /// Reference layout size. The layout math below keeps the height at 768 and lets the width vary
    /// with the device's aspect ratio.
    /// </summary>
    public static readonly float ScreenWidth = 1024f;
    public static readonly float ScreenHeight = 768f;
    /// <summary>
    /// Wider reference width that ScreenWidthDelta uses in place of ScreenWidth when
    /// Main.IsIphoneVersion is true.
    /// </summary>
    public static readonly float iPhoneNormalizedWidth = 1152f;
    public static readonly float DefaultIPhoneScale = .77f;

    public static readonly Vector2 ScreenSize = new Vector2(ScreenWidth, ScreenHeight);
    /// <summary>
    /// Reciprocals let callers convert by multiplying instead of dividing, e.g. x * (1/1024) maps
    /// 0..1024 onto 0..1.
    /// </summary>
    public static readonly Vector2 ScreenSizeInversed = new Vector2(1f/ScreenWidth, 1f/ScreenHeight);
    public static float ScreenWidthNormalized
    {
        get
        {
            // Gives the width the screen would have if scaled so its height equals 768, keeping
            // the aspect ratio. For 1920x1080 this is 1920*768/1080 ≈ 1365.3, and for 2048x1536 it
            // is exactly 1024. Because the arithmetic is float, a zero Screen.height yields
            // infinity or NaN rather than an exception.
            return (Screen.width*ScreenHeight)/Screen.height;
        }
    }
    public static float ScreenZeroWidthNormalized
    {
        get
        {
            // Positive when the screen is narrower than 4:3 and negative when it is wider; for
            // 16:9 it is 1024 - 1365.3 ≈ -341.3.
            return ScreenWidth - ScreenWidthNormalized;
        }
    }

    /// <summary>
    /// Recomputed on every read, like the width it is built from.
    /// </summary>
    public static Vector2 ScreenSizeNormalized
    {
        get
        {
            return new Vector2(ScreenWidthNormalized, ScreenHeight);
        }
    }

    public static float ScreenWidthDelta
    {
        get
        {
            // Gives the margin on each side when a layout of the reference width is centered. For
            // 16:9 it is (1365.3 - 1024)/2 ≈ 170.7 normally, or (1365.3 - 1152)/2 ≈ 106.7 when
            // Main.IsIphoneVersion is true.
            return (ScreenWidthNormalized - (Main.IsIphoneVersion ? iPhoneNormalizedWidth : ScreenWidth))/2;
        }
    }


    public static float ScreenWidthDeltaIPad
    {
        get
        {
            // Same formula as ScreenWidthDelta, but always measured against 1024 whatever
            // Main.IsIphoneVersion says.
            return (ScreenWidthNormalized - ScreenWidth) / 2;
        }
    }

    ///<summary>
    ///Время, через которое строительство турелей в меню становится доступным
    ///</summary>
    public static readonly float InitialMenuBuildTurretDelay = 60f;
    ///<summary>
    ///Время, через которое строительство каждой следующий турели становится доступным
    ///</summary>
    public static readonly float AdditionalMenuBuildTurretDelay = 3f;
    
    /// <summary>
    /// Identifiers of entries in the game's localized string table. Only the numbers are fixed
    /// here; the text lives in that table.
    /// </summary>
    public static readonly int StringIdMissionPattern = 352;
    public static readonly int StringIdCurrentPlanetUnlock = 355;
    public static readonly int StringIdNextPlanetUnlock = 356;
    public static readonly int StringIdPlay = 19;
    public static readonly int StringIdSelect = 359;
    public static readonly int StringIdX2 = 361;
    public static readonly int StringIdX1 = 362;
    public static readonly int StringIdSelectPlanet = 363;
    public static readonly int StringIdSelectMission = 364;
    public static readonly int StringIdUnknownDifficulty = 2403;
    public static readonly int StringIdMissionHint = 3000;
    public static readonly int StringIdGameHint = 3100;
    public static readonly int StringIdMisionTargetTemplate = 794;
    public static readonly int StringIdUnlimitedWaves = 793;
    public static readonly int StringIdWaveInfo = 799;
    public static readonly int StringIdEnemyFactoryInfo = 790;
    public static readonly int StringIdMoneyCollectedInfo = 789;
    public static readonly int StringIdFeedLoserPartial = 791;
    public static readonly int StringIdFeedLoserFull = 792;
    public static readonly int StringIdSkillsHelp = 4000;
    /// <summary>
    /// Integer game-balance values that other code reads; nothing in this class changes them.
    /// </summary>
    public static readonly int HammersPurchaseCount = 3;
    public static readonly int SkillpointsPurchaseCount = 3;
    public static readonly int SkillpointsPerMision = 3;
    public static readonly int InitialRestoreGateCounter = 2;
    public static readonly int PurchaseRestoreGateCount = 3;
    public static readonly int LifesTresholdBeforePause = 5;

    /// <summary>
    /// Channel values are written on a 0..255 scale and divided by 255 into Unity's 0..1 range,
    /// e.g. 234/255 ≈ 0.918. The three-argument Color constructor sets alpha to 1.
    /// </summary>
    public static readonly Color yellow = new Color(255/255f, 199/255f, 28/255f);
    public static readonly Color red = new Color(234/255f, 77/255f, 0);
    public static readonly Color blue = new Color(74/255f, 156/255f, 171/255f);
    public static readonly Color green = new Color(122/255f, 192/255f, 0);
    public static readonly Color meadow = new Color(250/255f, 220/255f, 90/255f);
    public static readonly int PersistCapacity = 950;

    public static readonly string DonateKey = "Donated_";
    public static readonly string RestorationKey = "RestorationShow_";

    /// <summary>
    /// With every Debug* switch and DownloadXmlSettings below set to false, no debug path is
    /// enabled by these fields.
    /// </summary>
    public static readonly BuildType Build = BuildType.IPad;
    ///<summary>
    ///Переключение отладки для cracked iPhone версии
    ///</summary>
    public static readonly bool DebugIPhoneVersion = false;
    ///<summary>
    ///Переключение отладки для Lite версии приложения
    ///</summary>
    public static readonly bool DebugLiteVersion = false;
    ///<summary>
    ///Переключение отладки для Открытой версии приложения
    ///</summary>
    public static readonly bool DebugPaidVersion = false;
    ///<summary>
    ///Переключение отладки для купленной версии приложения
    ///</summary>
    public static readonly bool DebugPurchased = false;
    ///<summary>
    ///Все турели прокачанны до максимума без затрат скил поинтов
    ///</summary>
    public static readonly bool DebugMaxWave = false;
    ///<summary>
    ///Ставит бесконечное количество жизней и денег
    ///</summary>
    public static readonly bool DebugUnlimitedStars = false;
    ///<summary>
    ///Загружать конфиги с сервера
    ///</summary>
    public static readonly bool DownloadXmlSettings = false;
    ///<summary>
    ///Отключает все звуки в игре
    ///</summary>
    public static readonly bool DebugDisableSound = false;
    ///<summary>
    ///Отключает автоматическое сохранение при уходе из приложения
    ///</summary>
    public static readonly bool DebugDisableSaveOnApplicationFocusLost = false;

    public static readonly float WAVEMAP_RECALC_PERIOD = 1.0f;
    /// <summary>
    /// A large finite number rather than float.MaxValue, so arithmetic with it stays finite.
    /// </summary>
    public static readonly float MAX_FLOAT = 999999;
    public static readonly float GarbageCollectorInterval = 3f;
    public static readonly float HalfCell = 0.5f;

    /// <summary>
    /// Maps each of 21 achievement enum values to its platform identifier string. The strings are
    /// looked up, not built from the enum names, so renaming an enum member leaves the identifier
    /// unchanged. Indexing with a value that is not listed throws KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<AchievementType, string> IOSAchievements = new Dictionary<AchievementType, string>{
        {AchievementType.GreenPlanetCompleted, "grp.GreenPlanetCompleted"},  
        {AchievementType.RedPlanetCompleted, "grp.RedPlanetCompleted"},   
        {AchievementType.BrownPlanetCompleted, "grp.BrownPlanetCompleted"},  
        {AchievementType.GreenPlanetCompletedGold, "grp.GreenPlanetCompletedGold"},   
        {AchievementType.RedPlanetCompletedGold, "grp.RedPlanetCompletedGold"},   
        {AchievementType.BrownPlanetCompletedGold, "grp.BrownPlanetCompletedGold"},
        {AchievementType.BlackPlanetFailed, "grp.BlackPlanetFailed"},
        {AchievementType.BlackPlanetCompletedGold, "grp.BlackPlanetCompletedGold"},
        {AchievementType.MaxBaseRadarSkill, "grp.MaxBaseRadarSkill"},
        {AchievementType.MaxSkillBranch, "grp.MaxTurretSkillBranch"},
        {AchievementType.TrikeKilled, "grp.TrikesKilled"},
        {AchievementType.BuggyKilled, "grp.BuggiesKilled"},
        {AchievementType.BMPKilled, "grp.IFVsKilled"},
        {AchievementType.TransporterKilled, "grp.TransportersKilled"},
        {AchievementType.TankKilled, "grp.TanksKilled"},
        {AchievementType.HoverKilled, "grp.AmphibiansKilled"},
        {AchievementType.KateKilled, "grp.ArtilleryKilled"},
        {AchievementType.MaxRankKilled, "grp.MaxRankedTankKilled"},
        {AchievementType.AllTowers, "grp.AllTowers"},
        {AchievementType.MissionMoney, "grp.MissionMoney"},
        {AchievementType.MissionTime, "grp.MissionTime"}
    };

    /// <summary>
    /// Same lookup scheme for the five leaderboards: one per planet color plus a total.
    /// </summary>
    public static readonly Dictionary<LeaderBoardType, string> IOSLeaderboards = new Dictionary<LeaderBoardType, string>{
        {LeaderBoardType.black, "grp.black"},  
        {LeaderBoardType.brown, "grp.brown"},   
        {LeaderBoardType.green, "grp.green"},   
        {LeaderBoardType.red, "grp.red"},      
        {LeaderBoardType.total, "grp.total"}
    };

    ///<summary>
    ///Количество миссий доступных без покупки
    ///</summary>
    public static readonly int MissionQuantity = 6;
    ///<summary>
    ///Количество бесплатных миссий из для каждой планеты
    ///</summary>
    public static readonly int freeMissions = 3;
    ///<summary>
    ///Список сцен, доступных без покупки для всех планет
    ///</summary>
    public static List<string> freeMisssionsNames = new List<string>{ 
                        "MainMenu", 
                        "Map01Green", 
                        "Map02Green", 
                        "Map03Green"};
    ///<summary>
    ///Список планет, доступных без покупки
    ///</summary>
    public static List<PlanetType> freePlanets = new List<PlanetType>{PlanetType.Planet1Green};



    public static readonly string ScreenshotName = "screenshot.png";
    public static readonly string MoVendAppId = "YOUR_MOVEND_APP_ID";
    public static readonly string MoVendApiKey = "YOUR_MOVEND_API_KEY";
    public static readonly string GooglePlayPublicKey = 
        "YOUR_GOOGLE_PLAY_PUBLIC_KEY";


    /// <summary>
    /// Decided on every read: Android gets one value, and every other platform (iOS, the editor,
    /// desktop) gets the other.
    /// </summary>
    public static string FacebookAppId
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return "YOUR_FACEBOOK_APP_ID_ANDROID";
            }
            return "YOUR_FACEBOOK_APP_ID_IOS";
        }
    }

    /// <summary>
    /// Same Android-versus-other split as FacebookAppId.
    /// </summary>
    public static string FacebookAppSecret
    {
        get
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                return "YOUR_FACEBOOK_APP_SECRET_ANDROID";
            }
            return "YOUR_FACEBOOK_APP_SECRET_IOS";
        }
    }

    public static string LinkToReview
    {
        get
        {
            // Android gets a store URI with the market scheme, and every other platform gets the
            // web review page.
            return Application.platform != RuntimePlatform.Android
                ? "https://userpub.itunes.apple.com/WebObjects/MZUserPublishing.woa/wa/addUserReview?id=YOUR_APP_STORE_ID&type=ExampleStudio"
                : "market://details?id=com.example.totaldefense3d";
        }
    }

    public static readonly string MainDownloadLink = "http://links.example/download";
    public static readonly string ScreenshotDownloadLink = "http://links.example/screenshot";
    public static readonly string GameLogoUrl = "http://www.studio.example/images/totaldefense/iconfb.png";
    public static readonly string LansarixUrl = "http://www.studio.example";
    public static string ImageLink
    {
        get
        {
            return
                "http://platform.ak.fbcdn.net/www/app_full_proxy.php?app=YOUR_FACEBOOK_APP_ID_IOS&v=1&size=z&cksum=YOUR_CHECKSUM&src=http%3A%2F%2Fwww.studio.example%2Fimages%2Ftotaldefense%2Ficonfb.png";
        }
    }
    public static readonly int skillCost = 1;
    /// <summary>
    /// Skill block indices 5 and 6, held in a list that callers test against.
    /// </summary>
    public static readonly List<int> skippedSkillBlockIndeces = new List<int>() {5, 6};
    public static readonly string TwitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
    public static readonly string TwitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";

    public static readonly string TwiLansarixPageLink = "https://twitter.com/examplestudio";
    public static readonly string TwiLansarixReadPageLink = "https://twitter.com/intent/follow?screen_name=examplestudio";
    public static readonly string FbLansarixPageLink = "http://www.facebook.com/ExampleStudio";

    public static readonly string GoogleAnalyticsId = "YOUR_GOOGLE_ANALYTICS_ID";
    public static string FlurryId
    {
        get
        {
            return "YOUR_FLURRY_ID";
        }
    }

    public static string FacebookAndroidLink
    {
        get
        {
            return "https://www.facebook.com/TotalDefense3D";
        }
    }
    public static readonly string FacebookLansarixPageId = "YOUR_FACEBOOK_PAGE_ID";

    /// <summary>
    /// Built once during type initialization. FacebookAppId is therefore evaluated a single time
    /// then, not on each read. string.Format replaces only {0}; the other app-id occurrences inside
    /// the URL are literal text.
    /// </summary>
    public static readonly string FacebookLogin = string.Format("http://m.facebook.com/login.php?app_id={0}&sdk=ios&cancel=fbYOUR_FACEBOOK_APP_ID_IOS%3A%2F%2Fauthorize%2F%3Ferror_reason%3Duser_denied%26error%3Daccess_denied%26error_description%3DThe%2Buser%2Bdenied%2Byour%2Brequest.&fbconnect=1&next=https%3A%2F%2Fwww.facebook.com%2Fdialog%2Fpermissions.request%3F_path%3Dpermissions.request%26app_id%3DYOUR_FACEBOOK_APP_ID_IOS%26redirect_uri%3DfbYOUR_FACEBOOK_APP_ID_IOS%253A%252F%252Fauthorize%26sdk%3Dios%26display%3Dtouch%26type%3Duser_agent%26fbconnect%3D1%26perms%3Dpublish_stream%26sso%3Diphone-safari%26from_login%3D1&rcount=1&_rdr", FacebookAppId);
    public static string FacebookImageLink
    {
        get
        {
            return "http://promo.example/promo/fb_share_icon.jpg";
        }
    }
    public static readonly string PlayHavenAppToken = "YOUR_PLAYHAVEN_APP_TOKEN";
    public static readonly string PlayHavenSecret = "YOUR_PLAYHAVEN_SECRET";

    /// <summary>
    /// Same scene name as the first entry of freeMisssionsNames.
    /// </summary>
    public static readonly string menuSceneName = "MainMenu";
    /// <summary>
    /// Maps each mission target type to a string id; the four ids run consecutively from 795 to
    /// 798.
    /// </summary>
    public static readonly Dictionary<XmlMissionTarget, int> MissionTargetsDictionary = new Dictionary<XmlMissionTarget, int>() {
        {XmlMissionTarget.survive, 795},
        {XmlMissionTarget.mine, 796},
        {XmlMissionTarget.destroy, 797},
        {XmlMissionTarget.build, 798}
    };

    /// <summary>
    /// Private backing map. NextWaveOffsets returns this same instance, so a change made through
    /// the IDictionary interface is seen by every caller.
    /// </summary>
    private static readonly Dictionary<VictoryTrigger.VictoryTriggerTypes, int> _nextWaveOffsets = new Dictionary<VictoryTrigger.VictoryTriggerTypes, int>() {
        {VictoryTrigger.VictoryTriggerTypes.AllUnitsKilled, 0},
        {VictoryTrigger.VictoryTriggerTypes.EarnedMoney, 182},
        {VictoryTrigger.VictoryTriggerTypes.EnemyBuildingsDestroyed, 104},
        {VictoryTrigger.VictoryTriggerTypes.TowerPlaceBuilding, 0},
    };

    public static IDictionary<VictoryTrigger.VictoryTriggerTypes, int> NextWaveOffsets
    {
        get
        {
            return _nextWaveOffsets;
        }
    }
    /// <summary>
    /// Holds an ordered mission array per planet. Index is 1-based while array positions are
    /// 0-based, so mission Index n sits at [n-1]. Green, Red and Brown each have six missions whose
    /// title and description ids run in consecutive pairs from 195 to 230. Black has four missions,
    /// and all four share ids 231/232.
    /// </summary>
    public static readonly Dictionary<PlanetType, PlanetMissionParam[]> PlanetMissionDict = new Dictionary<PlanetType, PlanetMissionParam[]>() {
        {PlanetType.Planet1Green, new PlanetMissionParam[] {
            new PlanetMissionParam() {SceneName = "Map01Green", TitleStringId = 195, DescStringId = 196, Index = 1},
            new PlanetMissionParam() {SceneName = "Map02Green", TitleStringId = 197, DescStringId = 198, Index = 2},
            new PlanetMissionParam() {SceneName = "Map03Green", TitleStringId = 199, DescStringId = 200, Index = 3},
            new PlanetMissionParam() {SceneName = "Map04Green", TitleStringId = 201, DescStringId = 202, Index = 4},
            new PlanetMissionParam() {SceneName = "Map05Green", TitleStringId = 203, DescStringId = 204, Index = 5},
            new PlanetMissionParam() {SceneName = "Map06Green", TitleStringId = 205, DescStringId = 206, Index = 6}
        }},
        {PlanetType.Planet2Red, new PlanetMissionParam[] {
            new PlanetMissionParam() {SceneName = "Map01Red", TitleStringId = 207, DescStringId = 208, Index = 1},
            new PlanetMissionParam() {SceneName = "Map02Red", TitleStringId = 209, DescStringId = 210, Index = 2},
            new PlanetMissionParam() {SceneName = "Map03Red", TitleStringId = 211, DescStringId = 212, Index = 3},
            new PlanetMissionParam() {SceneName = "Map04Red", TitleStringId = 213, DescStringId = 214, Index = 4},
            new PlanetMissionParam() {SceneName = "Map05Red", TitleStringId = 215, DescStringId = 216, Index = 5},
            new PlanetMissionParam() {SceneName = "Map06Red", TitleStringId = 217, DescStringId = 218, Index = 6}
        }},
        {PlanetType.Planet3Brown, new PlanetMissionParam[] {
            new PlanetMissionParam() {SceneName = "Map01Brown", TitleStringId = 219, DescStringId = 220, Index = 1},
            new PlanetMissionParam() {SceneName = "Map02Brown", TitleStringId = 221, DescStringId = 222, Index = 2},
            new PlanetMissionParam() {SceneName = "Map03Brown", TitleStringId = 223, DescStringId = 224, Index = 3},
            new PlanetMissionParam() {SceneName = "Map04Brown", TitleStringId = 225, DescStringId = 226, Index = 4},
            new PlanetMissionParam() {SceneName = "Map05Brown", TitleStringId = 227, DescStringId = 228, Index = 5},
            new PlanetMissionParam() {SceneName = "Map06Brown", TitleStringId = 229, DescStringId = 230, Index = 6}
        }},
        {PlanetType.Planet4Black, new PlanetMissionParam[] {
            new PlanetMissionParam() {SceneName = "Map01Black", TitleStringId = 231, DescStringId = 232, Index = 1},
            new PlanetMissionParam() {SceneName = "Map02Black", TitleStringId = 231, DescStringId = 232, Index = 2},
            new PlanetMissionParam() {SceneName = "Map03Black", TitleStringId = 231, DescStringId = 232, Index = 3},
            new PlanetMissionParam() {SceneName = "Map04Black", TitleStringId = 231, DescStringId = 232, Index = 4}
        }},
    };

    /// <summary>
    /// Returns the palette entry for each listed enum value; any other value falls through to
    /// Color.white.
    /// </summary>
    public static Color SelectCustomColor(CustomColor color)
    {
        switch (color)
        {
            case CustomColor.Red:
                return red;
            case CustomColor.Blue:
                return blue;
            case CustomColor.Yellow:
                return yellow;
            case CustomColor.Green:
                return green;
            case CustomColor.Meadow:
                return meadow;
        }

        return Color.white;
    }

    /// <summary>
    /// GetComponentsInChildren includes the target's own Transform and, by default, only active
    /// objects; every one of them except parent gets the same uniform local scale. Local scales
    /// multiply down the hierarchy, so with scale 0.5 the target ends at 0.5, a child at 0.25 and a
    /// grandchild at 0.125. Passing target as parent leaves the target itself unscaled.
    /// </summary>
    public static void ScaleChildren(float scale, Transform target, Transform parent)
    {
        foreach (var t in target.GetComponentsInChildren<Transform>().Where(x => x != parent))
        {
            t.localScale = Vector3.one*scale;
        }
    }

    /// <summary>
    /// Coroutine to be run with StartCoroutine. It measures time with realtimeSinceStartup, so a
    /// Time.timeScale of 0 does not stall it. It checks once per frame and may overshoot by up to
    /// one frame. A delay of zero or less ends without yielding.
    /// </summary>
    public static IEnumerator WaitForRealtimeSeconds(float delay)
    {
        var startRealtime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - startRealtime < delay)
        {
            yield return null;
        }
    }
}
