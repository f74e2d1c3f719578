/// <summary>
/// Column of the skills grid, in atlas order; the first three are the weapon kinds that share
/// the combo skill. Names are the targets of the skill list in the settings XML.
/// </summary>
public enum SkillTarget
{
    Kinetic,
    Explosive,
    Energy,
    Radar,
    Base
}
