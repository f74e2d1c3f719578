/// <summary>
/// What opened the skills menu, and so where it returns.
/// </summary>
public enum MenuSkillsPreceeder
{
    Mission,
    Game,
    Planet
}
