/// <summary>
/// A pooled projectile (Container.Ammo).
/// </summary>
public abstract class iAmmo : ContainerComponent
{
}
