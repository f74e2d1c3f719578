using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Sound Block.
/// </summary>
public class SoundBlock : ContainerComponent
{
    // ----------------------------------------
    // Constants
    // ----------------------------------------

    private const int SfxStringId = 28;
    private const int MusicStringId = 29;
    /// <summary>
    /// Ten numbered lamps plus the mute lamp make eleven buttons, all spaced 30 apart starting at x
    /// -150.
    /// </summary>
    private const int LampSoundCount = 10;
    private const float ButtonLampAmplitude = 30;
    
    // ----------------------------------------
    // Inspector
    // ----------------------------------------

    /// <summary>
    /// Type of Sound Block.
    /// </summary>
    public SoundType BlockType;

    /// <summary>
    /// Is percentage sound value show.
    /// </summary>
    public bool ShowPercentage;

    /// <summary>
    /// Button mute prefab.
    /// </summary>
    public GameObject ButtonMute;

    /// <summary>
    /// Button reduce prefab.
    /// </summary>
    public GameObject ButtonReduce;

    /// <summary>
    /// Button increse prefab.
    /// </summary>
    public GameObject ButtonIncrese;

    /// <summary>
    /// Button lamp mute prefab. 
    /// </summary>
    public GameObject ButtonLampMute;

    /// <summary>
    /// Button lamp sound prefab.
    /// </summary>
    public GameObject ButtonLampSound;

    /// <summary>
    /// Text box sound block name prefab.
    /// </summary>
    public GameObject TextBoxSoundBlockName;

    /// <summary>
    /// Text box current sound value prefab.
    /// </summary>
    public GameObject TextBoxCurrentSoundValue;

    /// <summary>
    /// Background window prefab.
    /// </summary>
    public GameObject BackgroundSoundWindow;


    // ----------------------------------------
    // Fields
    // ----------------------------------------

    /// <summary>
    /// Button mute object.
    /// </summary>
    private Container _buttonMute;

    /// <summary>
    /// Button reduce object.
    /// </summary>
    private Container _buttonReduce;

    /// <summary>
    /// Button increse object.
    /// </summary>
    private Container _buttonIncrese;
    
    /// <summary>
    /// Background sound window object.
    /// </summary>
    private Container _backgroundSoundWindow;

    /// <summary>
    /// Text box sound block name object.
    /// </summary>
    private Container _textBoxSoundBlockName;

    /// <summary>
    /// Text box current sound value object.
    /// </summary>
    private Container _textBoxCurrentSoundValue;

    /// <summary>
    /// Button lamp sound list.
    /// </summary>
    private List<Container> _buttonLampSoundList;
    
    
    
    private readonly Vector2 _backgroundSoundWindowSize = new Vector2(361, 61);
    private readonly Vector2 _buttonIncresePosition = new Vector2(233, 0);
    private readonly Vector2 _buttonReducePosition = new Vector2(-224, 0);
    private readonly Vector2 _buttonMutePosition = new Vector2(-305, 0);
    private readonly Vector2 _textBoxSoundBlockNamePosition = new Vector2(0, 51);
    private readonly Vector2 _textBoxCurrentSoundValuePosition = new Vector2(0, -65);
    private readonly Vector2 _buttonLampMutePosition = new Vector2(-150, 0);

