using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Skill points and the levels of the skills listed in the settings. A skill is found by its row
/// (SkillPriority) and its targets. Rows are learned in order: a skill can rise only while every
/// skill of the row before that shares a target is above it, and can fall only while every skill of
/// the row after that shares a target stays at or below the new level. Raising costs the skill's
/// cost in points, lowering gives them back. Levels are saved through Persist.
/// </summary>
public class SkillManager
{
    private const string LevelKeyPrefix = "Skill_";

    private readonly List<Skill> _skills = new List<Skill>();

    private int _skillPoints;

    public SkillManager()
    {
        foreach (KeyValuePair<SkillTitle, XmlSkill> pair in GameSettings.settings.parsed_skill_list)
        {
            XmlSkill xmlSkill = pair.Value;
            Skill skill = new Skill
            {
                cost = Const.skillCost,
                level = SkillLevel.None,
                priority = (SkillPriority)xmlSkill.row,
                targets = xmlSkill.target_list.Select(x => (SkillTarget)Enum.Parse(typeof(SkillTarget), x)).ToList(),
                type = (SkillType)Enum.Parse(typeof(SkillType), xmlSkill.type),
                title = pair.Key,
                maxLevel = (SkillLevel)xmlSkill.kit_list.Max(x => x.level)
            };
            _skills.Add(skill);
        }
    }

    /// <summary>
    /// Unspent skill points; every change is reported through onSkillPointsChange.
    /// </summary>
    public int SkillPoints
    {
        get
        {
            return _skillPoints;
        }
        set
        {
            _skillPoints = value;
            if (EventManager.onSkillPointsChange != null)
            {
                EventManager.onSkillPointsChange(value);
            }
        }
    }

    /// <summary>
    /// Reads the saved levels of the current slot and hooks saving and slot loading; called once
    /// per scene after the events were reset.
    /// </summary>
    public void Enable()
    {
        LoadLevels();
        EventManager.onBeforeSave += new VoidEventHandler(SaveLevels);
        EventManager.onAfterLoad += LoadLevels;
    }

    public bool HasSkillPoints(int count)
    {
        return SkillPoints >= count;
    }

    public bool AreAllSkillsMaxed()
    {
        return _skills.All(x => x.level >= x.maxLevel);
    }

    public SkillLevel GetSkillLevel(SkillTitle title)
    {
        Skill skill = _skills.FirstOrDefault(x => x.title == title);
        return skill != null ? skill.level : SkillLevel.None;
    }

    public SkillLevel GetSkillLevel(SkillPriority priority, List<SkillTarget> targets)
    {
        Skill skill = Find(priority, targets);
        return skill != null ? skill.level : SkillLevel.None;
    }

    public SkillType GetSkillType(SkillPriority priority, List<SkillTarget> targets)
    {
        Skill skill = Find(priority, targets);
        return skill != null ? skill.type : default(SkillType);
    }

    public SkillTitle GetSkillTitle(SkillPriority priority, List<SkillTarget> targets)
    {
        Skill skill = Find(priority, targets);
        return skill != null ? skill.title : default(SkillTitle);
    }

    /// <summary>
    /// Bonus of the kit of the current level; 0 while the skill is not learned.
    /// </summary>
    public float GetSkillBonus(SkillTitle title)
    {
        int level = (int)GetSkillLevel(title);
        if (level == 0)
        {
            return 0f;
        }
        return GameSettings.settings.parsed_skill_list[title].kit_list.First(x => x.level == level).bonus;
    }

    /// <summary>
    /// Whether the skill at this row and targets may move one level in that direction; the level is
    /// the manager's own, not the one in the given object.
    /// </summary>
    public bool IsAllowed(Skill skill, ChangeSkill change)
    {
        Skill own = Find(skill.priority, skill.targets);
        if (own == null)
        {
            return false;
        }

        int level = (int)own.level;
        if (change == ChangeSkill.Up)
        {
            return level < (int)own.maxLevel
                && Related(own, (int)own.priority - 1).All(x => (int)x.level > level);
        }
        return level > 0
            && Related(own, (int)own.priority + 1).All(x => (int)x.level <= level - 1);
    }

    /// <summary>
    /// Raises the skill by one level and spends its cost; false when not allowed or too few points.
    /// </summary>
    public bool UpgradeSkill(SkillPriority priority, List<SkillTarget> targets)
    {
        Skill skill = Find(priority, targets);
        if (skill == null || !IsAllowed(skill, ChangeSkill.Up) || !HasSkillPoints(skill.cost))
        {
            return false;
        }
        skill.level = (SkillLevel)((int)skill.level + 1);
        SkillPoints -= skill.cost;
        return true;
    }

    /// <summary>
    /// Lowers the skill by one level and gives its cost back; false when not allowed.
    /// </summary>
    public bool DegradeSkill(SkillPriority priority, List<SkillTarget> targets)
    {
        Skill skill = Find(priority, targets);
        if (skill == null || !IsAllowed(skill, ChangeSkill.Down))
        {
            return false;
        }
        skill.level = (SkillLevel)((int)skill.level - 1);
        SkillPoints += skill.cost;
        return true;
    }

    /// <summary>
    /// True when at least one skill improves the target and all of them are at their highest level.
    /// </summary>
    public bool IsTargetMaxed(SkillTarget target)
    {
        List<Skill> branch = _skills.FindAll(x => x.targets.Contains(target));
        return branch.Count > 0 && branch.All(x => x.level >= x.maxLevel);
    }

    private Skill Find(SkillPriority priority, List<SkillTarget> targets)
    {
        return _skills.FirstOrDefault(x => x.priority == priority
            && x.targets.Count == targets.Count
            && targets.All(t => x.targets.Contains(t)));
    }

    /// <summary>
    /// Skills of the given row that share a target with the skill.
    /// </summary>
    private IEnumerable<Skill> Related(Skill skill, int row)
    {
        return _skills.Where(x => (int)x.priority == row && x.targets.Any(t => skill.targets.Contains(t)));
    }

    private void LoadLevels()
    {
        foreach (Skill skill in _skills)
        {
            skill.level = (SkillLevel)Persist.GetValue<int>(LevelKeyPrefix + skill.title);
        }
    }

    private void SaveLevels()
    {
        foreach (Skill skill in _skills)
        {
            Persist.SetValue<int>(LevelKeyPrefix + skill.title, (int)skill.level);
        }
    }
}
