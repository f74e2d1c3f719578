using UnityEngine;

/// <summary>
/// Menu of the main scene (main menu, planets, missions) with a BottomSlider of buttons that
/// slides in when the menu is shown and out when it is hidden. isRealTouch tells whether the
/// current touch began on the active menu away from its buttons (a swipe, not a button press).
/// </summary>
public class MainSceneSlidingMenu : MenuBase
{
    public BottomSlider BottomSlider = new BottomSlider();

    /// <summary>
    /// True when the current touch began while the menu took touches and not on one of its buttons.
    /// </summary>
    public bool isRealTouch;

    public override void Init_DontCallMeManually()
    {
        base.Init_DontCallMeManually();
        BottomSlider.Init(myTransform);
    }

    /// <summary>
    /// The slider's buttons wake first, so they are there when PostWakeUp runs.
    /// </summary>
    public override void WakeUp_DontCallMeManually()
    {
        isRealTouch = false;
        BottomSlider.WakeUp();
        base.WakeUp_DontCallMeManually();
    }

    public override void Hibernate_DontCallMeManually()
    {
        BottomSlider.Hibernate();
        base.Hibernate_DontCallMeManually();
    }

    protected override void OnMenuShow()
    {
        BottomSlider.SlideIn();
        base.OnMenuShow();
    }

    protected override void OnMenuHide()
    {
        BottomSlider.SlideOut();
        base.OnMenuHide();
    }

    public override void ProcessTouch(Vector2 pos, TouchPhase phase)
    {
        base.ProcessTouch(pos, phase);
        if (phase == TouchPhase.Began)
        {
            isRealTouch = ReceivesTouches && !IsAnyButtonPressed();
        }
    }

    private bool IsAnyButtonPressed()
    {
        foreach (ButtonBase button in GetComponentsInChildren<ButtonBase>())
        {
            if (button.IsPressed)
            {
                return true;
            }
        }
        return false;
    }
}
