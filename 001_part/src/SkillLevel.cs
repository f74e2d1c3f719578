/// <summary>
/// Level of a skill: the number of lit lamps of its tile (SkillBlock has three).
/// </summary>
public enum SkillLevel
{
    None = 0,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3
}
