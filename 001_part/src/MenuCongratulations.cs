/*
 * Congratulations screen that plays mission music and a delayed voice line, places a title, text
 * and OK button at positions scaled for the iPhone build, and launches four firework salutes. The
 * text boxes are taken from the pool once at init and are only disabled at hibernation, and each
 * wake-up repositions them.
 */
using System.Collections;
using UnityEngine;

public class MenuCongratulations : MenuBase
{
    public GameObject TitleBoxPrefab;
    public GameObject TextBoxPrefab;
    public GameObject SalutePrefab;

    private Container _titleBox;
    private Container _textBox;
    
    /// <summary>
    /// On the iPhone build every position is multiplied by the default iPhone scale; otherwise the
    /// factor is 1, so the OK button stays at (0, -230).
    /// </summary>
    private Vector2 _buttonOkPosition  { get { return new Vector2(0, -230)*(Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1); }

}

private Vector2 _titlePosition 
    { 
        get { return new Vector2 (0, 190) * 
                (Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1); } }

private Vector2 _textPosition 
    { 
        get { return new Vector2 (0, 250) * (Main.IsIphoneVersion ? Const.DefaultIPhoneScale : 1); } 
    }

/// <summary>
/// Takes the title and text boxes from the pool once and parents them to the menu, so later
/// wake-ups only need to position them.
/// </summary>
public override void Init_DontCallMeManually()
{
    base.Init_DontCallMeManually();
    if (TitleBoxPrefab != null)
    {
        _titleBox = ObjectPool.Get(TitleBoxPrefab);
        _titleBox.myTransform.parent = myTransform;
    }

    if (TextBoxPrefab != null)
    {
        _textBox = ObjectPool.Get(TextBoxPrefab);
        _textBox.myTransform.parent = myTransform;
    }
}

protected override void PostWakeUp()
{
    base.PostWakeUp();
        // Stops whatever background music is playing before starting the mission track.
        SoundManager.instance.background.StopAll();
    SoundManager.instance.background.Play(SoundTrack.BackgroundMission);

		SoundManager.instance.speech.PlayWithDelay(SoundTrack.Menu_Congratulations, 2);

    if (_textBox != null)
        _textBox.WakeUp(_textPosition);

    if (_titleBox != null)
        _titleBox.WakeUp(_titlePosition);

    // Relies on the first entry of buttons being the OK button and on the list not being empty.
    buttons[0].WakeUp(_buttonOkPosition);

    if (SalutePrefab != null)
    {
        // Each salute is a new instance parented to the menu, and each one picks its own random
        // start delay and position.
        for (var i = 0; i < 4; i ++)
        {
            var salute = Instantiate(SalutePrefab) as GameObject;
            salute.transform.parent = gameObject.transform;
        }
    }

    // The scale is the iPhone scale on that build and 1 otherwise; the children are passed to
    // Const.ScaleChildren only on the iPhone build.
    myTransform.localScale = Main.IsIphoneVersion ? Const.DefaultIPhoneScale * Vector3.one : 1 * Vector3.one;
    if (Main.IsIphoneVersion)
        Const.ScaleChildren(1.0f, myTransform, myTransform);
}

/// <summary>
/// The boxes are disabled rather than pooled because they were taken once at init and are reused on
/// the next wake-up.
/// </summary>
public override void Hibernate_DontCallMeManually()
{
    if (_textBox != null)
        _textBox.Disable();
    
    if (_titleBox != null)
        _titleBox.Disable();

    base.Hibernate_DontCallMeManually();
}

    public override void Command(Hashtable args)
    {
    }
}
