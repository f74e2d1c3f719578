/// <summary>
/// A pooled tower (Container.Tower). It holds its build place while it stands and frees it when it
/// goes back to the pool.
/// </summary>
public class TowerController : ContainerComponent
{
    public BuildPlace Place;

    public override void Init_DontCallMeManually()
    {
    }

    public override void WakeUp_DontCallMeManually()
    {
    }

    public override void Hibernate_DontCallMeManually()
    {
        if (Place != null && Place.Tower == parentContainer)
        {
            Place.Tower = null;
        }
        Place = null;
    }
}
