/*
 * Button that stores 1 in the light-version preference and is locked whenever that preference is
 * nonzero, so it is disabled while its own setting is current. It listens for graphics change
 * events between wake-up and hibernation, so pressing this, Normal or Auto refreshes the graphics
 * buttons that are awake.
 */
using UnityEngine;

public class OptionsGraphicsHigh : ButtonBase
{
    public override void WakeUp_DontCallMeManually()
    {
        base.WakeUp_DontCallMeManually();
        EventManager.onGraphicsChanged += OnGraphicsChanged;
        // Called once right away so the state matches the stored value before any change event.
        OnGraphicsChanged();
    }

    private void OnGraphicsChanged()
    {
        // A missing key reads as 0, so this button starts unlocked.
        var couldDrawLightVersion = PlayerPrefs.GetInt(SavedParam.IsLightVersion.ToString()) == 0;
        if (!couldDrawLightVersion)
            State = ButtonState.Locked;
        else
            State = ButtonState.Up;
    }

    protected override void Action()
    {
        PlayerPrefs.SetInt(SavedParam.IsLightVersion.ToString(), 1);
        if (EventManager.onGraphicsChanged != null)
            EventManager.onGraphicsChanged();
    }

    public override void Hibernate_DontCallMeManually()
    {
        EventManager.onGraphicsChanged -= OnGraphicsChanged;
        base.Hibernate_DontCallMeManually();
    }
}
