using UnityEngine;

/// <summary>
/// Options Block.
/// </summary>
public class OptionsBlockPause : ContainerComponent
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
    
    
    
    // ----------------------------------------
    // Fields
    // ----------------------------------------

    /// <summary>
    /// Background.
    /// </summary>
    private Container background;
    
    /// <summary>
    /// Sound Block Music.
    /// </summary>
    private Container soundBlockMusic;
    
    /// <summary>
    /// This panel is shorter than the full options panel and holds only the music block.
    /// </summary>
    private Vector2 backgroundSize = new Vector2(681, 180);
    private Vector2 soundBlockMusicPosition = new Vector2(37, -10);
    

    /// <summary>
    /// Initializes Dont Call Me Manually.
    /// </summary>
    public override void Init_DontCallMeManually()
    {
        InitBackground();

        if (SoundBlockObject != null)
        {
            var soundBlock = SoundBlockObject.GetComponent<SoundBlock>();
            
            // The prefab's BlockType is set to Music before fetching so the pooled instance
            // controls music volume.
            soundBlock.BlockType = SoundType.Music;
            soundBlockMusic = ObjectPool.Get(SoundBlockObject);
        }
    }

    /// <summary>
    /// Wakes up dont call me manually.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        // These are woken without null checks, so Background and SoundBlockObject must both be
        // assigned.
        background.WakeUp(myTransform);
        soundBlockMusic.WakeUp(myTransform, soundBlockMusicPosition);
    }

    /// <summary>
    /// Hibernates dont call me manually.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        if (background != null)
        {
            background.Disable();
        }
        
        if (soundBlockMusic != null)
        {
            soundBlockMusic.Disable();
        }
    }

    /// <summary>
    /// Initializes the background.
    /// </summary>
    private void InitBackground()
    {
        if (Background == null)
        {
            return;
        }

        background = ObjectPool.Get(Background);
        background.myTransform.parent = myTransform;

        if (background.Image != null)
        {
            background.Image.SetImageSize(backgroundSize);
        }
    }
}
