/// <summary>
/// Direction of a skill level change asked of SkillManager.IsAllowed.
/// </summary>
public enum ChangeSkill
{
    Up,
    Down
}
