/// <summary>
/// Skills: the titles of the skill list in the settings XML (Enum.Parse), named type then
/// target; ComboWeapons is the combo shared by the three weapon targets.
/// </summary>
public enum SkillTitle
{
    DamageKinetic,
    RadiusKinetic,
    IgnoreArmorKinetic,
    DamageExplosive,
    RadiusExplosive,
    RadiusExplosionExplosive,
    DamageEnergy,
    RadiusEnergy,
    VulnerabilityEnergy,
    ComboWeapons,
    BonusMoneyRadar,
    BonusTechRadar,
    RadiusRadar,
    BuffRadarRadar,
    RadiusBase,
    HealBaseBase,
    BuffBaseBase,
    FrenzyBase
}
