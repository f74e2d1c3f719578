/// <summary>
/// State of the next-wave countdown.
/// </summary>
public enum WaveState
{
    CountDownToNextWave,
    Start
}
