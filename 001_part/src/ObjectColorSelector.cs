/// <summary>
/// Script type the pool recognises on pooled objects (Container.Color). No code of the game calls
/// it, so it does nothing of its own.
/// </summary>
public class ObjectColorSelector : ContainerComponent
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
