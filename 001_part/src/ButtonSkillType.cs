/// <summary>
/// Direction of a skill tile's arrow button: Up raises the skill, Down lowers it.
/// </summary>
public enum ButtonSkillType
{
    Up,
    Down
}
