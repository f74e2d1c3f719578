/// <summary>
/// Handler of an event without arguments (EventManager).
/// </summary>
public delegate void VoidEventHandler();
