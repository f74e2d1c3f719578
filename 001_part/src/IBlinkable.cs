/// <summary>
/// Something that can blink through its Blinker.
/// </summary>
public interface IBlinkable
{
    Blinker Blinker { get; }
}
