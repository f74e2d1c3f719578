/// <summary>
/// Handler of an event about a pooled object (EventManager.onUnitKill).
/// </summary>
public delegate void ContainerEventHandler(Container container);
