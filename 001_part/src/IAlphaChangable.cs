/// <summary>
/// Something whose transparency can be read and set; Blinker and Fader drive it.
/// </summary>
public interface IAlphaChangable
{
    float CurrentAlpha { get; }

    void SetAlpha(float alpha);
}
