/// <summary>
/// Keys of saved values: each name is the key in the save or in PlayerPrefs.
/// </summary>
public enum SavedParam
{
    Slot,
    Lang,
    IsLightVersion,
    IsIPadLayout,
    MusicVolume,
    FxVolume,
    MapName,
    Money,
    Tech,
    Lives,
    SkillPoints,
    BoughtHammers,
    Difficult,
    LastVisitedPlanet,
    LastPlayedMission,
    LastGameState,
    RestoreGateCounter,
    GateHp
}
