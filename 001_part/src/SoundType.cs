/// <summary>
/// Kind of sound a sound block or effect controls.
/// </summary>
public enum SoundType
{
    FX,
    Music
}
