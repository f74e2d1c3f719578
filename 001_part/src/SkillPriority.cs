/// <summary>
/// Row of the skills grid (SkillsBlock iterates 0..Count-1). Budgeting is the second row,
/// whose three weapon tiles share the combo skill (Const.skippedSkillBlockIndeces 5 and 6); the
/// grid has four rows, one per skill row of the skill atlas.
/// </summary>
public enum SkillPriority
{
    Basic,
    Budgeting,
    Advanced,
    Ultimate
}
