/// <summary>
/// State of the mission session. Stored as int in the save (LastGameState); Idle is the
/// start value.
/// </summary>
public enum GameState
{
    Idle,
    Game,
    Win,
    Loose
}
