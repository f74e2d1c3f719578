/// <summary>
/// What a skill improves.
/// </summary>
public enum SkillType
{
    Damage,
    Combo,
    Radius,
    IgnoreArmor,
    RadiusExplosion,
    Vulnerability,
    BonusMoney,
    BonusTech,
    BuffRadar,
    HealBase,
    BuffBase,
    Frenzy
}
