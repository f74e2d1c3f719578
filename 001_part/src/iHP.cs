/// <summary>
/// Health part of a pooled object (Container.HP): whether it can be targeted and hit.
/// </summary>
public abstract class iHP : ContainerComponent
{
    /// <summary>
    /// Set by iMove while a time-per-cell bonus (a slow) is on the unit.
    /// </summary>
    public bool isVulnerable;

    /// <summary>
    /// Whether the player's crosshair may pick this object as a target.
    /// </summary>
    public abstract bool CanGotCrosshair { get; }

    public abstract void receiveDamage(CastableEffectType Type, float damage);
}
