/// <summary>
/// The fading sprite component that Container picks up from its object (Container.FadeOutSprite).
/// </summary>
public class FadeoutSpriteController : ContainerComponent
{
    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
    }

    public override void Hibernate_DontCallMeManually()
    {
    }
}
