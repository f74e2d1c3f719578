/// <summary>
/// Game language. Saved by name, and the name picks the text file (GameText-EN, GameText-RU);
/// Unassigned means none chosen yet.
/// </summary>
public enum Lang
{
    Unassigned,
    EN,
    RU
}
