/// <summary>
/// State of a button.
/// </summary>
public enum ButtonState
{
    Up,
    Down,
    Locked,
    Disabled
}
