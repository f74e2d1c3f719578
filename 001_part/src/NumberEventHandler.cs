/// <summary>
/// Handler of an event that carries a number (EventManager.onGameTick).
/// </summary>
public delegate void NumberEventHandler(float value);
