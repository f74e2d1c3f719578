/// <summary>
/// Save slot. The value is the slot number (the save file name ends in _1 for Slot1, and
/// PlayerPrefs keeps it as an int with 1 as default).
/// </summary>
public enum PersistSlot
{
    Slot1 = 1
}
