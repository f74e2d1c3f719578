/// <summary>
/// Mission difficulty. Stored as int in the save and read from the settings XML by name.
/// Known difficulties come before INCOGNITA (MenuMissionDetails shows "unknown" for INCOGNITA and
/// above); Undefined (not chosen yet, GamePlay's start value) is last, so it also counts as unknown.
/// </summary>
public enum DifficultyType
{
    Normal,
    INCOGNITA,
    Undefined
}
