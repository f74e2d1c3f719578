/// <summary>
/// What a unit is doing.
/// </summary>
public enum UnitBehave
{
    Idle,
    Move
}
