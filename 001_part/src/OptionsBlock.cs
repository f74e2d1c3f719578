/*
 * Options panel with an optional background and two sound blocks, one for effects and one for
 * music. Init takes both blocks from the same SoundBlock prefab, switching its BlockType between
 * the two pool calls. WakeUp restores the saved volumes, or mutes everything while
 * MediaPlayerBinding reports playback, and then wakes the children at their offsets. Hibernate
 * saves the persisted state, logs both current volumes and disables the children.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Options Block.
/// </summary>
public class OptionsBlock : ContainerComponent
{
    // ----------------------------------------
    // Inspector
    // ----------------------------------------

    /// <summary>
    /// Background prefab.
    /// </summary>
    public GameObject Background;

    /// <summary>
    /// Sound Block Object prefab.
    /// </summary>
    public GameObject SoundBlockObject;

    /// <summary>
    /// Show background or not.
    /// </summary>
    public bool ShowBackground = true;
    
    
    
    // ----------------------------------------
    // Serialize
    // ----------------------------------------
    
        [SerializeField]
        private Vector2 _backgroundSize = new Vector2(681, 383);
    
        [SerializeField]
        private Vector2 _soundBlockSfxPosition = new Vector2(37, 90);
    
        [SerializeField]
        private Vector2 _soundBlockMusicPosition = new Vector2(37, -110);
    

    // ----------------------------------------
    // Fields
    // ----------------------------------------

    /// <summary>
    /// Background.
    /// </summary>
    private Container _background;
    
    /// <summary>
    /// Sound Block Sfx.
    /// </summary>
    private Container _soundBlockSfx;

    /// <summary>
    /// Sound Block Music.
    /// </summary>
    private Container _soundBlockMusic;
    
    

    /// <summary>
    /// Initializes Dont Call Me Manually.
    /// </summary>
    public override void Init_DontCallMeManually()
    {
        InitBackground();

        if (SoundBlockObject != null)
        {
            var soundBlock = SoundBlockObject.GetComponent<SoundBlock>();

            // BlockType is written on the prefab before each ObjectPool.Get, and the prefab keeps
            // Music after the second write.
            soundBlock.BlockType = SoundType.FX;
            _soundBlockSfx = ObjectPool.Get(SoundBlockObject);
            
            soundBlock.BlockType = SoundType.Music;
            _soundBlockMusic = ObjectPool.Get(SoundBlockObject);
        }
    }

    /// <summary>
    /// Wakes up dont call me manually.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        if (!MediaPlayerBinding.isPlaying())
        {
            // A missing saved value defaults to 0.5, which SoundBlock shows as lamp 5.
            SoundManager.instance.background.SetVolume(Persist.GetValue<float>(SavedParam.MusicVolume.ToString(), 0.5f));
            SoundManager.instance.fx.SetVolume(Persist.GetValue<float>(SavedParam.FxVolume.ToString(), 0.5f));
            // Speech reads the FxVolume key, so speech and effects start at the same level.
            SoundManager.instance.speech.SetVolume(Persist.GetValue<float>(SavedParam.FxVolume.ToString(), 0.5f));
        }
        else
        {
            // While the media player is playing, game music, effects and speech are all set to 0.
            SoundManager.instance.background.SetVolume(0f);
            SoundManager.instance.fx.SetVolume(0f);
            SoundManager.instance.speech.SetVolume(0f);
        }
        
        if (_background != null)
        {
            _background.WakeUp(myTransform);
        }
        // Both sound blocks are woken without a null check, so SoundBlockObject must have been set
        // for Init to create them.
        _soundBlockSfx.WakeUp(myTransform, _soundBlockSfxPosition);
        _soundBlockMusic.WakeUp(myTransform, _soundBlockMusicPosition);
    }

    /// <summary>
    /// Hibernates dont call me manually.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        Persist.Save(false);
        // Volumes are formatted with the invariant culture, so 0.5 is written as "0.5" whatever
        // the device locale.
        GlobalStats.Log(FlurryEvents.MenuOptions_SetSoundVolume, new string[] { "Volume", SoundManager.instance.background.GetVolume().ToString(CultureInfo.InvariantCulture) });
        GlobalStats.Log(FlurryEvents.MenuOptions_SetFxVolume, new string[] { "Volume", SoundManager.instance.fx.GetVolume().ToString(CultureInfo.InvariantCulture) });
        if (_background != null)
        {
            _background.Disable();
        }
        
        if (_soundBlockMusic != null)
        {
            _soundBlockMusic.Disable();
        }
        
        if (_soundBlockSfx != null)
        {
            _soundBlockSfx.Disable();
        }
    }

    /// <summary>
    /// Initializes the background.
    /// </summary>
    private void InitBackground()
    {
        if (!ShowBackground)
        {
            return;
        }

        if (Background == null)
        {
            return;
        }

        // Created only when ShowBackground is set and a prefab is assigned; otherwise _background
        // stays null and WakeUp skips it.
        _background = ObjectPool.Get(Background);
        _background.myTransform.parent = myTransform;

        if (_background.Image != null)
        {
            // Resized through the serialized _backgroundSize, which defaults to 681 by 383.
            _background.Image.SetImageSize(_backgroundSize);
        }
    }
}
