using System.Collections.Generic;

/// <summary>
/// Lamp.
/// </summary>
public class ButtonLampSound : ButtonTriggerBase
{
    /// <summary>
    /// String id shown in place of a percentage when the lamp with index 0 (mute) is selected.
    /// </summary>
    public int MutedStringId = 25;
    /// <summary>
    /// Index of this instance.
    /// </summary>
    public int Index;

    /// <summary>
    /// Action of this instance.
    /// </summary>
    protected override void Action()
    {
        Press();
    }
    
    /// <summary>
    /// Action if up State.
    /// </summary>
    protected override void PressedUp()
    {

    }

    /// <summary>
    /// Action if down State.
    /// </summary>
    protected override void PressedDown()
    {
        // Lamps 1..Index are lit; index 0 never lights through this rule.
        btnLampSoundList.FindAll(x => x.Index <= Index && x.Index > 0).ForEach(x => x.SetDownState());
        // For a positive index, every lamp above it and the mute lamp go up; pressing mute (index
        // 0) puts every numbered lamp up.
        btnLampSoundList.FindAll(x => Index > 0 ? x.Index > Index || x.Index == 0 : x.Index > 0).ForEach(x => x.SetUpState());
    }

    private List<ButtonLampSound> btnLampSoundList = new List<ButtonLampSound>();

    /// <summary>
    /// Press this instance.
    /// </summary>
    public void Press()
    {
        // The block type is read from the SoundBlock sibling under the same parent, so lamps must
        // be parented to their block.
        var soundBlockType = myTransform.parent.GetComponentInChildren<SoundBlock>().BlockType;

        // The sibling lamps are gathered once on first press and cached from then on.
        if (btnLampSoundList.Count == 0)
        {
            btnLampSoundList.AddRange(myTransform.parent.GetComponentsInChildren<ButtonLampSound>());
        }
        
        switch (soundBlockType)
        {
            case SoundType.FX:
                // Volume is Index over the numbered lamps, the mute lamp left out: with 11 lamps,
                // index 5 gives 0.5 and index 10 gives 1.
                SoundManager.instance.fx.SetVolume((float)Index / (btnLampSoundList.Count - 1));
                SoundManager.instance.stackedFx.SetVolume((float)Index / (btnLampSoundList.Count - 1));
                SoundManager.instance.speech.SetVolume((float)Index / (btnLampSoundList.Count - 1));
                break;
            case SoundType.Music:
                SoundManager.instance.background.SetVolume((float)Index / (btnLampSoundList.Count - 1));
                break;
        }

        WakeUpTextBoxCurrentSoundValue();
        
        // A lamp that is already down does not toggle; the lamps above it are only released.
        if (State == ButtonState.Down)
        {
            btnLampSoundList.FindAll(x => x.Index > Index).ForEach(x => x.SetUpState());
            return;
        }

        base.Action();
    }

    private void WakeUpTextBoxCurrentSoundValue()
    {
        var textBox = new List<TextBox>(myTransform.parent.GetComponentsInChildren<TextBox>())
            .Find(x => x.gameObject.name.Equals(GetRealName("TextBoxCurrentSoundValue")));

        if (textBox == null)
        {
            return;
        }

        // The label shows Index * 10, so lamp 5 reads "50 %".
        textBox.Text = Index > 0 ? string.Format("{0} %", (Index * 10)) : Strings.Get(MutedStringId);
        textBox.UpdateText();
    }
}
