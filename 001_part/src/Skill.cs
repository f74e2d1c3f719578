using System.Collections.Generic;

/// <summary>
/// One skill of the skills grid: its row (priority), the targets it improves, its kind and level,
/// and the skill points one level costs.
/// </summary>
public class Skill
{
    public int cost;

    public SkillLevel level;

    public SkillPriority priority;

    public List<SkillTarget> targets;

    public SkillType type;

    /// <summary>
    /// Settings title; set only on the skills the SkillManager builds from the settings.
    /// </summary>
    public SkillTitle title;

    /// <summary>
    /// Highest kit level in the settings; set only on the skills the SkillManager builds.
    /// </summary>
    public SkillLevel maxLevel;
}
