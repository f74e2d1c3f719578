/// <summary>
/// Something that can fade through its Fader.
/// </summary>
public interface IFadeable
{
    Fader Fader { get; }
}
