/// <summary>
/// Kind of effect a unit or tower casts: the damage type of receiveDamage, XmlEffect.type and
/// XmlPlanetBonus.target in the settings.
/// </summary>
public enum CastableEffectType
{
    Kinetic,
    Explosive,
    Energy
}
