/// <summary>
/// Products on sale. The name is used as a PlayerPrefs key; Unknown marks no product.
/// </summary>
public enum StoreProducts
{
    Donate0,
    Donate1,
    Donate2,
    AllPlanets,
    RedPlanet,
    BrownPlanet,
    BlackPlanet,
    GateRestoration,
    Unknown
}
