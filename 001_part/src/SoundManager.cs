using UnityEngine;

/// <summary>
/// The game's sound, on the object Main instantiates from its sound manager prefab at each scene
/// start. The prefab has one child per channel, named "background", "fx", "speech" and
/// "stackedFx", and under each the AudioSources of that channel's tracks (see SoundChannel).
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Volume of a channel before one is saved.
    /// </summary>
    private const float DefaultVolume = 0.5f;

    /// <summary>
    /// The sound manager of the current scene.
    /// </summary>
    public static SoundManager instance;

    /// <summary>
    /// Added to by Main during the scene setup of the light version. Nothing in the sources reads
    /// it.
    /// </summary>
    public static float LightVersionCurrentSoundDelay;

    /// <summary> Music; its volume is saved as MusicVolume. </summary>
    public SoundChannel background { get; private set; }

    /// <summary> Effects; its volume is saved as FxVolume. </summary>
    public SoundChannel fx { get; private set; }

    /// <summary> Voice messages; it starts at the effects volume. </summary>
    public SoundChannel speech { get; private set; }

    /// <summary> Effects that may overlap; it starts at the effects volume. </summary>
    public SoundChannel stackedFx { get; private set; }

    private void Awake()
    {
        instance = this;

        float musicVolume = Persist.GetValue(SavedParam.MusicVolume.ToString(), DefaultVolume);
        float fxVolume = Persist.GetValue(SavedParam.FxVolume.ToString(), DefaultVolume);

        background = new SoundChannel(transform.Find("background"), SavedParam.MusicVolume.ToString(), musicVolume);
        fx = new SoundChannel(transform.Find("fx"), SavedParam.FxVolume.ToString(), fxVolume);
        speech = new SoundChannel(transform.Find("speech"), null, fxVolume);
        stackedFx = new SoundChannel(transform.Find("stackedFx"), null, fxVolume);
    }

    private void Update()
    {
        background.Update();
        fx.Update();
        speech.Update();
        stackedFx.Update();
    }
}