    /// <summary>
    /// Initializes Dont Call Me Manually.
    /// </summary>
    public override void Init_DontCallMeManually()
    {
        if (ButtonMute != null)
        {
            _buttonMute = ObjectPool.Get(ButtonMute);
        }

        if (ButtonReduce != null)
        {
            _buttonReduce = ObjectPool.Get(ButtonReduce);
        }

        if (ButtonIncrese != null)
        {
            _buttonIncrese = ObjectPool.Get(ButtonIncrese);
        }

        if (BackgroundSoundWindow != null)
        {
            
            // The layer is raised only while this instance is fetched, then the prefab is set back
            // to the lower layer.
            var imgBlock = BackgroundSoundWindow.GetComponent<ImageBlock>();
            
            imgBlock.ImageLayer = SpriteLayer.l22_MenuBackgrounds;
            _backgroundSoundWindow = ObjectPool.Get(BackgroundSoundWindow);
            _backgroundSoundWindow.Image.SetImageSize(_backgroundSoundWindowSize);
            imgBlock.ImageLayer = SpriteLayer.l21_MenuBackgrounds;
        }

        if (ButtonLampSound != null && ButtonLampMute != null)
        {
            _buttonLampSoundList = new List<Container>();
            // The mute lamp is fetched first so it sits at list position 0, matching its index.
            _buttonLampSoundList.Add(ObjectPool.Get(ButtonLampMute));
            
            for (var i = 0; i < LampSoundCount; i++)
            {
                // Index is written on the prefab before each fetch, so the pooled copies carry
                // 1..10 in order.
                ButtonLampSound.transform.GetComponent<ButtonLampSound>().Index = i + 1;
                _buttonLampSoundList.Add(ObjectPool.Get(ButtonLampSound));
            }
        }

        if (TextBoxSoundBlockName != null) 
        {
            var textBox = TextBoxSoundBlockName.transform.GetComponent<TextBox>();
            
            if (BlockType == SoundType.FX)
            {
                textBox.StringID = SfxStringId;
            }

            if (BlockType == SoundType.Music)
            {
                textBox.StringID = MusicStringId;
            }
            _textBoxSoundBlockName = ObjectPool.Get(TextBoxSoundBlockName);
        }

        // When ShowPercentage is off the value text box is never created, and the lamps' label
        // update finds nothing and returns.
        if (TextBoxCurrentSoundValue != null && ShowPercentage)
        {
            _textBoxCurrentSoundValue = ObjectPool.Get(TextBoxCurrentSoundValue);
        }
    }

    /// <summary>
    /// Wakes up dont call me manually.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        // These wake calls have no null checks, so every prefab must be assigned.
        _buttonMute.WakeUp(myTransform, _buttonMutePosition);
        _buttonReduce.WakeUp(myTransform, _buttonReducePosition);
        _buttonIncrese.WakeUp(myTransform, _buttonIncresePosition);
        _backgroundSoundWindow.WakeUp(myTransform);
        _textBoxSoundBlockName.WakeUp(myTransform, _textBoxSoundBlockNamePosition);

        if (_textBoxCurrentSoundValue != null) {
            _textBoxCurrentSoundValue.WakeUp(myTransform, _textBoxCurrentSoundValuePosition);
        }

        for (var i = 0; i < _buttonLampSoundList.Count; i++) {
            // Lamp i sits at -150 + 30 * i, so the last of eleven lamps is at x 150.
            _buttonLampSoundList[i].WakeUp(myTransform, new Vector3(_buttonLampMutePosition.x + ButtonLampAmplitude * i, _buttonLampMutePosition.y, 0));
        }
        
        SetSoundValue();
    }

    /// <summary>
    /// Hibernates dont call me manually.
    /// </summary>
    public override void Hibernate_DontCallMeManually()
    {
        if (_buttonMute != null)
        {
            _buttonMute.Disable();
        }

        if (_buttonReduce != null)
        {
            _buttonReduce.Disable();
        }

        if (_buttonIncrese != null)
        {
            _buttonIncrese.Disable();
        }

        if (_backgroundSoundWindow != null)
        {
            _backgroundSoundWindow.Disable();
        }

        if (_buttonLampSoundList != null)
        {
            _buttonLampSoundList.ForEach(x => x.Disable());
        }

        if (_textBoxSoundBlockName != null)
        {
            _textBoxSoundBlockName.Disable();
        }

        if (_textBoxCurrentSoundValue != null)
        {
            _textBoxCurrentSoundValue.Disable();
        }
    }

    /// <summary>
    /// Sets the sound value.
    /// </summary>
    private void SetSoundValue()
    {
        int soundIndex;

        if (BlockType == SoundType.FX)
        {
            // Volume times the ten numbered lamps (the mute lamp left out) is truncated: 0.5 * 10
            // selects lamp 5, and a volume of 1.0 the last lamp, 10.
            soundIndex = (int)(SoundManager.instance.fx.GetVolume() * (_buttonLampSoundList.Count - 1));
        }
        else
        {
            soundIndex = (int)(SoundManager.instance.background.GetVolume() * (_buttonLampSoundList.Count - 1));
        }
        
        // Pressing the matching lamp brings the lit lamps and the label in line with the current
        // volume.
        _buttonLampSoundList[soundIndex].myTransform.GetComponent<ButtonLampSound>().Press();
    }
}
