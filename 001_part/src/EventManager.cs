using System;

/// <summary>
/// The game's event hub. The events are plain static delegates: the raiser null-checks and invokes
/// them itself, and listeners add and remove handlers. reset() drops every handler; Main calls it
/// at each scene start and before loading a level, so no handler of a destroyed object is left.
/// </summary>
public static class EventManager
{
    #region Scene and GUI

    /// <summary> Raised by Main.LoadLevel before it leaves the scene. </summary>
    public static Action onBeforeLevelLoading;

    /// <summary> Raised by Main once every stage of the scene setup has run. </summary>
    public static Action onSceneLoadFinished;

    /// <summary> Raised by myGUI when its Init is done. </summary>
    public static VoidEventHandler GuiInitialized;

    /// <summary> Raised when the graphics quality option changes. </summary>
    public static Action onGraphicsChanged;

    #endregion

    #region Saving

    public static Action onBeforeLoad;

    public static Action onAfterLoad;

    /// <summary> Raised by Persist.Save before writing, so listeners can store their values. </summary>
    public static VoidEventHandler onBeforeSave;

    public static Action onAfterSave;

    #endregion

    #region Session

    public static Action GamePlayInitialized;

    public static Action onGameStateChanged;

    public static Action onDifficultChanged;

    /// <summary> Raised by GamePlay each game tick with the real seconds since the last tick. </summary>
    public static NumberEventHandler onGameTick;

    public static Action GamePause;

    public static Action GameUnpause;

    public static Action onWin;

    public static Action onLoose;

    public static Action onMenuEndMission;

    public static VoidEventHandler CurrentMissionIndexChanged;

    /// <summary> Raised with the change of money. </summary>
    public static Action<float> onMoneyChange;

    /// <summary> Raised with the change of tech. </summary>
    public static Action<int> onTechChange;

    public static Action<float> onSkillPointsChange;

    public static ContainerEventHandler onUnitKill;

    public static Action DonationSucceed;

    #endregion

    #region Gate

    public static Action OnGateWakeUp;

    public static Action OnGateDestroyed;

    public static Action OnRestoreGate;

    public static Action GateRestoreCountUpdated;

    public static VoidEventHandler RallyPointPressed;

    public static VoidEventHandler RallyPointReleased;

    public static Action FrenzyStarted;

    public static Action FrenzyEnded;

    #endregion

    #region Skills

    public static Action ChangeSkillLevelButtonPressed;

    public static Action skillLevelChanged;

    /// <summary> Raised with the string id of the description to show. </summary>
    public static Action<int> ShowGameDescription;

    public static Action HideGameDescription;

    #endregion

    /// <summary>
    /// Removes every handler of every event.
    /// </summary>
    public static void reset()
    {
        onBeforeLevelLoading = null;
        onSceneLoadFinished = null;
        GuiInitialized = null;
        onGraphicsChanged = null;

        onBeforeLoad = null;
        onAfterLoad = null;
        onBeforeSave = null;
        onAfterSave = null;

        GamePlayInitialized = null;
        onGameStateChanged = null;
        onDifficultChanged = null;
        onGameTick = null;
        GamePause = null;
        GameUnpause = null;
        onWin = null;
        onLoose = null;
        onMenuEndMission = null;
        CurrentMissionIndexChanged = null;
        onMoneyChange = null;
        onTechChange = null;
        onSkillPointsChange = null;
        onUnitKill = null;
        DonationSucceed = null;

        OnGateWakeUp = null;
        OnGateDestroyed = null;
        OnRestoreGate = null;
        GateRestoreCountUpdated = null;
        RallyPointPressed = null;
        RallyPointReleased = null;
        FrenzyStarted = null;
        FrenzyEnded = null;

        ChangeSkillLevelButtonPressed = null;
        skillLevelChanged = null;
        ShowGameDescription = null;
        HideGameDescription = null;
    }
}
